using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
/// <summary>
/// Layer that resolves RondaManagerController for the model and marks it clean after applying.
/// </summary>
public class RondaManagerViewViewBase : RondaManagerViewBase {
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<RondaManagerController>());
    }
    
    public override void Bind() {
        base.Bind();
    }
    
    protected override void Apply() {
        base.Apply();
        // Runs after base.Apply, so every inherited level has applied first.
        this.RondaManager.Dirty = false;
    }
}
