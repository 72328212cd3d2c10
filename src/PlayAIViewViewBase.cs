using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
/// <summary>
/// Player view for computer-controlled players. Beyond PlayerViewBase it only resolves
/// PlayerController for its model.
/// </summary>
public class PlayAIViewViewBase : PlayerViewBase {
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<PlayerController>());
    }
    
    public override void Bind() {
        base.Bind();
    }
    
    protected override void Apply() {
        base.Apply();
        // Runs after base.Apply, so the player is marked clean last.
        this.Player.Dirty = false;
    }
}
