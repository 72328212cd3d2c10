using Invert.MVC;
using Invert.Data;


/// <summary>
/// Derives from RondaManagerController, so the view model from CreateEmpty also passes through the
/// parent's initialization.
/// </summary>
public abstract class RondaGameManagerControllerBase : RondaManagerController
{

	/// <summary>
	/// Initializes the RondaGameManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="rondaGameManager">The view model to initialize</param>
	public abstract void InitializeRondaGameManager (RondaGameManagerViewModel rondaGameManager );
	
	/// <summary>
	/// These are the same four controllers Ronda4PGameManagerControllerBase injects. Player, Board
	/// and Tchat inject this manager back.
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
	/// Gets the Binding reference to the current RondaGameManager
	/// </summary>
	public virtual RondaGameManagerViewModel RondaGameManager 
	{ 
		get
		{
			return Container.Resolve<RondaGameManagerViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new RondaGameManagerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of RondaGameManager
	/// </summary>
	/// <returns>The current instance of the RondaGameManager</returns>
	public virtual RondaGameManagerViewModel CreateRondaGameManager()
	{
		return (RondaGameManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// The parent runs first. In RondaManagerControllerBase it casts this same view model to
		// RondaManagerViewModel and calls InitializeRondaManager.
		base.Initialize (viewModel);
		InitializeRondaGameManager((RondaGameManagerViewModel)viewModel);
	}
}
