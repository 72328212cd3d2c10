using Invert.MVC;
using Invert.Data;


/// <summary>
/// There is no container-resolved single Avatar. OnClick receives the avatar it acts on.
/// </summary>
public abstract class AvatarControllerBase : Controller
{

	/// <summary>
	/// Initializes the Avatar view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="avatar">The view model to initialize</param>
	public abstract void InitializeAvatar (AvatarViewModel avatar );
	
	/// <summary>
	/// AvatarsListControllerBase injects AvatarController in return.
	/// </summary>
	[Inject]
	public AvatarsListController AvatarsListController {get;set;}
	
	public override ViewModel CreateEmpty()
	{
		return new AvatarViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Avatar
	/// </summary>
	/// <returns>The current instance of the Avatar</returns>
	public virtual AvatarViewModel CreateAvatar()
	{
		// The cast throws InvalidCastException if Create() yields anything other than the
		// AvatarViewModel that CreateEmpty returns.
		return (AvatarViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeAvatar((AvatarViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="avatar">The data item this command was invoked with</param>
	public virtual void OnClick(AvatarViewModel avatar)
	{
		
	}
}
