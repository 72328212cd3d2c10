/*
 * Connects a player view to a player view model requested through FPSPlayerController. Bind calls
 * base.Bind and then wires each property whose toggle is still true: the current weapon index,
 * health and state go to empty virtual hooks, and the weapons collection goes through a binding.
 * That binding creates weapon views through CreateWeaponsView, records them in _WeaponsList, and
 * removes and destroys them when they leave. Health and state are read from FPSDamageable
 * properties, and the weapon index and weapons from FPSPlayer.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSPlayerViewViewBase : FPSPlayerViewBase
{

    #region Observable Properties
    #endregion

    #region Commands
    #endregion

    #region ViewModel Collections

    /// <summary>
    /// Holds the weapon views added by the weapons binding, updated only by WeaponsAdded and
    /// WeaponsRemoved.
    /// </summary>
    [HideInInspector]
    public List<FPSWeaponViewBase> _WeaponsList;
    [UFGroup("Weapons")]
    [HideInInspector]
    public bool _WeaponsSceneFirst;
    [HideInInspector]
    [UFGroup("Weapons")]
    public Transform _WeaponsContainer;

    
    #endregion

    #region Editor Properties
    /// <summary>
    /// Each flag is read once, in Bind. The string in UFRequireInstanceMethod matches the handler's
    /// method name, so renaming a handler means updating that string.
    /// </summary>
    [UFToggleGroup("CurrentWeaponIndex")]
    [UFRequireInstanceMethod("CurrentWeaponIndexChanged")]
    [HideInInspector]
    public bool _BindCurrentWeaponIndex = true;
    [HideInInspector]
    [UFToggleGroup("Weapons")]
    public bool _BindWeapons = true;
    [HideInInspector]
    [UFToggleGroup("Health")]
    [UFRequireInstanceMethod("HealthChanged")]
    public bool _BindHealth = true;
    [UFRequireInstanceMethod("StateChanged")]
    [HideInInspector]
    [UFToggleGroup("State")]
    public bool _BindState = true;
    #endregion

    /// <summary>
    /// The view model comes from a player controller resolved from GameManager.Container.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<FPSPlayerController>());
    }
    #region Events

    #region CurrentWeaponIndex
    public virtual void CurrentWeaponIndexChanged (int value)
    {
    }
    #endregion

    #region Weapons
    public virtual void WeaponsAdded(FPSWeaponViewBase item)
    {
        _WeaponsList.Add (item);
    }

    /// <summary>
    /// The view is removed from the list first, then its GameObject is destroyed. The null checks
    /// cover items that arrive as null after the as conversion in Bind.
    /// </summary>
    public virtual void WeaponsRemoved(FPSWeaponViewBase item)
    {
        _WeaponsList.Remove (item);
        if(item != null && item.gameObject != null) {
            GameObject.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// This is the default weapon view factory; overriding it changes the view built for each
    /// weapon view model.
    /// </summary>
    public virtual ViewBase CreateWeaponsView (FPSWeaponViewModel value)
    {
        return InstantiateView(value);
    }

    #endregion

    #region Health
    public virtual void HealthChanged (float value)
    {
    }
    #endregion

    #region State
    public virtual void StateChanged (FPSPlayerState value)
    {
    }
    #endregion

    #endregion

    // This method lets you bind to events on the ViewModel
    public override void Bind()
    {
        // Inherited bindings are wired before this view's own.
        base.Bind();

        if(_BindCurrentWeaponIndex)
        {
            ViewBindings.BindProperty(this, ()=>FPSPlayer._CurrentWeaponIndexProperty, CurrentWeaponIndexChanged);
        }
        if(_BindWeapons)
        {
            // Setting a parent and requesting ViewFirst are both optional, and each is driven by
            // its own inspector field.
            var binding = ViewBindings.BindToViewCollection(this, ()=>FPSPlayer._WeaponsProperty);
            if(_WeaponsContainer != null)
            {
                binding.SetParent (_WeaponsContainer);
            }
            
            if(_WeaponsSceneFirst)
            {
                    binding.ViewFirst();
            }
            binding.SetAddHandler (item => WeaponsAdded(item as FPSWeaponViewBase));
            binding.SetRemoveHandler (item => WeaponsRemoved(item as FPSWeaponViewBase));
            binding.SetCreateHandler (viewModel => CreateWeaponsView(viewModel as FPSWeaponViewModel));
        }
        if(_BindHealth)
        {
            ViewBindings.BindProperty(this, ()=>FPSDamageable._HealthProperty, HealthChanged);
        }
        if(_BindState)
        {
            ViewBindings.BindProperty(this, ()=>FPSDamageable._StateProperty, StateChanged);
        }
    }
}
