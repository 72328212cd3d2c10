using Invert.MVC;
using Invert.Data;


/// <summary>
/// Derives from MenuScreenController like the login and sign-up screens, and has no commands of its
/// own.
/// </summary>
public abstract class ActivationScreenControllerBase : MenuScreenController
{

	/// <summary>
	/// Initializes the ActivationScreen view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="activationScreen">The view model to initialize</param>
	public abstract void InitializeActivationScreen (ActivationScreenViewModel activationScreen );
	
	public override ViewModel CreateEmpty()
	{
		return new ActivationScreenViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of ActivationScreen
	/// </summary>
	/// <returns>The current instance of the ActivationScreen</returns>
	public virtual ActivationScreenViewModel CreateActivationScreen()
	{
		// The cast throws InvalidCastException if Create() yields anything other than the
		// ActivationScreenViewModel that CreateEmpty returns.
		return (ActivationScreenViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// The parent's Initialize must run before InitializeActivationScreen.
		base.Initialize (viewModel);
		InitializeActivationScreen((ActivationScreenViewModel)viewModel);
	}
}
