using Invert.MVC;
using Invert.Data;


/// <summary>
/// UpdateRank here takes no parameter and works from the resolved User, unlike
/// PlayerController.UpdateRank, which takes the player.
/// </summary>
public abstract class UserControllerBase : Controller
{

	/// <summary>
	/// Initializes the User view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="user">The view model to initialize</param>
	public abstract void InitializeUser (UserViewModel user );
	
	/// <summary>
	/// LobbyManagerControllerBase injects UserController in return.
	/// </summary>
	[Inject]
	public LobbyManagerController LobbyManagerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current User
	/// </summary>
	public virtual UserViewModel User 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<UserViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new UserViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of User
	/// </summary>
	/// <returns>The current instance of the User</returns>
	public virtual UserViewModel CreateUser()
	{
		return (UserViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeUser((UserViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void UpdateRank()
	{
		
	}
}
