/*
 * Connects a game HUD view to the game view model requested through FPSGameController. Bind runs
 * base.Bind first, then, for each editor toggle left true, hands one property handler or the
 * enemies collection to ViewBindings. The state, score and kills handlers are empty virtual hooks
 * for subclasses. CurrentPlayerChanged creates the player view, and the enemies handlers keep
 * _EnemiesList matched to the enemy views, destroying each view that is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSHUDViewViewBase : FPSGameViewBase
{

    #region Observable Properties
    #endregion

    #region Commands
    #endregion

    #region ViewModel Collections

    /// <summary>
    /// Holds the enemy views added by the enemies binding; EnemiesAdded appends to it and
    /// EnemiesRemoved takes items out before destroying them.
    /// </summary>
    [HideInInspector]
    public List<FPSEnemyViewBase> _EnemiesList;
    [UFGroup("Enemies")]
    [HideInInspector]
    public bool _EnemiesSceneFirst;
    [UFGroup("Enemies")]
    [HideInInspector]
    public Transform _EnemiesContainer;

    
    #endregion

    #region Editor Properties
    /// <summary>
    /// Each _Bind flag decides in Bind whether its property gets a handler. The string in
    /// UFRequireInstanceMethod matches the handler's method name, so renaming a handler means
    /// updating that string.
    /// </summary>
    [UFToggleGroup("State")]
    [UFRequireInstanceMethod("StateChanged")]
    [HideInInspector]
    public bool _BindState = true;
    [HideInInspector]
    [UFToggleGroup("CurrentPlayer")]
    public bool _BindCurrentPlayer = true;
    [HideInInspector]
    [UFToggleGroup("Score")]
    [UFRequireInstanceMethod("ScoreChanged")]
    public bool _BindScore = true;
    [UFToggleGroup("Kills")]
    [UFRequireInstanceMethod("KillsChanged")]
    [HideInInspector]
    public bool _BindKills = true;
    [HideInInspector]
    [UFToggleGroup("Enemies")]
    public bool _BindEnemies = true;
    [UFGroup("CurrentPlayer")]
    [HideInInspector]
    public GameObject _CurrentPlayerPrefab;
    #endregion

    /// <summary>
    /// The view model comes from a controller resolved from the shared GameManager.Container.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<FPSGameController>());
    }
    #region Events

    #region State
    public virtual void StateChanged (FPSGameState value)
    {
    }
    #endregion

    #region CurrentPlayer
    public virtual void CurrentPlayerChanged (FPSPlayerViewModel value)
    {
        // A null player view model removes the old player view's GameObject. The existence checks
        // keep Destroy from running when no view was ever built.
        if(value == null && _CurrentPlayer != null && _CurrentPlayer.gameObject != null) {
            GameObject.Destroy(_CurrentPlayer.gameObject);
        }
        // Without _CurrentPlayerPrefab the view is created from the view model alone; otherwise
        // the prefab is used. The cast throws if the created view does not derive from
        // FPSPlayerViewBase.
        if(_CurrentPlayerPrefab == null)
        {
            _CurrentPlayer = (FPSPlayerViewBase)InstantiateView(value);
        }
        else
        {
            _CurrentPlayer = (FPSPlayerViewBase)InstantiateView(_CurrentPlayerPrefab, value);
        }
    }
    #endregion

    #region Score
    public virtual void ScoreChanged (int value)
    {
    }
    #endregion

    #region Kills
    public virtual void KillsChanged (int value)
    {
    }
    #endregion

    #region Enemies
    public virtual void EnemiesAdded(FPSEnemyViewBase item)
    {
        _EnemiesList.Add (item);
    }

    /// <summary>
    /// The view leaves the list before its GameObject is destroyed, so _EnemiesList never keeps a
    /// destroyed view. item is null when the removed view is not an FPSEnemyViewBase, because Bind
    /// converts it with as.
    /// </summary>
    public virtual void EnemiesRemoved(FPSEnemyViewBase item)
    {
        _EnemiesList.Remove (item);
        if(item != null && item.gameObject != null) {
            GameObject.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// This is the factory the enemies binding calls for each new enemy view model. An override can
    /// pick a different view for each one.
    /// </summary>
    public virtual ViewBase CreateEnemiesView (FPSEnemyViewModel value)
    {
        return InstantiateView(value);
    }

    #endregion

    #endregion

    // This method lets you bind to events on the ViewModel
    public override void Bind()
    {
        // Base bindings are set up before this view's own.
        base.Bind();

        if(_BindState)
        {
            ViewBindings.BindProperty(this, ()=>FPSGame._StateProperty, StateChanged);
        }
        if(_BindCurrentPlayer)
        {
            ViewBindings.BindProperty(this, ()=>FPSGame._CurrentPlayerProperty, CurrentPlayerChanged);
        }
        if(_BindScore)
        {
            ViewBindings.BindProperty(this, ()=>FPSGame._ScoreProperty, ScoreChanged);
        }
        if(_BindKills)
        {
            ViewBindings.BindProperty(this, ()=>FPSGame._KillsProperty, KillsChanged);
        }
        if(_BindEnemies)
        {
            var binding = ViewBindings.BindToViewCollection(this, ()=>FPSGame._EnemiesProperty);
            if(_EnemiesContainer != null)
            {
                binding.SetParent (_EnemiesContainer);
            }
            
            if(_EnemiesSceneFirst)
            {
                    binding.ViewFirst();
            }
            // The as conversions pass null to these handlers when a view or view model has another
            // type. In that case EnemiesAdded appends null to _EnemiesList.
            binding.SetAddHandler (item => EnemiesAdded(item as FPSEnemyViewBase));
            binding.SetRemoveHandler (item => EnemiesRemoved(item as FPSEnemyViewBase));
            binding.SetCreateHandler (viewModel => CreateEnemiesView(viewModel as FPSEnemyViewModel));
        }
    }
}
