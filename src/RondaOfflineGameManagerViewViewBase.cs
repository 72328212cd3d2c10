/*
 * Binds the offline game manager view model to this view. Four scalar properties (state, turns
 * left, game started and announcement) call empty virtual handlers when they change. The players
 * collection is mirrored into player views through playersAdded. A subclass such as
 * RondaOfflineGameManagerView overrides the handlers to update the UI, and each binding is
 * switched on or off by its own inspector flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
public class RondaOfflineGameManagerViewViewBase : RondaOfflineGameManagerViewBase {
    
    /// <summary>
    /// Player views, in the order the binding added them; no remove handler is wired, so entries
    /// stay.
    /// </summary>
    [HideInInspector()]
    public System.Collections.Generic.List<OfflinePlayerViewBase> _playersList;
    
    [HideInInspector()]
    [UFGroup("players")]
    public bool _playersSceneFirst;
    
    /// <summary>
    /// Parent for player views created by the binding; left unused when null.
    /// </summary>
    [UFGroup("players")]
    [HideInInspector()]
    public Transform _playersContainer;
    
    /// <summary>
    /// The four _Bind flags below each gate one property binding; turning one off means its handler
    /// is never wired and those changes are ignored.
    /// </summary>
    [UFRequireInstanceMethod("stateChanged")]
    [HideInInspector()]
    [UFToggleGroup("state")]
    public bool _Bindstate = true;
    
    [HideInInspector()]
    [UFRequireInstanceMethod("turnsLeftChanged")]
    [UFToggleGroup("turnsLeft")]
    public bool _BindturnsLeft = true;
    
    [HideInInspector()]
    [UFToggleGroup("gameStarted")]
    [UFRequireInstanceMethod("gameStartedChanged")]
    public bool _BindgameStarted = true;
    
    [HideInInspector()]
    [UFToggleGroup("announce")]
    [UFRequireInstanceMethod("announceChanged")]
    public bool _Bindannounce = true;
    
    /// <summary>
    /// When false, no players binding is created, and playersAdded never fires from this class.
    /// </summary>
    [UFToggleGroup("players")]
    [HideInInspector()]
    public bool _Bindplayers = true;
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        // The model comes from a RondaOfflineGameManagerController resolved from the game
        // manager's container.
        return this.RequestViewModel(this.GameManager.Container.Resolve<RondaOfflineGameManagerController>());
    }
    
    /// <summary>
    /// The four scalar handlers below are deliberately empty hooks; overrides should call base only
    /// for consistency, since there is nothing to run here.
    /// </summary>
    public virtual void stateChanged(GameState value) {
    }
    
    public virtual void turnsLeftChanged(int value) {
    }
    
    public virtual void gameStartedChanged(bool value) {
    }
    
    public virtual void announceChanged(string value) {
    }
    
    /// <summary>
    /// The as cast in Bind means a view of another type arrives here as null and is still added.
    /// </summary>
    public virtual void playersAdded(OfflinePlayerViewBase item) {
        this._playersList.Add(item);
    }
    
    /// <summary>
    /// base.Bind runs first, then each enabled property binding, then the players collection. Each
    /// binding reads RondaOfflineGameManager through a lambda, so it uses whatever view model is
    /// current.
    /// </summary>
    public override void Bind() {
        base.Bind();
        if ((this._Bindstate == true)) {
            this.ViewBindings.BindProperty<GameState>(this, (() => this.RondaOfflineGameManager._stateProperty), new System.Action<GameState>(this.stateChanged));
        }
        if ((this._BindturnsLeft == true)) {
            this.ViewBindings.BindProperty<int>(this, (() => this.RondaOfflineGameManager._turnsLeftProperty), new System.Action<int>(this.turnsLeftChanged));
        }
        if ((this._BindgameStarted == true)) {
            this.ViewBindings.BindProperty<bool>(this, (() => this.RondaOfflineGameManager._gameStartedProperty), new System.Action<bool>(this.gameStartedChanged));
        }
        if ((this._Bindannounce == true)) {
            this.ViewBindings.BindProperty<string>(this, (() => this.RondaOfflineGameManager._announceProperty), new System.Action<string>(this.announceChanged));
        }
        if ((this._Bindplayers == true)) {
            // Parent and ViewFirst are applied only when their fields are set, and before the add
            // handler is attached.
            ModelViewModelCollectionBinding _c1 = this.ViewBindings.BindToViewCollection<OfflinePlayerViewModel>(this, (() => this.RondaOfflineGameManager._playersProperty));
            if ((this._playersContainer == null)) {
            }
            else {
                _c1.SetParent(this._playersContainer);
            }
            if ((this._playersSceneFirst == true)) {
                _c1.ViewFirst();
            }
            _c1.SetAddHandler(((item) => {
                        this.playersAdded((item as OfflinePlayerViewBase));
                    }));
        }
    }
    
    protected override void Apply() {
        base.Apply();
        // Apply clears Dirty on the view model once the base has applied.
        this.RondaOfflineGameManager.Dirty = false;
    }
}
