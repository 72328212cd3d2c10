using Invert.MVC;
using Invert.Data;


/// <summary>
/// Holds no commands, only creation, resolution and initialization of the window view model.
/// </summary>
public abstract class WindowCreateControllerBase : Controller
{

	/// <summary>
	/// Initializes the WindowCreate view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="windowCreate">The view model to initialize</param>
	public abstract void InitializeWindowCreate (WindowCreateViewModel windowCreate );
	
	/// <summary>
	/// LoginSceneControllerBase and LobbyManagerControllerBase each inject WindowCreateController,
	/// so both links are mutual.
	/// </summary>
	[Inject]
	public LoginSceneController LoginSceneController {get;set;}
	[Inject]
	public LobbyManagerController LobbyManagerController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current WindowCreate
	/// </summary>
	public virtual WindowCreateViewModel WindowCreate 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<WindowCreateViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new WindowCreateViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of WindowCreate
	/// </summary>
	/// <returns>The current instance of the WindowCreate</returns>
	public virtual WindowCreateViewModel CreateWindowCreate()
	{
		return (WindowCreateViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeWindowCreate((WindowCreateViewModel)viewModel);
	}
}
