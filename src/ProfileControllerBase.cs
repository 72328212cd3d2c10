using Invert.MVC;
using Invert.Data;


/// <summary>
/// Holds no commands, only creation, resolution and initialization.
/// </summary>
public abstract class ProfileControllerBase : Controller
{

	/// <summary>
	/// Initializes the Profile view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="profile">The view model to initialize</param>
	public abstract void InitializeProfile (ProfileViewModel profile );
	
	/// <summary>
	/// PlayerControllerBase injects ProfileController in return.
	/// </summary>
	[Inject]
	public PlayerController PlayerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current Profile
	/// </summary>
	public virtual ProfileViewModel Profile 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<ProfileViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new ProfileViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Profile
	/// </summary>
	/// <returns>The current instance of the Profile</returns>
	public virtual ProfileViewModel CreateProfile()
	{
		return (ProfileViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeProfile((ProfileViewModel)viewModel);
	}
}
