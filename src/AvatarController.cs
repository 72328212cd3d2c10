/// <summary>
/// Represents the controller script for the Avatar view
/// </summary>
public class AvatarController : AvatarControllerBase
{
    public override void InitializeAvatar(AvatarViewModel avatar)
    {
    }

    /// <summary>
    /// Makes the clicked avatar the list's selection, the only one marked selected.
    /// </summary>
    public override void OnClick(AvatarViewModel avatar)
    {
        base.OnClick(avatar);
        foreach (var a in avatar.ParentAvatarsList.avatars)
        {
            a.isSelected = a == avatar;
        }
        avatar.ParentAvatarsList.selection = avatar;
    }
}
