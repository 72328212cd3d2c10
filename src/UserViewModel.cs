/*
 * Holds one user's data as nine P<T>-backed properties, six strings and three ints, each exposed
 * through a virtual accessor that reads and writes the wrapper's Value. WireCommands binds the
 * UpdateRank command to the controller's handler. FillProperties and FillCommands report all nine
 * properties and that one command. Write and Read carry the same nine values under keys identical
 * to the property names. ParentLobbyManager is a back-reference that is not serialized and is not
 * set anywhere in this class.
 */
using System.Collections.Generic;

[DiagramInfoAttribute("Ronda")]
public class UserViewModel : ViewModel {
    
    public readonly P<string> _usernameProperty;
    
    public readonly P<int> _avatarIndexProperty;
    
    public readonly P<string> _mailProperty;
    
    public readonly P<string> _rankProperty;
    
    public readonly P<string> _firstnameProperty;
    
    public readonly P<string> _lastnameProperty;
    
    public readonly P<string> _birthdateProperty;
    
    public readonly P<int> _civProperty;
    
    public readonly P<int> _facebookaccountProperty;
    
    private ICommand _UpdateRank;
    
    private LobbyManagerViewModel _ParentLobbyManager;
    
    /// <summary>
    /// Every wrapper is built up front, so each accessor can dereference its field without a null
    /// check. The name given to each wrapper matches its serializer key.
    /// </summary>
    public UserViewModel() {
        this._usernameProperty = new P<string>(this, "username");
        this._avatarIndexProperty = new P<int>(this, "avatarIndex");
        this._mailProperty = new P<string>(this, "mail");
        this._rankProperty = new P<string>(this, "rank");
        this._firstnameProperty = new P<string>(this, "firstname");
        this._lastnameProperty = new P<string>(this, "lastname");
        this._birthdateProperty = new P<string>(this, "birthdate");
        this._civProperty = new P<int>(this, "civ");
        this._facebookaccountProperty = new P<int>(this, "facebookaccount");
    }
    
    /// <summary>
    /// Chains to the parameterless constructor so the nine wrappers exist before the controller is
    /// stored.
    /// </summary>
    public UserViewModel(UserControllerBase controller) : 
            this() {
        this.Controller = controller;
    }
    
    public virtual string username {
        get {
            return _usernameProperty.Value;
        }
        set {
            _usernameProperty.Value = value;
        }
    }
    
    /// <summary>
    /// avatarIndex is a plain int with no range check here; it is stored and serialized exactly as
    /// given.
    /// </summary>
    public virtual int avatarIndex {
        get {
            return _avatarIndexProperty.Value;
        }
        set {
            _avatarIndexProperty.Value = value;
        }
    }
    
    public virtual string mail {
        get {
            return _mailProperty.Value;
        }
        set {
            _mailProperty.Value = value;
        }
    }
    
    public virtual string rank {
        get {
            return _rankProperty.Value;
        }
        set {
            _rankProperty.Value = value;
        }
    }
    
    public virtual string firstname {
        get {
            return _firstnameProperty.Value;
        }
        set {
            _firstnameProperty.Value = value;
        }
    }
    
    public virtual string lastname {
        get {
            return _lastnameProperty.Value;
        }
        set {
            _lastnameProperty.Value = value;
        }
    }
    
    /// <summary>
    /// birthdate is kept as a string, so no date parsing or validation happens in this class;
    /// whatever text is assigned is written out unchanged.
    /// </summary>
    public virtual string birthdate {
        get {
            return _birthdateProperty.Value;
        }
        set {
            _birthdateProperty.Value = value;
        }
    }
    
    /// <summary>
    /// civ and facebookaccount are stored as plain ints, and no range or meaning is enforced here.
    /// </summary>
    public virtual int civ {
        get {
            return _civProperty.Value;
        }
        set {
            _civProperty.Value = value;
        }
    }
    
    public virtual int facebookaccount {
        get {
            return _facebookaccountProperty.Value;
        }
        set {
            _facebookaccountProperty.Value = value;
        }
    }
    
    public virtual ICommand UpdateRank {
        get {
            return _UpdateRank;
        }
        set {
            _UpdateRank = value;
        }
    }
    
    /// <summary>
    /// Read leaves this reference untouched, since it is neither listed in FillProperties nor
    /// serialized.
    /// </summary>
    public virtual LobbyManagerViewModel ParentLobbyManager {
        get {
            return _ParentLobbyManager;
        }
        set {
            _ParentLobbyManager = value;
        }
    }
    
    protected override void WireCommands(Controller controller) {
        // Unlike AvatarViewModel.OnClick, this wraps the handler in a plain Command with no sender
        // argument. The controller must be a UserControllerBase, or the null from the as-cast
        // makes this line throw.
        UserControllerBase concreteType = (controller as UserControllerBase);
        this.UpdateRank = new Command(concreteType.UpdateRank);
    }
    
    public override void Unbind() {
        base.Unbind();
    }
    
    /// <summary>
    /// All nine properties are registered with the same three false flags, in declaration order.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._usernameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._avatarIndexProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._mailProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._rankProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._firstnameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._lastnameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._birthdateProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._civProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._facebookaccountProperty, false, false, false));
    }
    
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("UpdateRank", this.UpdateRank));
    }
    
    /// <summary>
    /// base.Write runs first, so base class data is written before these nine values. Each value is
    /// written in declaration order under the key that names its property.
    /// </summary>
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
        stream.SerializeString("username", this.username);
        stream.SerializeInt("avatarIndex", this.avatarIndex);
        stream.SerializeString("mail", this.mail);
        stream.SerializeString("rank", this.rank);
        stream.SerializeString("firstname", this.firstname);
        stream.SerializeString("lastname", this.lastname);
        stream.SerializeString("birthdate", this.birthdate);
        stream.SerializeInt("civ", this.civ);
        stream.SerializeInt("facebookaccount", this.facebookaccount);
    }
    
    /// <summary>
    /// Reads the same nine keys and assigns through the public setters, so each value passes into
    /// its P&lt;T&gt; wrapper just as a normal assignment would.
    /// </summary>
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
        this.username = stream.DeserializeString("username");
        this.avatarIndex = stream.DeserializeInt("avatarIndex");
        this.mail = stream.DeserializeString("mail");
        this.rank = stream.DeserializeString("rank");
        this.firstname = stream.DeserializeString("firstname");
        this.lastname = stream.DeserializeString("lastname");
        this.birthdate = stream.DeserializeString("birthdate");
        this.civ = stream.DeserializeInt("civ");
        this.facebookaccount = stream.DeserializeInt("facebookaccount");
    }
}
