using Invert.MVC;
using Invert.Data;


/// <summary>
/// Derives from MenuScreenController, so Initialize below chains to the parent's Initialize before
/// calling InitializeLoginScreen.
/// </summary>
public abstract class LoginScreenControllerBase : MenuScreenController
{

	/// <summary>
	/// Initializes the LoginScreen view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="loginScreen">The view model to initialize</param>
	public abstract void InitializeLoginScreen (LoginScreenViewModel loginScreen );
	
	public override ViewModel CreateEmpty()
	{
		return new LoginScreenViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of LoginScreen
	/// </summary>
	/// <returns>The current instance of the LoginScreen</returns>
	public virtual LoginScreenViewModel CreateLoginScreen()
	{
		// The cast throws InvalidCastException if Create() yields anything other than a
		// LoginScreenViewModel, which is the type CreateEmpty returns.
		return (LoginScreenViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// Order matters: the parent's Initialize runs first, so InitializeLoginScreen sees the
		// view model after the parent has handled it.
		base.Initialize (viewModel);
		InitializeLoginScreen((LoginScreenViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="loginScreen">The data item this command was invoked with</param>
	public virtual void Login(LoginScreenViewModel loginScreen)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="loginScreen">The data item this command was invoked with</param>
	public virtual void OpenSignUp(LoginScreenViewModel loginScreen)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="loginScreen">The data item this command was invoked with</param>
	public virtual void FacebookLogin(LoginScreenViewModel loginScreen)
	{
		
	}
}
