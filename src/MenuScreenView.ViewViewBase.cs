/*
 * Declares the base view for menu screens. It resolves a MenuScreenController for its model and,
 * when _Bindactive is set, forwards each change of the model's active property to activeChanged.
 * Subclasses override that hook to react when a screen is shown or hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class MenuScreenViewViewBase : MenuScreenViewBase
{
    public MenuScreenViewViewBase() : base()
    {

    }

    [UFToggleGroup("active")]        [UFRequireInstanceMethod("activeChanged")]        [UnityEngine.HideInInspector]
public bool _Bindactive = true;

    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<MenuScreenController>());
    }

    public virtual void activeChanged(bool value)
    {
    }
    

    public override void Bind()
    {
            base.Bind();
            
            if (_Bindactive)
            {
                // Each new value of _activeProperty reaches the virtual activeChanged.
                ViewBindings.BindProperty(this, () => MenuScreen._activeProperty, (value) => { activeChanged(value); });
            }
            
    }

    protected override void Apply()
    {
        base.Apply();
        // Clears the MenuScreen model's Dirty flag after the base Apply.
        MenuScreen.Dirty = false;
    }
}
