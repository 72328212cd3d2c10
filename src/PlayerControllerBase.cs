using Invert.MVC;
using Invert.Data;


/// <summary>
/// There is no container-resolved single Player. PlayCard and UpdateRank receive the player they
/// act on.
/// </summary>
public abstract class PlayerControllerBase : Controller
{

	/// <summary>
	/// Initializes the Player view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="player">The view model to initialize</param>
	public abstract void InitializePlayer (PlayerViewModel player );
	
	/// <summary>
	/// Both the two-player and four-player managers are injected, as in BoardControllerBase and
	/// TchatControllerBase, so one player controller serves both.
	/// </summary>
	[Inject]
	public RondaGameManagerController RondaGameManagerController {get;set;}
	[Inject]
	public ProfileController ProfileController {get;set;}
	[Inject]
	public CardController CardController {get;set;}
	/// <summary>
	/// Profile and Card controllers inject PlayerController back.
	/// </summary>
	[Inject]
	public Ronda4PGameManagerController Ronda4PGameManagerController {get;set;}
	public override ViewModel CreateEmpty()
	{
		return new PlayerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Player
	/// </summary>
	/// <returns>The current instance of the Player</returns>
	public virtual PlayerViewModel CreatePlayer()
	{
		return (PlayerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializePlayer((PlayerViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="player">The data item this command was invoked with</param>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void PlayCard(PlayerViewModel player,CardViewModel arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="player">The data item this command was invoked with</param>
	public virtual void UpdateRank(PlayerViewModel player)
	{
		
	}
}
