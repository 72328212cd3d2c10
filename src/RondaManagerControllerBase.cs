using Invert.MVC;
using Invert.Data;


/// <summary>
/// This class supplies no CreateEmpty and injects nothing. The game manager subclasses shown
/// provide their own view models.
/// </summary>
public abstract class RondaManagerControllerBase : Controller
{

	/// <summary>
	/// Initializes the RondaManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="rondaManager">The view model to initialize</param>
	public abstract void InitializeRondaManager (RondaManagerViewModel rondaManager );
	/// <summary>
	/// Gets the Binding reference to the current RondaManager
	/// </summary>
	public virtual RondaManagerViewModel RondaManager 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<RondaManagerViewModel>();
		}
	}
	
	/// <summary>
	/// Resolves the current instance of RondaManager
	/// </summary>
	/// <returns>The current instance of the RondaManager</returns>
	public virtual RondaManagerViewModel CreateRondaManager()
	{
		return (RondaManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// When a subclass chains here through base.Initialize, its view model must also be a
		// RondaManagerViewModel, or this cast throws InvalidCastException.
		InitializeRondaManager((RondaManagerViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void QuitRoom()
	{
		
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
	public virtual void RoomQuited()
	{
		// Only RoomQuited and Logout raise events. QuitRoom itself raises none.
		GameEvent("RoomQuited");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void EndRound()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void StartRound()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void Restart()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void PlayAgainstAI()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void Logout()
	{
		// This is the same "Logout" name that LobbyManagerControllerBase raises.
		GameEvent("Logout");
	}
}
