/// <summary>
/// Represents the controller script for the ActivationScreen view
/// </summary>
public class ActivationScreenController : ActivationScreenControllerBase
{
    /// <summary>
    /// Initializes a new instance of the ActivationScreenController
    /// </summary>
    public ActivationScreenController()
    {
        
    }

    #region ActivationScreenControllerBase Members

    /// <summary>
    /// Sets properties on the provided ActivationScreenViewModel.
    /// </summary>
    /// <param name="activationScreen">The ActivationScreenViewModel that was created.</param>
    public override void InitializeActivationScreen(ActivationScreenViewModel activationScreen)
    {
    }

    #endregion
}
