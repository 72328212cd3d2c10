/*
 * Holds a profile's Email and Country as two string properties backed by P<string> wrappers, with
 * ParentPlayer as a plain back-reference to a PlayerViewModel. It defines no commands, so
 * WireCommands is empty and FillCommands adds nothing beyond the base. Write and Read persist both
 * strings under the keys Email and Country. ParentPlayer is neither listed nor serialized.
 */
using System.Collections.Generic;

[DiagramInfoAttribute("Ronda")]
public class ProfileViewModel : ViewModel {
    
    public readonly P<string> _EmailProperty;
    
    public readonly P<string> _CountryProperty;
    
    private PlayerViewModel _ParentPlayer;
    
    public ProfileViewModel() {
        this._EmailProperty = new P<string>(this, "Email");
        this._CountryProperty = new P<string>(this, "Country");
    }
    
    public ProfileViewModel(ProfileControllerBase controller) : 
            this() {
        this.Controller = controller;
    }
    
    public virtual string Email {
        get {
            return _EmailProperty.Value;
        }
        set {
            _EmailProperty.Value = value;
        }
    }
    
    public virtual string Country {
        get {
            return _CountryProperty.Value;
        }
        set {
            _CountryProperty.Value = value;
        }
    }
    
    /// <summary>
    /// Nothing in this class assigns ParentPlayer, so it stays null until another class sets it.
    /// </summary>
    public virtual PlayerViewModel ParentPlayer {
        get {
            return _ParentPlayer;
        }
        set {
            _ParentPlayer = value;
        }
    }
    
    protected override void WireCommands(Controller controller) {
    }
    
    public override void Unbind() {
        base.Unbind();
    }
    
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._EmailProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._CountryProperty, false, false, false));
    }
    
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
    }
    
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
        stream.SerializeString("Email", this.Email);
        stream.SerializeString("Country", this.Country);
    }
    
    /// <summary>
    /// Read looks values up by the same keys Write used, so renaming a key on only one side breaks
    /// the round trip.
    /// </summary>
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
        this.Email = stream.DeserializeString("Email");
        this.Country = stream.DeserializeString("Country");
    }
}
