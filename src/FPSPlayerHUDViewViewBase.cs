/*
 * Connects a player HUD view to a player view model requested through FPSPlayerController. Bind
 * runs base.Bind first, then, for each editor toggle left true, registers a handler for weapon
 * index, health or state, or binds the weapons collection. Weapon views are added to _WeaponsList
 * as they appear, and each removed view is taken out of the list and destroyed. Health and state
 * are read from FPSDamageable properties and the weapon members from FPSPlayer. The remaining
 * handlers are empty virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSPlayerHUDViewViewBase : FPSPlayerViewBase
{

    #region Observable Properties
    #endregion

    #region Commands
    #endregion

    #region ViewModel Collections

    /// <summary>
    /// Tracks the weapon views added by the weapons binding, in the order WeaponsAdded receives
    /// them.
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
    /// A toggle set to false in the inspector leaves its property without a handler.
    /// UFRequireInstanceMethod carries the handler's name as a string, so that string must follow
    /// any renaming of the handler.
    /// </summary>
    [UFToggleGroup("CurrentWeaponIndex")]
    [HideInInspector]
    [UFRequireInstanceMethod("CurrentWeaponIndexChanged")]
    public bool _BindCurrentWeaponIndex = true;
    [HideInInspector]
    [UFToggleGroup("Weapons")]
    public bool _BindWeapons = true;
    [UFToggleGroup("Health")]
    [UFRequireInstanceMethod("HealthChanged")]
    [HideInInspector]
    public bool _BindHealth = true;
    [UFToggleGroup("State")]
    [UFRequireInstanceMethod("StateChanged")]
    [HideInInspector]
    public bool _BindState = true;
    #endregion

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
    /// The view leaves the list before its GameObject is destroyed. A null item, from a view that
    /// is not an FPSWeaponViewBase, is still passed to Remove, and the null check skips Destroy.
    /// </summary>
    public virtual void WeaponsRemoved(FPSWeaponViewBase item)
    {
        _WeaponsList.Remove (item);
        if(item != null && item.gameObject != null) {
            GameObject.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// The weapons binding calls this factory for each new weapon view model, so an override can
    /// change which view gets built.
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
        base.Bind();

        if(_BindCurrentWeaponIndex)
        {
            ViewBindings.BindProperty(this, ()=>FPSPlayer._CurrentWeaponIndexProperty, CurrentWeaponIndexChanged);
        }
        if(_BindWeapons)
        {
            // _WeaponsContainer is optional: SetParent is only called when it is assigned, and
            // ViewFirst only when _WeaponsSceneFirst is ticked.
            var binding = ViewBindings.BindToViewCollection(this, ()=>FPSPlayer._WeaponsProperty);
            if(_WeaponsContainer != null)
            {
                binding.SetParent (_WeaponsContainer);
            }
            
            if(_WeaponsSceneFirst)
            {
                    binding.ViewFirst();
            }
            // Because these conversions use as, items of another type arrive as null, and
            // WeaponsAdded then appends null to _WeaponsList.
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
