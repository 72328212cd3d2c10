using Invert.MVC;
using Invert.Data;


/// <summary>
/// Holds no commands, only creation, resolution and initialization of the board view model.
/// </summary>
public abstract class BoardControllerBase : Controller
{

	/// <summary>
	/// Initializes the Board view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="board">The view model to initialize</param>
	public abstract void InitializeBoard (BoardViewModel board );
	/// <summary>
	/// Both game managers are injected, so one board controller serves the two-player and
	/// four-player games. Both managers inject BoardController back.
	/// </summary>
	[Inject]
	public RondaGameManagerController RondaGameManagerController {get;set;}
	[Inject]
	public CardController CardController {get;set;}
	[Inject]
	public Ronda4PGameManagerController Ronda4PGameManagerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current Board
	/// </summary>
	public virtual BoardViewModel Board 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<BoardViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new BoardViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Board
	/// </summary>
	/// <returns>The current instance of the Board</returns>
	public virtual BoardViewModel CreateBoard()
	{
		return (BoardViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeBoard((BoardViewModel)viewModel);
	}
}
