using Invert.MVC;
using Invert.Data;


/// <summary>
/// There is no container-resolved single Card. Play receives the card it acts on.
/// </summary>
public abstract class CardControllerBase : Controller
{

	/// <summary>
	/// Initializes the Card view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="card">The view model to initialize</param>
	public abstract void InitializeCard (CardViewModel card );
	
	/// <summary>
	/// PlayerControllerBase and BoardControllerBase both inject CardController in return.
	/// </summary>
	[Inject]
	public PlayerController PlayerController {get;set;}
	[Inject]
	public BoardController BoardController {get;set;}
	
	public override ViewModel CreateEmpty()
	{
		return new CardViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Card
	/// </summary>
	/// <returns>The current instance of the Card</returns>
	public virtual CardViewModel CreateCard()
	{
		return (CardViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeCard((CardViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="card">The data item this command was invoked with</param>
	public virtual void Play(CardViewModel card)
	{
		
	}
}
