/*
 * Activation screen view model that adds no state of its own: every override just forwards to
 * MenuScreenViewModel, so its bound properties, commands and serialized data are exactly those of
 * that base class.
 */
using System.Collections.Generic;

[DiagramInfoAttribute("Ronda")]
public class ActivationScreenViewModel : MenuScreenViewModel {
    
    public ActivationScreenViewModel() {
    }
    
    /// <summary>
    /// Runs the parameterless constructor before storing the controller.
    /// </summary>
    public ActivationScreenViewModel(ActivationScreenControllerBase controller) : 
            this() {
        this.Controller = controller;
    }
    
    protected override void WireCommands(Controller controller) {
        base.WireCommands(controller);
    }
    
    public override void Unbind() {
        base.Unbind();
    }
    
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
    }
    
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
    }
    
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
    }
    
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
    }
}
