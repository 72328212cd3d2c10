/*
 * Owns a collection of AvatarViewModel items plus a selection slot, and keeps each member's
 * ParentAvatarsList pointing back at this list. The constructor subscribes
 * avatarsCollectionChanged to the collection and Unbind removes that subscription, so parent links
 * are kept only between those two points. Serialization covers the avatars collection alone.
 * Selection is never written, so after Read it keeps its previous value.
 */
using System.Linq;
using System.Collections.Generic;

[DiagramInfoAttribute("Ronda")]
public class AvatarsListViewModel : ViewModel {
    
    public readonly P<AvatarViewModel> _selectionProperty;
    
    public readonly ModelCollection<AvatarViewModel> _avatarsProperty;
    
    private SignUpScreenViewModel _ParentSignUpScreen;
    
    public AvatarsListViewModel() {
        this._selectionProperty = new P<AvatarViewModel>(this, "selection");
        this._avatarsProperty = new ModelCollection<AvatarViewModel>(this, "avatars");
        this._avatarsProperty.CollectionChangedWith += avatarsCollectionChanged;
    }
    
    public AvatarsListViewModel(AvatarsListControllerBase controller) : 
            this() {
        this.Controller = controller;
    }
    
    public virtual AvatarViewModel selection {
        get {
            return _selectionProperty.Value;
        }
        set {
            _selectionProperty.Value = value;
        }
    }
    
    public virtual System.Collections.Generic.ICollection<AvatarViewModel> avatars {
        get {
            return _avatarsProperty;
        }
        // Replaces the contents in place rather than swapping in a new collection object, so the
        // instance in _avatarsProperty and the handler attached to it survive the assignment.
        set {
            _avatarsProperty.Clear();
            _avatarsProperty.AddRange(value);
        }
    }
    
    public virtual SignUpScreenViewModel ParentSignUpScreen {
        get {
            return _ParentSignUpScreen;
        }
        set {
            _ParentSignUpScreen = value;
        }
    }
    
    protected override void WireCommands(Controller controller) {
    }
    
    public override void Unbind() {
        base.Unbind();
        this._avatarsProperty.CollectionChangedWith -= avatarsCollectionChanged;
    }
    
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._selectionProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._avatarsProperty, true, true, false));
    }
    
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
    }
    
    /// <summary>
    /// Removed items are detached before added ones are attached, so an item reported in both lists
    /// ends up with this list as its parent.
    /// </summary>
    private void avatarsCollectionChanged(ModelCollectionChangeEventWith<AvatarViewModel> args) {
        foreach (AvatarViewModel avatar in args.OldItemsOfT) {
            avatar.ParentAvatarsList = null;
        }
        foreach (AvatarViewModel avatar in args.NewItemsOfT) {
            avatar.ParentAvatarsList = this;
        }
    }
    
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
        stream.SerializeArray<AvatarViewModel>("avatars", avatars);
    }
    
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
        // The loaded array becomes a list and goes through the avatars setter, which clears the
        // current items and adds these in their place.
        avatars = stream.DeserializeObjectArray<AvatarViewModel>("avatars").ToList();
    }
}
