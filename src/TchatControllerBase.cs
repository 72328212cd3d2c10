using Invert.MVC;
using Invert.Data;


/// <summary>
/// Every command here has an empty base body and takes at most a string, so all chat behavior comes
/// from overrides.
/// </summary>
public abstract class TchatControllerBase : Controller
{

	/// <summary>
	/// Initializes the Tchat view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="tchat">The view model to initialize</param>
	public abstract void InitializeTchat (TchatViewModel tchat );
	
	/// <summary>
	/// Both game managers are injected and both inject TchatController back, so one chat controller
	/// serves both game sizes.
	/// </summary>
	[Inject]
	public RondaGameManagerController RondaGameManagerController {get;set;}
	[Inject]
	public Ronda4PGameManagerController Ronda4PGameManagerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current Tchat
	/// </summary>
	public virtual TchatViewModel Tchat 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<TchatViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new TchatViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Tchat
	/// </summary>
	/// <returns>The current instance of the Tchat</returns>
	public virtual TchatViewModel CreateTchat()
	{
		return (TchatViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeTchat((TchatViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void submitMessage(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void addInfoMessage(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void addGameMessage(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void addHumanMessage(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void rebuildText()
	{
		
	}
}
