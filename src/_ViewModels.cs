/*
 * View models for a card game's lobby, networking, room list, rooms and game session, built on the
 * Invert.MVC ViewModel base. Each class wraps its state in P<T> properties or a ModelCollection,
 * each created in the parameterless constructor. Each class also reports its properties and
 * commands to the base through FillProperties and FillCommands, and copies its state to and from
 * an ISerializerStream in Write and Read. WireCommands turns controller methods into ICommand
 * objects. Owners keep back-references in their children: property setters assign the child's
 * Parent field, and collection change handlers set or clear it as items arrive or leave.
 */
#region




using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Invert.Core;
using Invert.Data;
using Invert.MVC;
using UnityEngine;





#endregion

// code for ViewModel

[DiagramInfoAttribute("Ronda")]
public class SFSManagerViewModel : ViewModel
{
    /// <summary>
    /// Each command field stays null until WireCommands assigns it or a caller uses the public
    /// setter.
    /// </summary>
    private ICommand _LoginRequest;
    private ICommand _ProcessEvents;
    private ICommand _getRoomList;
    private ICommand _JoinGameRoom;
    private ICommand _LostConnection;
    private ICommand _QuitApplication;

    /// <summary>
    /// These parent links are plain fields, not P&lt;T&gt; properties, so they are neither reported
    /// by FillProperties nor written by Write. The sfsManager setters in LobbyManagerViewModel and
    /// RondaGameManagerViewModel fill two of them. Because each owner type has its own field, one
    /// instance can hold several parents at once.
    /// </summary>
    private LoginSceneViewModel _ParentLoginScene;
    private LobbyManagerViewModel _ParentLobbyManager;
    private RondaGameManagerViewModel _ParentRondaGameManager;
    private Ronda4PGameManagerViewModel _ParentRonda4PGameManager;

    public SFSManagerViewModel():base()
    {
    }

    /// <summary>
    /// Chaining to this() runs the parameterless constructor first, so all fields are initialised
    /// before Controller is assigned.
    /// </summary>
    public SFSManagerViewModel(SFSManagerControllerBase controller):this()
    {
        this.Controller = controller;
    }

    public virtual ICommand LoginRequest
    {
        get
        {
            return _LoginRequest;
        }
        set
        {
            _LoginRequest = value;
        }
    }

    public virtual ICommand ProcessEvents
    {
        get
        {
            return _ProcessEvents;
        }
        set
        {
            _ProcessEvents = value;
        }
    }

    public virtual ICommand getRoomList
    {
        get
        {
            return _getRoomList;
        }
        set
        {
            _getRoomList = value;
        }
    }

    public virtual ICommand JoinGameRoom
    {
        get
        {
            return _JoinGameRoom;
        }
        set
        {
            _JoinGameRoom = value;
        }
    }

    public virtual ICommand LostConnection
    {
        get
        {
            return _LostConnection;
        }
        set
        {
            _LostConnection = value;
        }
    }

    public virtual ICommand QuitApplication
    {
        get
        {
            return _QuitApplication;
        }
        set
        {
            _QuitApplication = value;
        }
    }

    /// <summary>
    /// Unlike the P&lt;T&gt;-backed properties, the parent properties are a bare get/set over a
    /// field and raise nothing through a P&lt;T&gt; wrapper.
    /// </summary>
    public virtual LoginSceneViewModel ParentLoginScene
    {
        get
        {
            return _ParentLoginScene;;
        }
        set
        {
            _ParentLoginScene = value;
      
        }
    }
    public virtual LobbyManagerViewModel ParentLobbyManager
    {
        get
        {
            return _ParentLobbyManager;;
        }
        set
        {
            _ParentLobbyManager = value;
      
        }
    }
    public virtual RondaGameManagerViewModel ParentRondaGameManager
    {
        get
        {
            return _ParentRondaGameManager;;
        }
        set
        {
            _ParentRondaGameManager = value;
      
        }
    }
    public virtual Ronda4PGameManagerViewModel ParentRonda4PGameManager
    {
        get
        {
            return _ParentRonda4PGameManager;;
        }
        set
        {
            _ParentRonda4PGameManager = value;
      
        }
    }

    /// <summary>
    /// The cast gives null for a controller of any other type, and the first `typedController.`
    /// access below then throws NullReferenceException.
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
        var typedController = controller as SFSManagerControllerBase;

LoginRequest = new Command(typedController.LoginRequest);
ProcessEvents = new Command(typedController.ProcessEvents);
getRoomList = new Command(typedController.getRoomList);
// JoinGameRoom is built as CommandWith<string>, so the controller's JoinGameRoom receives a string
// argument. The other five commands are parameterless Command objects.
JoinGameRoom = new CommandWith<string>(typedController.JoinGameRoom);
LostConnection = new Command(typedController.LostConnection);
QuitApplication = new Command(typedController.QuitApplication);
    }

    /// <summary>
    /// This class subscribes to no collection events, so there is nothing to undo beyond the base
    /// call.
    /// </summary>
    public override void Unbind()
    {
        base.Unbind();
    }

    /// <summary>
    /// No properties are added because this class declares no P&lt;T&gt; or ModelCollection
    /// members; its only state is commands and parent links.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        
        
    }

    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        // Each entry pairs a string literal with the command's current value. If this runs before
        // WireCommands, the entries hold null. Renaming a property does not update these literals.
        list.Add(new ViewModelCommandInfo("LoginRequest", LoginRequest));
list.Add(new ViewModelCommandInfo("ProcessEvents", ProcessEvents));
list.Add(new ViewModelCommandInfo("getRoomList", getRoomList));
list.Add(new ViewModelCommandInfo("JoinGameRoom", JoinGameRoom));
list.Add(new ViewModelCommandInfo("LostConnection", LostConnection));
list.Add(new ViewModelCommandInfo("QuitApplication", QuitApplication));
    }

    /// <summary>
    /// Only base state is written and read here. Commands are rebuilt by WireCommands, and the
    /// parent links are restored by the owners' setters, not by the stream.
    /// </summary>
    public override void Write(Invert.Data.ISerializerStream stream)
    {
        base.Write(stream);
    }

    public override void Read(Invert.Data.ISerializerStream stream)
    {
        base.Read(stream);
    }
}

// code for ViewModel

[DiagramInfoAttribute("Ronda")]
public class LobbyManagerViewModel : ViewModel
{
    /// <summary>
    /// The P&lt;T&gt; wrappers are public readonly fields. They can be bound directly, but never
    /// replaced after the constructor creates them.
    /// </summary>
    public readonly P<SFSManagerViewModel> _sfsManagerProperty;
    public readonly P<RoomListViewModel> _roomListProperty;
    public readonly P<WindowCreateViewModel> _createWindowProperty;
    public readonly P<UserViewModel> _userProperty;
    public readonly P<LeaderboardViewModel> _leaderboardProperty;
    private ICommand _Logout;
    private ICommand _UpdateRoomList;
    private ICommand _JoinGameRoom;
    private ICommand _EnterRoom;
    private ICommand _CreateGameRoom;
    private ICommand _JoinGameRoom4P;
    private ICommand _EnterRoom4P;
    private ICommand _EnterRoom3P;

    public LobbyManagerViewModel():base()
    {
        // The name passed to each P<T> is the same string used as the stream key in Write and
        // Read.
        _sfsManagerProperty = new P<SFSManagerViewModel>(this,"sfsManager");
_roomListProperty = new P<RoomListViewModel>(this,"roomList");
_createWindowProperty = new P<WindowCreateViewModel>(this,"createWindow");
_userProperty = new P<UserViewModel>(this,"user");
_leaderboardProperty = new P<LeaderboardViewModel>(this,"leaderboard");
    }

    public LobbyManagerViewModel(LobbyManagerControllerBase controller):this()
    {
        this.Controller = controller;
    }

    /// <summary>
    /// Each child setter stores the value and then points the child's ParentLobbyManager at this
    /// lobby. Assigning null empties the slot but leaves the previously assigned child's
    /// back-reference as it was.
    /// </summary>
    public virtual SFSManagerViewModel sfsManager
    {
        get
        {
            return _sfsManagerProperty.Value;
        }
        set
        {
            _sfsManagerProperty.Value = value;
            if (value != null)
            {
                // This sets only the lobby slot on the SFS manager. Its ParentRondaGameManager and
                // other parent fields are untouched.
                value.ParentLobbyManager = this;
            }
        }
    }
    public virtual RoomListViewModel roomList
    {
        get
        {
            return _roomListProperty.Value;
        }
        set
        {
            _roomListProperty.Value = value;
            if (value != null)
            {
                value.ParentLobbyManager = this;
            }
        }
    }
    public virtual WindowCreateViewModel createWindow
    {
        get
        {
            return _createWindowProperty.Value;
        }
        set
        {
            _createWindowProperty.Value = value;
            if (value != null)
            {
                value.ParentLobbyManager = this;
            }
        }
    }
    public virtual UserViewModel user
    {
        get
        {
            return _userProperty.Value;
        }
        set
        {
            _userProperty.Value = value;
            if (value != null)
            {
                value.ParentLobbyManager = this;
            }
        }
    }
    public virtual LeaderboardViewModel leaderboard
    {
        get
        {
            return _leaderboardProperty.Value;
        }
        set
        {
            _leaderboardProperty.Value = value;
            if (value != null)
            {
                value.ParentLobbyManager = this;
            }
        }
    }

    /// <summary>
    /// The eight lobby commands follow the same pattern as the SFS manager's: a plain field behind
    /// a virtual property, filled by WireCommands.
    /// </summary>
    public virtual ICommand Logout
    {
        get
        {
            return _Logout;
        }
        set
        {
            _Logout = value;
        }
    }

    public virtual ICommand UpdateRoomList
    {
        get
        {
            return _UpdateRoomList;
        }
        set
        {
            _UpdateRoomList = value;
        }
    }

    public virtual ICommand JoinGameRoom
    {
        get
        {
            return _JoinGameRoom;
        }
        set
        {
            _JoinGameRoom = value;
        }
    }

    public virtual ICommand EnterRoom
    {
        get
        {
            return _EnterRoom;
        }
        set
        {
            _EnterRoom = value;
        }
    }

    public virtual ICommand CreateGameRoom
    {
        get
        {
            return _CreateGameRoom;
        }
        set
        {
            _CreateGameRoom = value;
        }
    }

    public virtual ICommand JoinGameRoom4P
    {
        get
        {
            return _JoinGameRoom4P;
        }
        set
        {
            _JoinGameRoom4P = value;
        }
    }

    public virtual ICommand EnterRoom4P
    {
        get
        {
            return _EnterRoom4P;
        }
        set
        {
            _EnterRoom4P = value;
        }
    }

    public virtual ICommand EnterRoom3P
    {
        get
        {
            return _EnterRoom3P;
        }
        set
        {
            _EnterRoom3P = value;
        }
    }

    protected override void WireCommands(Controller controller)
    {
        // As in the SFS manager, a controller that is not a LobbyManagerControllerBase makes this
        // cast null, and the next line throws.
        var typedController = controller as LobbyManagerControllerBase;

Logout = new Command(typedController.Logout);
UpdateRoomList = new Command(typedController.UpdateRoomList);
// JoinGameRoom and JoinGameRoom4P carry a string argument via CommandWith<string>; the other six
// take none.
JoinGameRoom = new CommandWith<string>(typedController.JoinGameRoom);
EnterRoom = new Command(typedController.EnterRoom);
CreateGameRoom = new Command(typedController.CreateGameRoom);
JoinGameRoom4P = new CommandWith<string>(typedController.JoinGameRoom4P);
EnterRoom4P = new Command(typedController.EnterRoom4P);
EnterRoom3P = new Command(typedController.EnterRoom3P);
    }

    public override void Unbind()
    {
        base.Unbind();
    }

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        // All five view-model-typed children pass (true, false, false). Elsewhere in this file,
        // primitives pass false first and collections pass true, true.
        list.Add(new ViewModelPropertyInfo(_sfsManagerProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_roomListProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_createWindowProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_userProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_leaderboardProperty, true, false, false));
        
    }

    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("Logout", Logout));
list.Add(new ViewModelCommandInfo("UpdateRoomList", UpdateRoomList));
list.Add(new ViewModelCommandInfo("JoinGameRoom", JoinGameRoom));
list.Add(new ViewModelCommandInfo("EnterRoom", EnterRoom));
list.Add(new ViewModelCommandInfo("CreateGameRoom", CreateGameRoom));
list.Add(new ViewModelCommandInfo("JoinGameRoom4P", JoinGameRoom4P));
list.Add(new ViewModelCommandInfo("EnterRoom4P", EnterRoom4P));
list.Add(new ViewModelCommandInfo("EnterRoom3P", EnterRoom3P));
    }

    public override void Write(Invert.Data.ISerializerStream stream)
    {
        base.Write(stream);
        // SerializeObject writes each child as a nested object under its key, running that child's
        // own Write. For sfsManager this writes only its base state.
        stream.SerializeObject("sfsManager", sfsManager);
stream.SerializeObject("roomList", roomList);
stream.SerializeObject("createWindow", createWindow);
stream.SerializeObject("user", user);
stream.SerializeObject("leaderboard", leaderboard);
    }

    public override void Read(Invert.Data.ISerializerStream stream)
    {
        base.Read(stream);
        // Assigning through the setters, not the P<T> fields, means each deserialized child gets
        // its ParentLobbyManager back-reference restored. Each key must match the one used in
        // Write.
        sfsManager = stream.DeserializeObject<SFSManagerViewModel>("sfsManager");
roomList = stream.DeserializeObject<RoomListViewModel>("roomList");
createWindow = stream.DeserializeObject<WindowCreateViewModel>("createWindow");
user = stream.DeserializeObject<UserViewModel>("user");
leaderboard = stream.DeserializeObject<LeaderboardViewModel>("leaderboard");
    }
}

// code for ViewModel

[DiagramInfoAttribute("Ronda")]
public class RoomListViewModel : ViewModel
{
    public readonly P<RoomViewModel> _currentSelectionProperty;
    public readonly P<bool> _isActiveProperty;
    /// <summary>
    /// The rooms collection is readonly. Its setter refills this same instance, so the change
    /// handler attached in the constructor stays attached.
    /// </summary>
    public readonly ModelCollection<RoomViewModel> _roomsProperty;
    private ICommand _GetAllRooms;

    /// <summary>
    /// Set by LobbyManagerViewModel.roomList's setter. It is not serialized.
    /// </summary>
    private LobbyManagerViewModel _ParentLobbyManager;

    public RoomListViewModel():base()
    {
        _currentSelectionProperty = new P<RoomViewModel>(this,"currentSelection");
_isActiveProperty = new P<bool>(this,"isActive");
_roomsProperty = new ModelCollection<RoomViewModel>(this,"rooms");
    // This handler keeps each room's ParentRoomList in step with membership. Unbind removes it, so
    // the subscription lasts from construction until Unbind.
    _roomsProperty.CollectionChangedWith += roomsCollectionChanged;
    }

    public RoomListViewModel(RoomListControllerBase controller):this()
    {
        this.Controller = controller;
    }

    public virtual RoomViewModel currentSelection
    {
        get
        {
            return _currentSelectionProperty.Value;
        }
        set
        {
            // The selected room also gets ParentRoomList set to this list, even if it is not in
            // rooms.
            _currentSelectionProperty.Value = value;
            if (value != null)
            {
                value.ParentRoomList = this;
            }
        }
    }
    public virtual bool isActive
    {
        get
        {
            return _isActiveProperty.Value;
        }
        set
        {
            _isActiveProperty.Value = value;
        }
    }
    /// <summary>
    /// The getter returns the live ModelCollection. Callers that add or remove through it trigger
    /// roomsCollectionChanged.
    /// </summary>
    public virtual ICollection<RoomViewModel> rooms
    {
        get
        {
            return _roomsProperty;
        }
        set
        {
            // Clearing and then adding copies the elements of value into the existing collection
            // instead of storing value itself. Later changes to the caller's collection are
            // therefore not reflected here.
            _roomsProperty.Clear();
            _roomsProperty.AddRange(value);
        }
    }

    public virtual ICommand GetAllRooms
    {
        get
        {
            return _GetAllRooms;
        }
        set
        {
            _GetAllRooms = value;
        }
    }

    public virtual LobbyManagerViewModel ParentLobbyManager
    {
        get
        {
            return _ParentLobbyManager;;
        }
        set
        {
            _ParentLobbyManager = value;
      
        }
    }

    protected override void WireCommands(Controller controller)
    {
        var typedController = controller as RoomListControllerBase;

// GetAllRooms is the only command here and takes no argument. The cast follows the same null rule
// as the other WireCommands.
GetAllRooms = new Command(typedController.GetAllRooms);
    }

    public override void Unbind()
    {
        base.Unbind();
        // This detaches the handler added in the constructor. Without it, the collection would
        // keep calling back into this view model after unbinding.
        _roomsProperty.CollectionChangedWith -= roomsCollectionChanged;
    }

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(_currentSelectionProperty, true, false, false));
// isActive is a bool, so its first flag is false, like the other primitive properties.
list.Add(new ViewModelPropertyInfo(_isActiveProperty, false, false, false));
// rooms is the only entry in this class with the second flag true, matching the pattern used for
// the players collection below.
list.Add(new ViewModelPropertyInfo(_roomsProperty, true, true, false));
        
    }

    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("GetAllRooms", GetAllRooms));
    }

 /// <summary>
 /// Old items are processed before new ones. An item listed in both OldItemsOfT and NewItemsOfT
 /// therefore ends with ParentRoomList == this, because the second loop runs last. For example,
 /// with A only in old items and B only in new items, A ends null and B ends this list.
 /// </summary>
 void roomsCollectionChanged(ModelCollectionChangeEventWith<RoomViewModel> args)
    {
        foreach(var item in args.OldItemsOfT)
        {
            item.ParentRoomList = null;
        }
            foreach(var item in args.NewItemsOfT)
        {
            item.ParentRoomList = this;
        }
    }

    public override void Write(Invert.Data.ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeObject("currentSelection", currentSelection);
stream.SerializeBool("isActive", isActive);
// SerializeArray writes the rooms under one key. Read brings them back with DeserializeObjectArray
// under the same key.
stream.SerializeArray<RoomViewModel>("rooms", rooms);
    }

    public override void Read(Invert.Data.ISerializerStream stream)
    {
        base.Read(stream);
        currentSelection = stream.DeserializeObject<RoomViewModel>("currentSelection");
isActive = stream.DeserializeBool("isActive");
// The deserialized array is turned into a list and passed to the rooms setter. The setter clears
// the existing collection and copies the list in, so the back-references are assigned as well.
rooms = stream.DeserializeObjectArray<RoomViewModel>("rooms").ToList();
    }
}

// code for ViewModel

[DiagramInfoAttribute("Ronda")]
public class RoomViewModel : ViewModel
{
    /// <summary>
    /// All nine room fields are primitives or strings, with no child view models. So, unlike the
    /// owners above, RoomViewModel has no back-reference setters or collection handlers of its own.
    /// </summary>
    public readonly P<string> _roomNameProperty;
    public readonly P<string> _creatorNameProperty;
    public readonly P<int> _nbPlayersProperty;
    public readonly P<string> _levelProperty;
    public readonly P<int> _nbPlayersMaxProperty;
    public readonly P<int> _pointsProperty;
    public readonly P<string> _typeProperty;
    public readonly P<bool> _isPrivateProperty;
    public readonly P<string> _passwordProperty;
    private ICommand _Join;

    /// <summary>
    /// Set or cleared by RoomListViewModel's currentSelection setter and roomsCollectionChanged. It
    /// is not serialized.
    /// </summary>
    private RoomListViewModel _ParentRoomList;

    public RoomViewModel():base()
    {
        // Each P<T> is created with this room as owner and a name that matches its Write/Read key.
        _roomNameProperty = new P<string>(this,"roomName");
_creatorNameProperty = new P<string>(this,"creatorName");
_nbPlayersProperty = new P<int>(this,"nbPlayers");
_levelProperty = new P<string>(this,"level");
_nbPlayersMaxProperty = new P<int>(this,"nbPlayersMax");
_pointsProperty = new P<int>(this,"points");
_typeProperty = new P<string>(this,"type");
_isPrivateProperty = new P<bool>(this,"isPrivate");
_passwordProperty = new P<string>(this,"password");
    }

    public RoomViewModel(RoomControllerBase controller):this()
    {
        this.Controller = controller;
    }

    public virtual string roomName
    {
        get
        {
            return _roomNameProperty.Value;
        }
        set
        {
            _roomNameProperty.Value = value;
        }
    }
    public virtual string creatorName
    {
        get
        {
            return _creatorNameProperty.Value;
        }
        set
        {
            _creatorNameProperty.Value = value;
        }
    }
    public virtual int nbPlayers
    {
        get
        {
            return _nbPlayersProperty.Value;
        }
        set
        {
            _nbPlayersProperty.Value = value;
        }
    }
    public virtual string level
    {
        get
        {
            return _levelProperty.Value;
        }
        set
        {
            _levelProperty.Value = value;
        }
    }
    public virtual int nbPlayersMax
    {
        get
        {
            return _nbPlayersMaxProperty.Value;
        }
        set
        {
            _nbPlayersMaxProperty.Value = value;
        }
    }
    public virtual int points
    {
        get
        {
            return _pointsProperty.Value;
        }
        set
        {
            _pointsProperty.Value = value;
        }
    }
    public virtual string type
    {
        get
        {
            return _typeProperty.Value;
        }
        set
        {
            _typeProperty.Value = value;
        }
    }
    public virtual bool isPrivate
    {
        get
        {
            return _isPrivateProperty.Value;
        }
        set
        {
            _isPrivateProperty.Value = value;
        }
    }
    public virtual string password
    {
        get
        {
            return _passwordProperty.Value;
        }
        set
        {
            _passwordProperty.Value = value;
        }
    }

    public virtual ICommand Join
    {
        get
        {
            return _Join;
        }
        set
        {
            _Join = value;
        }
    }

    /// <summary>
    /// A room in rooms and also chosen as currentSelection gets the same list assigned twice, so
    /// the value stays consistent.
    /// </summary>
    public virtual RoomListViewModel ParentRoomList
    {
        get
        {
            return _ParentRoomList;;
        }
        set
        {
            _ParentRoomList = value;
      
        }
    }

    protected override void WireCommands(Controller controller)
    {
        var typedController = controller as RoomControllerBase;

// CommandWithSender is given this room along with the controller's Join, so the command carries
// the room it belongs to instead of a separate argument.
Join = new CommandWithSender<RoomViewModel>(this,typedController.Join);
    }

    public override void Unbind()
    {
        base.Unbind();
    }

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        // All nine entries pass (false, false, false), the pattern this file uses for primitive
        // and string properties.
        list.Add(new ViewModelPropertyInfo(_roomNameProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_creatorNameProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_nbPlayersProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_levelProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_nbPlayersMaxProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_pointsProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_typeProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_isPrivateProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_passwordProperty, false, false, false));
        
    }

    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("Join", Join));
    }

    public override void Write(Invert.Data.ISerializerStream stream)
    {
        base.Write(stream);
        // Values are written by key. Read looks up the same keys, so a renamed key must be changed
        // in both methods.
        stream.SerializeString("roomName", roomName);
stream.SerializeString("creatorName", creatorName);
stream.SerializeInt("nbPlayers", nbPlayers);
stream.SerializeString("level", level);
stream.SerializeInt("nbPlayersMax", nbPlayersMax);
stream.SerializeInt("points", points);
stream.SerializeString("type", type);
stream.SerializeBool("isPrivate", isPrivate);
stream.SerializeString("password", password);
    }

    public override void Read(Invert.Data.ISerializerStream stream)
    {
        base.Read(stream);
        // Read assigns through the public properties in the same key set as Write. A key absent
        // from the stream yields whatever the stream's Deserialize methods return for it.
        roomName = stream.DeserializeString("roomName");
creatorName = stream.DeserializeString("creatorName");
nbPlayers = stream.DeserializeInt("nbPlayers");
level = stream.DeserializeString("level");
nbPlayersMax = stream.DeserializeInt("nbPlayersMax");
points = stream.DeserializeInt("points");
type = stream.DeserializeString("type");
isPrivate = stream.DeserializeBool("isPrivate");
password = stream.DeserializeString("password");
    }
}

// code for ViewModel

[DiagramInfoAttribute("Ronda")]
public class RondaGameManagerViewModel : RondaManagerViewModel
{
    /// <summary>
    /// These members add to what RondaManagerViewModel already declares. The base constructor,
    /// property filling and serialization run before this class's own.
    /// </summary>
    public readonly P<SFSManagerViewModel> _sfsManagerProperty;
    public readonly P<BoardViewModel> _boardProperty;
    public readonly P<TchatViewModel> _tchatProperty;
    public readonly P<int> _turnsLeftProperty;
    public readonly P<int> _PointsToWinProperty;
    public readonly P<string> _announceProperty;
    public readonly ModelCollection<PlayerViewModel> _playersProperty;

    public RondaGameManagerViewModel():base()
    {
        // base() runs the RondaManagerViewModel constructor before these P<T> wrappers and the
        // players collection are created.
        _sfsManagerProperty = new P<SFSManagerViewModel>(this,"sfsManager");
_boardProperty = new P<BoardViewModel>(this,"board");
_tchatProperty = new P<TchatViewModel>(this,"tchat");
_turnsLeftProperty = new P<int>(this,"turnsLeft");
_PointsToWinProperty = new P<int>(this,"PointsToWin");
_announceProperty = new P<string>(this,"announce");
_playersProperty = new ModelCollection<PlayerViewModel>(this,"players");
    // Same lifecycle as the rooms handler: attached here and detached in Unbind, keeping each
    // player's ParentRondaGameManager in step with membership.
    _playersProperty.CollectionChangedWith += playersCollectionChanged;
    }

    public RondaGameManagerViewModel(RondaGameManagerControllerBase controller):this()
    {
        this.Controller = controller;
    }

    public virtual SFSManagerViewModel sfsManager
    {
        get
        {
            return _sfsManagerProperty.Value;
        }
        set
        {
            _sfsManagerProperty.Value = value;
            if (value != null)
            {
                // This assigns the SFS manager's ParentRondaGameManager. A manager shared with a
                // lobby keeps its ParentLobbyManager too.
                value.ParentRondaGameManager = this;
            }
        }
    }
    public virtual BoardViewModel board
    {
        get
        {
            return _boardProperty.Value;
        }
        set
        {
            _boardProperty.Value = value;
            if (value != null)
            {
                value.ParentRondaGameManager = this;
            }
        }
    }
    public virtual TchatViewModel tchat
    {
        get
        {
            return _tchatProperty.Value;
        }
        set
        {
            _tchatProperty.Value = value;
            if (value != null)
            {
                value.ParentRondaGameManager = this;
            }
        }
    }
    public virtual int turnsLeft
    {
        get
        {
            return _turnsLeftProperty.Value;
        }
        set
        {
            _turnsLeftProperty.Value = value;
        }
    }
    public virtual int PointsToWin
    {
        get
        {
            return _PointsToWinProperty.Value;
        }
        set
        {
            _PointsToWinProperty.Value = value;
        }
    }
    public virtual string announce
    {
        get
        {
            return _announceProperty.Value;
        }
        set
        {
            _announceProperty.Value = value;
        }
    }
    /// <summary>
    /// As with rooms, the setter clears and refills the same instance instead of replacing it, so
    /// the subscription from the constructor survives.
    /// </summary>
    public virtual ICollection<PlayerViewModel> players
    {
        get
        {
            return _playersProperty;
        }
        set
        {
            _playersProperty.Clear();
            _playersProperty.AddRange(value);
        }
    }

    /// <summary>
    /// This class declares no commands of its own, so wiring and FillCommands both just defer to
    /// RondaManagerViewModel.
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
        base.WireCommands(controller);
    }

    public override void Unbind()
    {
        base.Unbind();
        // The base Unbind runs first, then the players handler is removed. This mirrors
        // RoomListViewModel.Unbind.
        _playersProperty.CollectionChangedWith -= playersCollectionChanged;
    }

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        // sfsManager, board, tchat and players get true as the first flag, and turnsLeft,
        // PointsToWin and announce get false, following the view-model-versus-primitive pattern
        // used throughout.
        list.Add(new ViewModelPropertyInfo(_sfsManagerProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_boardProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_tchatProperty, true, false, false));
list.Add(new ViewModelPropertyInfo(_turnsLeftProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_PointsToWinProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_announceProperty, false, false, false));
list.Add(new ViewModelPropertyInfo(_playersProperty, true, true, false));
        
    }

    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
    }

 /// <summary>
 /// Old players lose their ParentRondaGameManager before new ones gain it. A player present in both
 /// lists ends attached to this manager.
 /// </summary>
 void playersCollectionChanged(ModelCollectionChangeEventWith<PlayerViewModel> args)
    {
        foreach(var item in args.OldItemsOfT)
        {
            item.ParentRondaGameManager = null;
        }
            foreach(var item in args.NewItemsOfT)
        {
            item.ParentRondaGameManager = this;
        }
    }

    public override void Write(Invert.Data.ISerializerStream stream)
    {
        // base.Write runs first, so the base class's keys are written alongside this class's keys
        // in the same stream.
        base.Write(stream);
        stream.SerializeObject("sfsManager", sfsManager);
stream.SerializeObject("board", board);
stream.SerializeObject("tchat", tchat);
stream.SerializeInt("turnsLeft", turnsLeft);
stream.SerializeInt("PointsToWin", PointsToWin);
stream.SerializeString("announce", announce);
stream.SerializeArray<PlayerViewModel>("players", players);
    }

    public override void Read(Invert.Data.ISerializerStream stream)
    {
        base.Read(stream);
        // Reading through the setters restores the back-references on the SFS manager, board, chat
        // and each player. Players are copied into the existing collection through the players
        // setter.
        sfsManager = stream.DeserializeObject<SFSManagerViewModel>("sfsManager");
board = stream.DeserializeObject<BoardViewModel>("board");
tchat = stream.DeserializeObject<TchatViewModel>("tchat");
turnsLeft = stream.DeserializeInt("turnsLeft");
PointsToWin = stream.DeserializeInt("PointsToWin");
announce = stream.DeserializeString("announce");
players = stream.DeserializeObjectArray<PlayerViewModel>("players").ToList();
    }
}
