/// <summary>
/// Represents the controller script for the Avatar view
/// </summary>
public class AvatarController : AvatarControllerBase
{
    public override void InitializeAvatar(AvatarViewModel avatar)
    {
    }
}
