/*
 * Connects the four-player game manager view model to its scene. InitializeViewModel copies
 * inspector fields into the model: linked views supply their own view models, and plain values
 * seed the turn and score settings. Bind mirrors the players collection into player views through
 * playersAdded. The typed Ronda4PGameManager property is the access path the rest of the code
 * uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
public class Ronda4PGameManagerViewViewBase : RondaManagerView {
    
    /// <summary>
    /// Player views, in the order the binding reported them; only an add handler is wired, so
    /// nothing in this class removes entries.
    /// </summary>
    [HideInInspector()]
    public System.Collections.Generic.List<PlayerViewBase> _playersList;
    
    [UFGroup("players")]
    [HideInInspector()]
    public bool _playersSceneFirst;
    
    [UFGroup("players")]
    [HideInInspector()]
    public Transform _playersContainer;
    
    /// <summary>
    /// The three ViewBase fields are scene references; InitializeViewModel reads each one's
    /// ViewModelObject instead of storing the view itself.
    /// </summary>
    [UFGroup("View Model Properties")]
    [HideInInspector()]
    public ViewBase _sfsManager;
    
    [UFGroup("View Model Properties")]
    [HideInInspector()]
    public ViewBase _board;
    
    [UFGroup("View Model Properties")]
    [HideInInspector()]
    public ViewBase _tchat;
    
    /// <summary>
    /// Copied into the model's turnsLeft during InitializeViewModel; this field is not read back
    /// afterwards.
    /// </summary>
    [UFGroup("View Model Properties")]
    [HideInInspector()]
    public int _turnsLeft;
    
    [UFGroup("View Model Properties")]
    [HideInInspector()]
    public int _PointsToWin;
    
    [HideInInspector()]
    [UFToggleGroup("players")]
    public bool _Bindplayers = true;
    
    /// <summary>
    /// What type of model does this view use?
    /// </summary>
    public Ronda4PGameManagerViewModel Ronda4PGameManager {
        // A hard cast, so it throws if ViewModelObject holds some other type; a null
        // ViewModelObject yields null.
        get {
            return ((Ronda4PGameManagerViewModel)(ViewModelObject));
        }
        set {
            ViewModelObject = value;
        }
    }
    
    /// <summary>
    /// What type of model does this view use?
    /// </summary>
    public override System.Type ViewModelType {
        get {
            return typeof(Ronda4PGameManagerViewModel);
        }
    }
    
    public override string DefaultIdentifier {
        get {
            // Identifier used when the view requests its view model if no other identifier is set.
            return "Ronda4PGameManager";
        }
    }
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<Ronda4PGameManagerController>());
    }
    
    public virtual void playersAdded(PlayerViewBase item) {
        this._playersList.Add(item);
    }
    
    public override void Bind() {
        base.Bind();
        if ((this._Bindplayers == true)) {
            // The players binding gets a parent and ViewFirst only when their fields are set, then
            // the add handler.
            ModelViewModelCollectionBinding binding = this.ViewBindings.BindToViewCollection<PlayerViewModel>(this, (() => this.Ronda4PGameManager._playersProperty));
            if ((this._playersContainer == null)) {
            }
            else {
                binding.SetParent(this._playersContainer);
            }
            if ((this._playersSceneFirst == true)) {
                binding.ViewFirst();
            }
            binding.SetAddHandler(((item) => {
                        this.playersAdded((item as PlayerViewBase));
                    }));
        }
    }
    
    protected override void InitializeViewModel(ViewModel viewModel) {
        base.InitializeViewModel(viewModel);
        var castedViewModel = ((Ronda4PGameManagerViewModel)(viewModel));
        // A null reference gives a null model, and a referenced view whose model has a different
        // type also gives null because of the as cast. For example, a _board view holding an
        // SFSManagerViewModel leaves board null.
        castedViewModel.sfsManager = ((this._sfsManager == null) ? null : (this._sfsManager.ViewModelObject as SFSManagerViewModel));
        castedViewModel.board = ((this._board == null) ? null : (this._board.ViewModelObject as BoardViewModel));
        castedViewModel.tchat = ((this._tchat == null) ? null : (this._tchat.ViewModelObject as TchatViewModel));
        // Plain values are copied as they are; an unset inspector field gives 0.
        castedViewModel.turnsLeft = this._turnsLeft;
        castedViewModel.PointsToWin = this._PointsToWin;
    }
    
    protected override void Apply() {
        base.Apply();
        // Apply clears Dirty after the base has applied.
        this.Ronda4PGameManager.Dirty = false;
    }
}
