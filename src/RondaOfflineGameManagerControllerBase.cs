using Invert.MVC;
using Invert.Data;


/// <summary>
/// Derives directly from Controller, not RondaManagerController. It therefore has its own
/// Distribute and none of QuitRoom, EndRound, Restart or Logout.
/// </summary>
public abstract class RondaOfflineGameManagerControllerBase : Controller
{

	/// <summary>
	/// Initializes the RondaOfflineGameManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="rondaOfflineGameManager">The view model to initialize</param>
	public abstract void InitializeRondaOfflineGameManager (RondaOfflineGameManagerViewModel rondaOfflineGameManager );
	
	/// <summary>
	/// Only the offline board, deck, player and chat controllers are injected; there is no
	/// SFSManagerController here.
	/// </summary>
	[Inject]
	public OfflineBoardController OfflineBoardController {get;set;}
	[Inject]
	public OfflineDeckController OfflineDeckController {get;set;}
	[Inject]
	public OfflinePlayerController OfflinePlayerController {get;set;}
	[Inject]
	public OfflineTchatController OfflineTchatController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current RondaOfflineGameManager
	/// </summary>
	public virtual RondaOfflineGameManagerViewModel RondaOfflineGameManager 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<RondaOfflineGameManagerViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new RondaOfflineGameManagerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of RondaOfflineGameManager
	/// </summary>
	/// <returns>The current instance of the RondaOfflineGameManager</returns>
	public virtual RondaOfflineGameManagerViewModel CreateRondaOfflineGameManager()
	{
		return (RondaOfflineGameManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeRondaOfflineGameManager((RondaOfflineGameManagerViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void QuitGame()
	{
		// QuitGame is the only command here with a base body. An override that skips base raises
		// no "QuitGame" event.
		GameEvent("QuitGame");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void Distribute()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void StartGame()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void ResetGame()
	{
		
	}
}
