using Invert.MVC;
using Invert.Data;


/// <summary>
/// Like the login and activation screens, this derives from MenuScreenController and chains
/// Initialize to it.
/// </summary>
public abstract class SignUpScreenControllerBase : MenuScreenController
{

	/// <summary>
	/// Initializes the SignUpScreen view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="signUpScreen">The view model to initialize</param>
	public abstract void InitializeSignUpScreen (SignUpScreenViewModel signUpScreen );
	
	/// <summary>
	/// AvatarsListControllerBase injects SignUpScreenController back, so these two controllers
	/// reference each other through injected properties.
	/// </summary>
	[Inject]
	public AvatarsListController AvatarsListController {get;set;}
	
	public override ViewModel CreateEmpty()
	{
		return new SignUpScreenViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of SignUpScreen
	/// </summary>
	/// <returns>The current instance of the SignUpScreen</returns>
	public virtual SignUpScreenViewModel CreateSignUpScreen()
	{
		// The cast throws InvalidCastException if Create() yields anything other than the
		// SignUpScreenViewModel that CreateEmpty returns.
		return (SignUpScreenViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// The parent's Initialize must run before InitializeSignUpScreen, as in the other menu
		// screens.
		base.Initialize (viewModel);
		InitializeSignUpScreen((SignUpScreenViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="signUpScreen">The data item this command was invoked with</param>
	public virtual void Submit(SignUpScreenViewModel signUpScreen)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="signUpScreen">The data item this command was invoked with</param>
	public virtual void Cancel(SignUpScreenViewModel signUpScreen)
	{
		
	}
}
