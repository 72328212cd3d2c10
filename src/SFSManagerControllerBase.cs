using Invert.MVC;
using Invert.Data;


/// <summary>
/// LostConnection is the only command here with a base body. Overrides of the other, empty commands
/// lose nothing by skipping base.
/// </summary>
public abstract class SFSManagerControllerBase : Controller
{

	/// <summary>
	/// Initializes the SFSManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="sFSManager">The view model to initialize</param>
	public abstract void InitializeSFSManager (SFSManagerViewModel sFSManager );
	
	/// <summary>
	/// LoginScene, LobbyManager and both game manager bases inject SFSManagerController in return,
	/// so each of these links is mutual.
	/// </summary>
	[Inject]
	public LoginSceneController LoginSceneController {get;set;}
	[Inject]
	public LobbyManagerController LobbyManagerController {get;set;}
	[Inject]
	public RondaGameManagerController RondaGameManagerController {get;set;}
	[Inject]
	public Ronda4PGameManagerController Ronda4PGameManagerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current SFSManager
	/// </summary>
	public virtual SFSManagerViewModel SFSManager 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<SFSManagerViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new SFSManagerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of SFSManager
	/// </summary>
	/// <returns>The current instance of the SFSManager</returns>
	public virtual SFSManagerViewModel CreateSFSManager()
	{
		return (SFSManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here; only InitializeSFSManager runs.
		InitializeSFSManager((SFSManagerViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void LoginRequest()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void ProcessEvents()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void getRoomList()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void JoinGameRoom(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void LostConnection()
	{
		// An override that does not call base.LostConnection() raises no "LostConnection" event.
		GameEvent("LostConnection");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void QuitApplication()
	{
		
	}
}
