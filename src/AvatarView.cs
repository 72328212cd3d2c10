using UnityEngine;

/// <summary>
/// One avatar of the sign-up list: a click selects it, and the selected one shows its frame.
/// </summary>
public class AvatarView : AvatarViewBase
{
    public GameObject selected;

    public override void Bind()
    {
        base.Bind();
        this.BindProperty(() => Avatar._isSelectedProperty, isSelectedChanged);
    }

    public virtual void isSelectedChanged(bool value)
    {
        selected.SetActive(value);
    }
}
