using Invert.MVC;
using Invert.Data;


public abstract class LoginSceneControllerBase : Controller
{

	/// <summary>
	/// Initializes the LoginScene view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="loginScene">The view model to initialize</param>
	public abstract void InitializeLoginScene (LoginSceneViewModel loginScene );
	
	/// <summary>
	/// MenuScreenController, SFSManagerController and WindowCreateController each inject
	/// LoginSceneController in return, so every link here is mutual.
	/// </summary>
	[Inject]
	public MenuScreenController MenuScreenController {get;set;}
	[Inject]
	public SFSManagerController SFSManagerController {get;set;}
	[Inject]
	public WindowCreateController WindowCreateController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current LoginScene
	/// </summary>
	public virtual LoginSceneViewModel LoginScene 
	{ 
		get
		{
			// This is resolved from the container on every read and not cached, so it follows
			// whichever LoginSceneViewModel is registered at that moment.
			return Container.Resolve<LoginSceneViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new LoginSceneViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of LoginScene
	/// </summary>
	/// <returns>The current instance of the LoginScene</returns>
	public virtual LoginSceneViewModel CreateLoginScene()
	{
		return (LoginSceneViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// Unlike the screen controllers, this override makes no base.Initialize call.
		InitializeLoginScene((LoginSceneViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void EnterLobby()
	{
		// An override that does not call base.EnterLobby() raises no "EnterLobby" event.
		GameEvent("EnterLobby");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void PlayOffline()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void PlayOffline2P()
	{
		// PlayOffline above raises no event. Only the player-count variants do, each under its own
		// name.
		GameEvent("PlayOffline2P");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void PlayOffline3P()
	{
		GameEvent("PlayOffline3P");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void PlayOffline4P()
	{
		GameEvent("PlayOffline4P");
	}
}
