/// <summary>
/// Represents the controller script for the AvatarsList view
/// </summary>
public class AvatarsListController : AvatarsListControllerBase
{
    /// <summary>
    /// Initializes a new instance of the AvatarsListController
    /// </summary>
    public AvatarsListController()
    {
        
    }

    #region AvatarsListControllerBase Members

    /// <summary>
    /// Sets properties on the provided AvatarsListViewModel.
    /// </summary>
    /// <param name="avatarsList">The AvatarsListViewModel that was created.</param>
    public override void InitializeAvatarsList(AvatarsListViewModel avatarsList)
    {
    }

    #endregion
}
