using Invert.MVC;
using Invert.Data;


/// <summary>
/// Mirrors RondaGameManagerControllerBase with the same injected controllers and the same parent.
/// </summary>
public abstract class Ronda4PGameManagerControllerBase : RondaManagerController
{

	/// <summary>
	/// Initializes the Ronda4PGameManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="ronda4PGameManager">The view model to initialize</param>
	public abstract void InitializeRonda4PGameManager (Ronda4PGameManagerViewModel ronda4PGameManager );
	
	/// <summary>
	/// SFSManager, Player, Board and Tchat controllers inject Ronda4PGameManagerController back.
	/// </summary>
	[Inject]
	public SFSManagerController SFSManagerController {get;set;}
	[Inject]
	public BoardController BoardController {get;set;}
	[Inject]
	public TchatController TchatController {get;set;}
	[Inject]
	public PlayerController PlayerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current Ronda4PGameManager
	/// </summary>
	public virtual Ronda4PGameManagerViewModel Ronda4PGameManager 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<Ronda4PGameManagerViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new Ronda4PGameManagerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Ronda4PGameManager
	/// </summary>
	/// <returns>The current instance of the Ronda4PGameManager</returns>
	public virtual Ronda4PGameManagerViewModel CreateRonda4PGameManager()
	{
		return (Ronda4PGameManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// The parent runs first. In RondaManagerControllerBase it casts this view model to
		// RondaManagerViewModel before InitializeRonda4PGameManager runs.
		base.Initialize (viewModel);
		InitializeRonda4PGameManager((Ronda4PGameManagerViewModel)viewModel);
	}
}
