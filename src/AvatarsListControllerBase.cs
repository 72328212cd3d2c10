using Invert.MVC;
using Invert.Data;


/// <summary>
/// There is no container-resolved single AvatarsList and no commands; only creation and
/// initialization are done here.
/// </summary>
public abstract class AvatarsListControllerBase : Controller
{

	/// <summary>
	/// Initializes the AvatarsList view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="avatarsList">The view model to initialize</param>
	public abstract void InitializeAvatarsList (AvatarsListViewModel avatarsList );
	
	/// <summary>
	/// Both SignUpScreenControllerBase and AvatarControllerBase inject AvatarsListController back.
	/// </summary>
	[Inject]
	public SignUpScreenController SignUpScreenController {get;set;}
	[Inject]
	public AvatarController AvatarController {get;set;}
	
	public override ViewModel CreateEmpty()
	{
		return new AvatarsListViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of AvatarsList
	/// </summary>
	/// <returns>The current instance of the AvatarsList</returns>
	public virtual AvatarsListViewModel CreateAvatarsList()
	{
		return (AvatarsListViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeAvatarsList((AvatarsListViewModel)viewModel);
	}
}
