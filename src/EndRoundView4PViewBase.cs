using System;
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
/// <summary>
/// End-of-round panel for four players. It shares the game manager model through the controller
/// resolved from the container.
/// </summary>
public class EndRoundView4PViewBase : Ronda4PGameManagerViewBase {
    
    [UFRequireInstanceMethod("stateChanged")]
    [HideInInspector()]
    [UFToggleGroup("state")]
    public bool _Bindstate = true;
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<Ronda4PGameManagerController>());
    }
    
    /// <summary>
    /// Empty hook called with each new state; subclasses override it to react.
    /// </summary>
    public virtual void stateChanged(GameState value) {
    }
    
    public override void Bind() {
        base.Bind();
        if ((this._Bindstate == true)) {
            // Only registered while _Bindstate is true; otherwise stateChanged is never called.
            this.ViewBindings.BindProperty<GameState>(this, (() => this.RondaManager._stateProperty), new System.Action<GameState>(this.stateChanged));
        }
    }
    
    protected override void Apply() {
        base.Apply();
        this.Ronda4PGameManager.Dirty = false;
    }
}
