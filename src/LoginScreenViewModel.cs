/*
 * Defines the view models of a login scene: a scene model that holds the current screen, a list of
 * screens, a server manager and a create window, plus a screen base with an active flag and two
 * screens derived from it for logging in and signing up. Each value lives in a P<T> or
 * ModelCollection field created in the parameterless constructor; the typed properties read and
 * write it, and FillProperties registers it. Command slots are filled by WireCommands from a
 * controller of the matching type and listed by FillCommands. Child view models get a
 * back-reference to their owner when they are assigned or added. Write and Read persist each value
 * under the same string key.
 */
using Invert.StateMachine;
using Invert.Core;
using Invert.Data;
using System.Collections.Generic;
using System.Linq;
using Invert.uBehaviours;

/// <summary>
/// Base for every screen the login scene can show; LoginScreenViewModel and SignUpScreenViewModel
/// derive from it, and LoginSceneViewModel stores screens through this type so currentScreen and
/// screens can hold either.
/// </summary>
[DiagramInfoAttribute("Ronda")]
public class MenuScreenViewModel : ViewModel
{

	public readonly P<bool> _activeProperty;
	
	public MenuScreenViewModel()
	{
		this._activeProperty = new P<bool>(this,"active");
	}
	
	/// <summary>
	///  Construct the view model with the specified controller
	/// </summary>
	/// <param name="controller"></param>
	public MenuScreenViewModel(MenuScreenControllerBase controller) : this()
	{
		// Chaining to the parameterless constructor first creates the property fields, so they
		// exist before the controller is assigned.
		this.Controller = controller;
	}

    public virtual bool active 
		{
			get
			{
				return _activeProperty.Value;
			}
			set
			{
				_activeProperty.Value = value;
			}
		}



	/// <summary>
	/// A plain field, not a P&lt;T&gt;, so it is neither listed by FillProperties nor written by
	/// Write; LoginSceneViewModel sets it when this screen becomes its currentScreen or is added to
	/// screens, and clears it when the screen is removed from screens.
	/// </summary>
	private LoginSceneViewModel _ParentLoginScene;
	
	public virtual LoginSceneViewModel ParentLoginScene
	{
		get
		{
			return _ParentLoginScene;
		}
		set
		{
			_ParentLoginScene = value;	
		}
	}

	
	/// <summary>
	/// Wires the diagram commands.
	/// </summary>
	/// <param name="controller">Controller.</param>
	protected override void WireCommands (Invert.Core.Controller controller)
	{
		
	}
	
	/// <summary>
	/// Unbinds the view model
	/// </summary>
	
	public override void Unbind()
	{
		base.Unbind();
		
	}
	
	/// <summary>
	/// Populates the property list with the defined properties
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillProperties (System.Collections.Generic.List<ViewModelPropertyInfo> list)
	{
		base.FillProperties (list);
		// The three flags are all false for plain values; in this file the second flag is true
		// only for properties holding view models, and screens is the only entry with both the
		// second and third set.
		list.Add(new ViewModelPropertyInfo(_activeProperty,false,false,false));
	}

	/// <summary>
	/// Populates the command list
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillCommands (System.Collections.Generic.List<ViewModelCommandInfo> list)
	{
		// The screen base adds no commands; derived screens call this and then append their own.
		base.FillCommands (list);
	}

	public override void Write(ISerializerStream stream)
	{
		base.Write(stream);
		// base.Write runs first and Read calls base.Read first, so both sides handle inherited
		// values in the same order and under the same keys.
		stream.SerializeBool("active",active);
	}
	
	public override void Read(Invert.Data.ISerializerStream stream)
	{
		base.Read(stream);
		
		
		// Must use the same key as Write, or the flag is lost on a round trip.
		active = stream.DeserializeBool("active");
	}
	

}


/// <summary>
/// Login screen: holds the typed username, password and error text, and exposes Login, OpenSignUp
/// and FacebookLogin commands that a LoginScreenControllerBase supplies.
/// </summary>
[DiagramInfoAttribute("Ronda")]
public class LoginScreenViewModel : MenuScreenViewModel
{
	
	public readonly P<string> _usernameProperty;
	public readonly P<string> _passwordProperty;
	public readonly P<string> _errorMessageProperty;
	
	public LoginScreenViewModel()
	{
		this._usernameProperty = new P<string>(this,"username");
		this._passwordProperty = new P<string>(this,"password");
		this._errorMessageProperty = new P<string>(this,"errorMessage");
	}
	
	/// <summary>
	///  Construct the view model with the specified controller
	/// </summary>
	/// <param name="controller"></param>
	public LoginScreenViewModel(LoginScreenControllerBase controller) : this()
	{
		this.Controller = controller;
	}
    public virtual string username 
		{
			get
			{
				return _usernameProperty.Value;
			}
			set
			{
				_usernameProperty.Value = value;
			}
		}
    public virtual string password 
		{
			get
			{
				return _passwordProperty.Value;
			}
			set
			{
				_passwordProperty.Value = value;
			}
		}
    public virtual string errorMessage 
		{
			get
			{
				return _errorMessageProperty.Value;
			}
			set
			{
				_errorMessageProperty.Value = value;
			}
		}

    /// <summary>
    /// Stays null until WireCommands assigns it; the setter only stores the value.
    /// </summary>
    private ICommand _Login;
    public virtual ICommand Login
	{
		get
		{
			return _Login;
		}
		set
		{
			_Login = value;

		}
	}

    private ICommand _OpenSignUp;
    public virtual ICommand OpenSignUp
	{
		get
		{
			return _OpenSignUp;
		}
		set
		{
			_OpenSignUp = value;

		}
	}

    private ICommand _FacebookLogin;
    public virtual ICommand FacebookLogin
	{
		get
		{
			return _FacebookLogin;
		}
		set
		{
			_FacebookLogin = value;

		}
	}
	
	
	/// <summary>
	/// Wires the diagram commands.
	/// </summary>
	/// <param name="controller">Controller.</param>
	protected override void WireCommands (Invert.Core.Controller controller)
	{
		base.WireCommands (controller);
		// The cast throws InvalidCastException if the controller is not a
		// LoginScreenControllerBase, so this view model must be bound to a controller of that
		// type.
		var c = (LoginScreenControllerBase)controller;
			// CommandWithSender pairs each controller method with this view model, which is handed
			// to the method as its argument when the command runs.
			Login = new CommandWithSender<LoginScreenViewModel>(this,c.Login);
			OpenSignUp = new CommandWithSender<LoginScreenViewModel>(this,c.OpenSignUp);
			FacebookLogin = new CommandWithSender<LoginScreenViewModel>(this,c.FacebookLogin);
	}
	
	/// <summary>
	/// Unbinds the view model
	/// </summary>
	
	public override void Unbind()
	{
		base.Unbind();
		
	}
	
	/// <summary>
	/// Populates the property list with the defined properties
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillProperties (System.Collections.Generic.List<ViewModelPropertyInfo> list)
	{
		base.FillProperties (list);
		list.Add(new ViewModelPropertyInfo(_usernameProperty,false,false,false));
		list.Add(new ViewModelPropertyInfo(_passwordProperty,false,false,false));
		list.Add(new ViewModelPropertyInfo(_errorMessageProperty,false,false,false));
	}

	/// <summary>
	/// Populates the command list
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillCommands (System.Collections.Generic.List<ViewModelCommandInfo> list)
	{
		base.FillCommands (list);
		// Records the command object each property holds when this runs, so a null is listed if
		// WireCommands has not run yet.
		list.Add (new ViewModelCommandInfo("Login", Login));
		list.Add (new ViewModelCommandInfo("OpenSignUp", OpenSignUp));
		list.Add (new ViewModelCommandInfo("FacebookLogin", FacebookLogin));
	}

	public override void Write(ISerializerStream stream)
	{
		base.Write(stream);
		stream.SerializeString("username",username);
		stream.SerializeString("password",password);
		stream.SerializeString("errorMessage",errorMessage);
	}
	
	public override void Read(Invert.Data.ISerializerStream stream)
	{
		base.Read(stream);
		
		
		// Each value goes back through its property setter, in the same key order Write used.
		username = stream.DeserializeString("username");
		password = stream.DeserializeString("password");
		errorMessage = stream.DeserializeString("errorMessage");
	}
	
}

/// <summary>
/// Sign-up screen: the same text fields as the login screen plus an avatar list child view model,
/// with Submit and Cancel commands from a SignUpScreenControllerBase.
/// </summary>
[DiagramInfoAttribute("Ronda")]
public class SignUpScreenViewModel : MenuScreenViewModel
{
	
	public readonly P<string> _usernameProperty;
	public readonly P<string> _passwordProperty;
	public readonly P<string> _errorMessageProperty;
	public readonly P<AvatarsListViewModel> _avatarsListProperty;
	
	public SignUpScreenViewModel()
	{
		this._usernameProperty = new P<string>(this,"username");
		this._passwordProperty = new P<string>(this,"password");
		this._errorMessageProperty = new P<string>(this,"errorMessage");
		this._avatarsListProperty = new P<AvatarsListViewModel>(this,"avatarsList");
	}
	
	/// <summary>
	///  Construct the view model with the specified controller
	/// </summary>
	/// <param name="controller"></param>
	public SignUpScreenViewModel(SignUpScreenControllerBase controller) : this()
	{
		this.Controller = controller;
	}
    public virtual string username 
		{
			get
			{
				return _usernameProperty.Value;
			}
			set
			{
				_usernameProperty.Value = value;
			}
		}
    public virtual string password 
		{
			get
			{
				return _passwordProperty.Value;
			}
			set
			{
				_passwordProperty.Value = value;
			}
		}
    public virtual string errorMessage 
		{
			get
			{
				return _errorMessageProperty.Value;
			}
			set
			{
				_errorMessageProperty.Value = value;
			}
		}
    public virtual AvatarsListViewModel avatarsList 
		{
			get
			{
				return _avatarsListProperty.Value;
			}
			set
			{
				_avatarsListProperty.Value = value;
				// Only a non-null list gets ParentSignUpScreen set; assigning null stores null and
				// leaves the previous list's back-reference as it was.
				if (value != null) {
					value.ParentSignUpScreen = this;
				}    
			}
		}

    private ICommand _Submit;
    public virtual ICommand Submit
	{
		get
		{
			return _Submit;
		}
		set
		{
			_Submit = value;

		}
	}

    private ICommand _Cancel;
    public virtual ICommand Cancel
	{
		get
		{
			return _Cancel;
		}
		set
		{
			_Cancel = value;

		}
	}
	
	
	/// <summary>
	/// Wires the diagram commands.
	/// </summary>
	/// <param name="controller">Controller.</param>
	protected override void WireCommands (Invert.Core.Controller controller)
	{
		base.WireCommands (controller);
		var c = (SignUpScreenControllerBase)controller;
			// Both commands pass this screen as sender, which SignUpScreenController.Submit and
			// Cancel receive as their parameter.
			Submit = new CommandWithSender<SignUpScreenViewModel>(this,c.Submit);
			Cancel = new CommandWithSender<SignUpScreenViewModel>(this,c.Cancel);
	}
	
	/// <summary>
	/// Unbinds the view model
	/// </summary>
	
	public override void Unbind()
	{
		base.Unbind();
		
	}
	
	/// <summary>
	/// Populates the property list with the defined properties
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillProperties (System.Collections.Generic.List<ViewModelPropertyInfo> list)
	{
		base.FillProperties (list);
		list.Add(new ViewModelPropertyInfo(_usernameProperty,false,false,false));
		list.Add(new ViewModelPropertyInfo(_passwordProperty,false,false,false));
		list.Add(new ViewModelPropertyInfo(_errorMessageProperty,false,false,false));
		// The second flag is true because this property holds a view model, as with the scene's
		// child properties.
		list.Add(new ViewModelPropertyInfo(_avatarsListProperty,true,false,false));
	}

	/// <summary>
	/// Populates the command list
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillCommands (System.Collections.Generic.List<ViewModelCommandInfo> list)
	{
		base.FillCommands (list);
		list.Add (new ViewModelCommandInfo("Submit", Submit));
		list.Add (new ViewModelCommandInfo("Cancel", Cancel));
	}

	public override void Write(ISerializerStream stream)
	{
		base.Write(stream);
		stream.SerializeString("username",username);
		stream.SerializeString("password",password);
		stream.SerializeString("errorMessage",errorMessage);
		// The child list is written as a nested object under its own key.
		stream.SerializeObject("avatarsList",avatarsList);
	}
	
	public override void Read(Invert.Data.ISerializerStream stream)
	{
		base.Read(stream);
		
		
		username = stream.DeserializeString("username");
		password = stream.DeserializeString("password");
		errorMessage = stream.DeserializeString("errorMessage");
		// Restoring through the setter, not the field, reattaches ParentSignUpScreen on the
		// deserialized list.
		avatarsList = stream.DeserializeObject<AvatarsListViewModel>("avatarsList");
	}
	
}

/// <summary>
/// Root of the login scene; owns the current screen, the collection of screens, the server manager
/// and the create window, and exposes commands that start lobby or offline play.
/// </summary>
[DiagramInfoAttribute("Ronda")]
public class LoginSceneViewModel : ViewModel
{
	
	public readonly P<MenuScreenViewModel> _currentScreenProperty;
	public readonly P<SFSManagerViewModel> _sfsManagerProperty;
	public readonly P<WindowCreateViewModel> _createWindowProperty;
	/// <summary>
	/// A ModelCollection rather than a P&lt;T&gt;, so additions and removals are reported through
	/// CollectionChangedWith, which keeps each screen's ParentLoginScene in step.
	/// </summary>
	public readonly ModelCollection<MenuScreenViewModel> _screensProperty;
	
	public LoginSceneViewModel()
	{
		this._currentScreenProperty = new P<MenuScreenViewModel>(this,"currentScreen");
		this._sfsManagerProperty = new P<SFSManagerViewModel>(this,"sfsManager");
		this._createWindowProperty = new P<WindowCreateViewModel>(this,"createWindow");
		this._screensProperty = new ModelCollection<MenuScreenViewModel>(this,"screens");
		// Subscribing here means adds and removes, including those made by the screens setter and
		// by Read, update back-references until Unbind removes this handler.
		this._screensProperty.CollectionChangedWith += screensCollectionChanged;
	}
	
	/// <summary>
	///  Construct the view model with the specified controller
	/// </summary>
	/// <param name="controller"></param>
	public LoginSceneViewModel(LoginSceneControllerBase controller) : this()
	{
		this.Controller = controller;
	}

	public virtual MenuScreenViewModel currentScreen 
		{
			get
			{
				return _currentScreenProperty.Value;
			}
			set
			{
				_currentScreenProperty.Value = value;
				// Sets the back-reference only; nothing requires currentScreen to be in screens,
				// and a screen replaced here keeps its ParentLoginScene.
				if (value != null) {
					value.ParentLoginScene = this;
				}    
			}
		}

    public virtual SFSManagerViewModel sfsManager 
		{
			get
			{
				return _sfsManagerProperty.Value;
			}
			set
			{
				_sfsManagerProperty.Value = value;
				if (value != null) {
					value.ParentLoginScene = this;
				}    
			}
		}

    public virtual WindowCreateViewModel createWindow 
		{
			get
			{
				return _createWindowProperty.Value;
			}
			set
			{
				_createWindowProperty.Value = value;
				if (value != null) {
					value.ParentLoginScene = this;
				}    
			}
		}

    /// <summary>
    /// The getter returns the live collection, so callers that add or remove through it trigger
    /// screensCollectionChanged.
    /// </summary>
    public virtual System.Collections.Generic.ICollection<MenuScreenViewModel> screens 
		{
			get
			{
				return _screensProperty;
			}
			set
			{
				// Replacement happens in place: the collection object is kept and its contents
				// swapped, so the handler subscribed in the constructor stays attached and sees
				// the Clear before the AddRange.
				_screensProperty.Clear();
				_screensProperty.AddRange(value);
			}
		}

    private ICommand _EnterLobby;
    public virtual ICommand EnterLobby
	{
		get
		{
			return _EnterLobby;
		}
		set
		{
			_EnterLobby = value;

		}
	}

    private ICommand _PlayOffline;
    public virtual ICommand PlayOffline
	{
		get
		{
			return _PlayOffline;
		}
		set
		{
			_PlayOffline = value;

		}
	}

    private ICommand _PlayOffline2P;
    public virtual ICommand PlayOffline2P
	{
		get
		{
			return _PlayOffline2P;
		}
		set
		{
			_PlayOffline2P = value;

		}
	}

    private ICommand _PlayOffline3P;
    public virtual ICommand PlayOffline3P
	{
		get
		{
			return _PlayOffline3P;
		}
		set
		{
			_PlayOffline3P = value;

		}
	}

    private ICommand _PlayOffline4P;
    public virtual ICommand PlayOffline4P
	{
		get
		{
			return _PlayOffline4P;
		}
		set
		{
			_PlayOffline4P = value;

		}
	}
	
	
	/// <summary>
	/// Wires the diagram commands.
	/// </summary>
	/// <param name="controller">Controller.</param>
	protected override void WireCommands (Invert.Core.Controller controller)
	{
		// These are plain Command objects with no sender attached; the cast throws
		// InvalidCastException for any other controller type.
		var c = (LoginSceneControllerBase)controller;
			EnterLobby = new Command(c.EnterLobby);
			PlayOffline = new Command(c.PlayOffline);
			PlayOffline2P = new Command(c.PlayOffline2P);
			PlayOffline3P = new Command(c.PlayOffline3P);
			PlayOffline4P = new Command(c.PlayOffline4P);
	}
	
	/// <summary>
	/// Unbinds the view model
	/// </summary>
	
	public override void Unbind()
	{
		base.Unbind();
		// Detaches the handler added in the constructor; after this, changes to screens no longer
		// update ParentLoginScene.
		this._screensProperty.CollectionChangedWith -= screensCollectionChanged;
	}
	
	/// <summary>
	/// Populates the property list with the defined properties
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillProperties (System.Collections.Generic.List<ViewModelPropertyInfo> list)
	{
		base.FillProperties (list);
		list.Add(new ViewModelPropertyInfo(_currentScreenProperty,true,false,false));
		list.Add(new ViewModelPropertyInfo(_sfsManagerProperty,true,false,false));
		list.Add(new ViewModelPropertyInfo(_createWindowProperty,true,false,false));
		list.Add(new ViewModelPropertyInfo(_screensProperty,true,true,false));
	}

	/// <summary>
	/// Populates the command list
	/// </summary>
	/// <param name="list">List.</param>
	protected override void FillCommands (System.Collections.Generic.List<ViewModelCommandInfo> list)
	{
		base.FillCommands (list);
		list.Add (new ViewModelCommandInfo("EnterLobby", EnterLobby));
		list.Add (new ViewModelCommandInfo("PlayOffline", PlayOffline));
		list.Add (new ViewModelCommandInfo("PlayOffline2P", PlayOffline2P));
		list.Add (new ViewModelCommandInfo("PlayOffline3P", PlayOffline3P));
		list.Add (new ViewModelCommandInfo("PlayOffline4P", PlayOffline4P));
	}

	/// <summary>
	/// Clears the back-reference on every removed screen before linking every added one, so a
	/// screen listed as both removed and added in one event ends up linked to this scene.
	/// </summary>
	private void screensCollectionChanged(ModelCollectionChangeEventWith<MenuScreenViewModel> args) {
		foreach (var oldItem in args.OldItemsOfT)
         {
         	oldItem.ParentLoginScene = null;
         }
         foreach (var newItem in args.NewItemsOfT)
         {
         	newItem.ParentLoginScene = this;
         }
	}

	public override void Write(ISerializerStream stream)
	{
		base.Write(stream);
		stream.SerializeObject("currentScreen",currentScreen);
		stream.SerializeObject("sfsManager",sfsManager);
		stream.SerializeObject("createWindow",createWindow);
		// The collection is written as an array of MenuScreenViewModel.
		stream.SerializeArray<MenuScreenViewModel>("screens",screens);
	}
	
	public override void Read(Invert.Data.ISerializerStream stream)
	{
		base.Read(stream);
		
		
		// Going through the setters restores the ParentLoginScene links on currentScreen,
		// sfsManager and createWindow after loading.
		currentScreen = stream.DeserializeObject<MenuScreenViewModel>("currentScreen");
		sfsManager = stream.DeserializeObject<SFSManagerViewModel>("sfsManager");
		createWindow = stream.DeserializeObject<WindowCreateViewModel>("createWindow");
		// ToList turns the deserialized array into a list; the screens setter then clears the
		// collection and adds these items, relinking each through screensCollectionChanged while
		// the handler is still attached.
		screens = stream.DeserializeObjectArray<MenuScreenViewModel>("screens").ToList();
	}
	
}
