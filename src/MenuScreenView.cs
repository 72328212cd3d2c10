/*
 * Shows or hides each menu screen's GameObject to follow the model's active flag.
 */
using UnityEngine;
using Invert.Data;

public abstract class MenuScreenView : MenuScreenViewViewBase
{
    public override void activeChanged(bool value)
    {
        base.activeChanged(value);
        this.gameObject.SetActive(value);
    }
}
