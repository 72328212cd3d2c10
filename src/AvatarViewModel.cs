/*
 * Holds one avatar entry as an index and a selected flag, each kept in a P<T> wrapper that the
 * accessors read and write through. WireCommands turns the controller's OnClick handler into a
 * command that carries this view model as its sender. ParentAvatarsList is a back-reference kept
 * up to date by the owning AvatarsListViewModel, and it is neither listed in FillProperties nor
 * serialized.
 */
using System.Collections.Generic;

[DiagramInfoAttribute("Ronda")]
public class AvatarViewModel : ViewModel {
    
    public readonly P<int> _indexProperty;
    
    public readonly P<bool> _isSelectedProperty;
    
    private ICommand _OnClick;
    
    private AvatarsListViewModel _ParentAvatarsList;
    
    /// <summary>
    /// Each wrapper gets this as its owner and a name equal to its serializer key in Write and
    /// Read.
    /// </summary>
    public AvatarViewModel() {
        this._indexProperty = new P<int>(this, "index");
        this._isSelectedProperty = new P<bool>(this, "isSelected");
    }
    
    public AvatarViewModel(AvatarControllerBase controller) : 
            this() {
        this.Controller = controller;
    }
    
    public virtual int index {
        get {
            return _indexProperty.Value;
        }
        set {
            _indexProperty.Value = value;
        }
    }
    
    public virtual bool isSelected {
        get {
            return _isSelectedProperty.Value;
        }
        set {
            _isSelectedProperty.Value = value;
        }
    }
    
    public virtual ICommand OnClick {
        get {
            return _OnClick;
        }
        set {
            _OnClick = value;
        }
    }
    
    public virtual AvatarsListViewModel ParentAvatarsList {
        get {
            return _ParentAvatarsList;
        }
        set {
            _ParentAvatarsList = value;
        }
    }
    
    protected override void WireCommands(Controller controller) {
        // The controller must be an AvatarControllerBase: for any other type the as-cast yields
        // null, and reading concreteType.OnClick then throws.
        AvatarControllerBase concreteType = (controller as AvatarControllerBase);
        this.OnClick = new CommandWithSender<AvatarViewModel>(this, concreteType.OnClick, null);
    }
    
    public override void Unbind() {
        base.Unbind();
    }
    
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._indexProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._isSelectedProperty, false, false, false));
    }
    
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("OnClick", this.OnClick));
    }
    
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
        stream.SerializeInt("index", this.index);
        stream.SerializeBool("isSelected", this.isSelected);
    }
    
    /// <summary>
    /// Read restores only index and isSelected; OnClick and ParentAvatarsList keep whatever the
    /// instance already held.
    /// </summary>
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
        this.index = stream.DeserializeInt("index");
        this.isSelected = stream.DeserializeBool("isSelected");
    }
}
