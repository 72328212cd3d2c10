/*
 * Defines the view models for a card game: a card, a board holding cards, a chat panel, a
 * game-creation form and a four-player game manager. Each class keeps its observable state in
 * readonly P<T> wrappers or a ModelCollection<T>. These are built once in the parameterless
 * constructor, listed in FillProperties and written and read by Write and Read in the same key
 * order. Setting a child view model, or adding it to a collection, stores a back-reference in the
 * child; removing it from a collection clears that reference. Command properties stay null until
 * WireCommands binds them to methods of the matching controller base.
 */
using System; // DateTime
using System.IO; // Stream
using System.Text; // StringBuilder
using System.Collections; // IEnumerator, IEnumerable
using System.Collections.Generic; // List
using UnityEngine; // Vector
using UnityEngine.UI; // Slider, Button
using System.Linq;

/// <summary>
/// Card state (owner, family, value, active flag) plus a Play command that passes this card to the
/// controller as the sender.
/// </summary>
[DiagramInfo("Ronda")]
public class CardViewModel : ViewModel
{ 
    #region Properties
    /// <summary>
    /// The four wrappers are assigned only in the constructor; the public properties below read and
    /// write their Value, so each change goes through the wrapper.
    /// </summary>
    public readonly P<PlayerViewModel> _playerOwnerProperty;
    public readonly P<int> _familyProperty;
    public readonly P<int> _valueProperty;
    public readonly P<bool> _isActiveProperty;
    public virtual PlayerViewModel playerOwner
    { 
        get { return _playerOwnerProperty.Value; }
        // Besides storing the owner, the setter makes the new owner point back to this card
        // through ParentCard; a null owner is stored without touching any player.
        set 
        { 
            _playerOwnerProperty.Value = value;
            if (value != null)
            {
				value.ParentCard = this;
            }
        }
    }
    public virtual int family
    { 
        get { return _familyProperty.Value; }
        set { _familyProperty.Value = value; }
    }
    public virtual int value
    { 
        get { return _valueProperty.Value; }
        set { _valueProperty.Value = value; }
    }
    public virtual bool isActive
    { 
        get { return _isActiveProperty.Value; }
        set { _isActiveProperty.Value = value; }
    }
    #endregion
    #region Relations
    #endregion
    #region Commands
	/// <summary>
	/// Null until WireCommands runs, so Play and FillCommands hand out null before then.
	/// </summary>
	ICommand _Play;
    #endregion
    #region Backing Fields
    
    /// <summary>
    /// Plain fields, not observable wrappers, so changing them raises nothing; ParentBoard is
    /// maintained by BoardViewModel.cardsCollectionChanged.
    /// </summary>
    private PlayerViewModel _ParentPlayer;

    private BoardViewModel _ParentBoard;
    #endregion
    #region Relational Properties
    public virtual PlayerViewModel ParentPlayer
    { 
        get { return _ParentPlayer; }
        set { _ParentPlayer = value;}
    }
    public virtual BoardViewModel ParentBoard
    { 
        get { return _ParentBoard; }
        set { _ParentBoard = value;}
    }
    #endregion
    #region Collections

    #endregion
    /// <summary>
    /// Each wrapper receives the same name string that Write and Read use as its serialization key,
    /// e.g. "family".
    /// </summary>
    public CardViewModel()
    {
        _playerOwnerProperty = new P<PlayerViewModel>(this,  "playerOwner");
        _familyProperty = new P<int>(this,  "family");
        _valueProperty = new P<int>(this,  "value");
        _isActiveProperty = new P<bool>(this,  "isActive");
    }
    /// <summary>
    /// Chaining to the parameterless constructor creates all wrappers before Controller is
    /// assigned.
    /// </summary>
    public CardViewModel(CardControllerBase controller) : this()
    {
		Controller = controller;
    }
	#region Commands
    public virtual ICommand Play
    { 
        get 
        { 
            return _Play;
        }
        set { _Play = value; }
    }
    #endregion

    /// <summary>
    /// Wires the Commands up to the controller methods
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
        // The 'as' cast gives null for any controller that is not a CardControllerBase, and
        // reading concreteController.Play on null then throws NullReferenceException.
        var concreteController = controller as CardControllerBase;
        // The sender-aware command passes this card to the controller's Play, so one controller
        // method can serve every card.
        Play = new CommandWithSender<CardViewModel>(this, new System.Action<CardViewModel>( concreteController.Play), null); 
    }
	#region Database IO
    /// <summary>
    /// Removes all events from any commands or properties
    /// </summary>
    public override void Unbind()
    {
        base.Unbind();
    }
    #endregion

    /// <summary>
    /// Base entries are added first, then one entry per wrapper; the first flag is true only for
    /// the view-model-valued owner, and the primitives pass false for all three.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._playerOwnerProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(this._familyProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._valueProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._isActiveProperty, false, false, false));
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo( "Play", Play));
    }
    /// <summary>
    /// The base state is written first, then the four fields in a fixed order that Read repeats.
    /// </summary>
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeObject("playerOwner", playerOwner);
        stream.SerializeInt("family", family);
        stream.SerializeInt("value", value);
        stream.SerializeBool("isActive", isActive);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // Assigning through the property setter, not the wrapper, means a deserialized owner also
        // gets its ParentCard set to this card.
        playerOwner = stream.DeserializeObject<PlayerViewModel>("playerOwner");
        family = stream.DeserializeInt("family");
        value = stream.DeserializeInt("value");
        isActive = stream.DeserializeBool("isActive");
    }
}

/// <summary>
/// Holds the cards on the table in an observable collection and keeps each card's ParentBoard in
/// step with membership.
/// </summary>
[DiagramInfo("Ronda")]
public class BoardViewModel : ViewModel
{ 
    #region Properties
    public readonly ModelCollection<CardViewModel> _cardsProperty;
    #endregion
    #region Relations
    #endregion
    #region Commands
    #endregion
    #region Backing Fields
    
    /// <summary>
    /// Back-references set by whichever game manager view model owns this board through its board
    /// setter.
    /// </summary>
    private RondaGameManagerViewModel _ParentRondaGameManager;

    private Ronda4PGameManagerViewModel _ParentRonda4PGameManager;
    #endregion
    #region Relational Properties
    public virtual RondaGameManagerViewModel ParentRondaGameManager
    { 
        get { return _ParentRondaGameManager; }
        set { _ParentRondaGameManager = value;}
    }
    public virtual Ronda4PGameManagerViewModel ParentRonda4PGameManager
    { 
        get { return _ParentRonda4PGameManager; }
        set { _ParentRonda4PGameManager = value;}
    }
    #endregion
    #region Collections
    /// <summary>
    /// The setter keeps the same collection instance and only replaces its contents, so the
    /// cardsCollectionChanged subscription survives and removed and added cards are relinked by the
    /// handler.
    /// </summary>
    public virtual ICollection<CardViewModel> cards
    { 
        get { return _cardsProperty; }
        set 
        { 
            // Clear runs before AddRange; reversing them would empty the collection right after
            // filling it.
            _cardsProperty.Clear();
            _cardsProperty.AddRange(value);
        }
    }
    #endregion
    public BoardViewModel()
    {
        _cardsProperty = new ModelCollection<CardViewModel>(this,  "cards");
        // Subscribed once per instance; Unbind removes the same handler.
        _cardsProperty.CollectionChangedWith += cardsCollectionChanged;
    }
    public BoardViewModel(BoardControllerBase controller) : this()
    {
		Controller = controller;
    }
	#region Commands
    #endregion

    /// <summary>
    /// Wires the Commands up to the controller methods
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
    }
	#region Database IO
    /// <summary>
    /// Removes all events from any commands or properties
    /// </summary>
    public override void Unbind()
    {
        base.Unbind();
        // Without removing the handler, later collection changes would still rewrite ParentBoard
        // on cards after this board is unbound.
        _cardsProperty.CollectionChangedWith -= cardsCollectionChanged;
    }
    #endregion

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._cardsProperty, true, true, false));
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
    }
    /// <summary>
    /// Removed cards are handled before added ones, so a card that appears in both lists of one
    /// event ends up linked to this board, not null.
    /// </summary>
    private void cardsCollectionChanged(ModelCollectionChangeEventWith<CardViewModel> args)
    {
        foreach(var i in args.OldItemsOfT)
        {
			i.ParentBoard = null;
        }
        foreach(var i in args.NewItemsOfT)
        {
			i.ParentBoard = this;
        }
    }
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        // The collection is written as an array under the key "cards".
        stream.SerializeArray("cards",cards);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // The deserialized array becomes a list and goes through the cards setter, so each loaded
        // card gets its ParentBoard set.
        cards = stream.DeserializeObjectArray<CardViewModel>("cards").ToList();
    }
}

/// <summary>
/// Chat panel state: the accumulated text, three visibility flags and five commands routed to the
/// chat controller.
/// </summary>
[DiagramInfo("Ronda")]
public class TchatViewModel : ViewModel
{ 
    #region Properties
    public readonly P<string> _textProperty;
    public readonly P<bool> _showInfoProperty;
    public readonly P<bool> _showGameProperty;
    public readonly P<bool> _showTchatProperty;
    public virtual string text
    { 
        get { return _textProperty.Value; }
        set { _textProperty.Value = value; }
    }
    public virtual bool showInfo
    { 
        get { return _showInfoProperty.Value; }
        set { _showInfoProperty.Value = value; }
    }
    public virtual bool showGame
    { 
        get { return _showGameProperty.Value; }
        set { _showGameProperty.Value = value; }
    }
    public virtual bool showTchat
    { 
        get { return _showTchatProperty.Value; }
        set { _showTchatProperty.Value = value; }
    }
    #endregion
    #region Relations
    #endregion
    #region Commands
	/// <summary>
	/// All five command fields stay null until WireCommands assigns them.
	/// </summary>
	ICommand _submitMessage;
	ICommand _addInfoMessage;
	ICommand _addGameMessage;
	ICommand _addHumanMessage;
	ICommand _rebuildText;
    #endregion
    #region Backing Fields
    
    private RondaGameManagerViewModel _ParentRondaGameManager;

    private Ronda4PGameManagerViewModel _ParentRonda4PGameManager;
    #endregion
    #region Relational Properties
    public virtual RondaGameManagerViewModel ParentRondaGameManager
    { 
        get { return _ParentRondaGameManager; }
        set { _ParentRondaGameManager = value;}
    }
    public virtual Ronda4PGameManagerViewModel ParentRonda4PGameManager
    { 
        get { return _ParentRonda4PGameManager; }
        set { _ParentRonda4PGameManager = value;}
    }
    #endregion
    #region Collections

    #endregion
    /// <summary>
    /// Wrapper names match the keys used in Write and Read.
    /// </summary>
    public TchatViewModel()
    {
        _textProperty = new P<string>(this,  "text");
        _showInfoProperty = new P<bool>(this,  "showInfo");
        _showGameProperty = new P<bool>(this,  "showGame");
        _showTchatProperty = new P<bool>(this,  "showTchat");
    }
    public TchatViewModel(TchatControllerBase controller) : this()
    {
		Controller = controller;
    }
	#region Commands
    public virtual ICommand submitMessage
    { 
        get 
        { 
            return _submitMessage;
        }
        set { _submitMessage = value; }
    }
    public virtual ICommand addInfoMessage
    { 
        get 
        { 
            return _addInfoMessage;
        }
        set { _addInfoMessage = value; }
    }
    public virtual ICommand addGameMessage
    { 
        get 
        { 
            return _addGameMessage;
        }
        set { _addGameMessage = value; }
    }
    public virtual ICommand addHumanMessage
    { 
        get 
        { 
            return _addHumanMessage;
        }
        set { _addHumanMessage = value; }
    }
    public virtual ICommand rebuildText
    { 
        get 
        { 
            return _rebuildText;
        }
        set { _rebuildText = value; }
    }
    #endregion

    /// <summary>
    /// Wires the Commands up to the controller methods
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
        // As in the card view model, a controller that is not a TchatControllerBase makes the next
        // line throw NullReferenceException.
        var concreteController = controller as TchatControllerBase;
        // The four message commands take a string argument that is forwarded to the controller
        // method of the same name.
        submitMessage = new CommandWith<string>(concreteController.submitMessage); 
        addInfoMessage = new CommandWith<string>(concreteController.addInfoMessage); 
        addGameMessage = new CommandWith<string>(concreteController.addGameMessage); 
        addHumanMessage = new CommandWith<string>(concreteController.addHumanMessage); 
        // rebuildText takes no argument, so it uses the plain Command type.
        rebuildText = new Command(concreteController.rebuildText); 
    }
	#region Database IO
    /// <summary>
    /// Removes all events from any commands or properties
    /// </summary>
    public override void Unbind()
    {
        base.Unbind();
    }
    #endregion

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._textProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._showInfoProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._showGameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._showTchatProperty, false, false, false));
    }
    /// <summary>
    /// Commands are listed in the same order WireCommands creates them; the list holds whatever the
    /// properties hold at call time, including null.
    /// </summary>
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo( "submitMessage", submitMessage));
        list.Add(new ViewModelCommandInfo( "addInfoMessage", addInfoMessage));
        list.Add(new ViewModelCommandInfo( "addGameMessage", addGameMessage));
        list.Add(new ViewModelCommandInfo( "addHumanMessage", addHumanMessage));
        list.Add(new ViewModelCommandInfo( "rebuildText", rebuildText));
    }
    /// <summary>
    /// Text is written first, then the three flags; Read takes them back in the same order.
    /// </summary>
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeString("text", text);
        stream.SerializeBool("showInfo", showInfo);
        stream.SerializeBool("showGame", showGame);
        stream.SerializeBool("showTchat", showTchat);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        text = stream.DeserializeString("text");
        showInfo = stream.DeserializeBool("showInfo");
        showGame = stream.DeserializeBool("showGame");
        showTchat = stream.DeserializeBool("showTchat");
    }
}

/// <summary>
/// Form state for creating a game: name, player count, rule and privacy flags, target score and
/// password, with no commands.
/// </summary>
[DiagramInfo("Ronda")]
public class WindowCreateViewModel : ViewModel
{ 
    #region Properties
    public readonly P<string> _gameNameProperty;
    public readonly P<int> _nbPlayersProperty;
    public readonly P<bool> _isComplexProperty;
    public readonly P<bool> _isPrivateProperty;
    public readonly P<int> _pointsToWinProperty;
    public readonly P<string> _passwordProperty;
    public virtual string gameName
    { 
        get { return _gameNameProperty.Value; }
        set { _gameNameProperty.Value = value; }
    }
    public virtual int nbPlayers
    { 
        get { return _nbPlayersProperty.Value; }
        set { _nbPlayersProperty.Value = value; }
    }
    public virtual bool isComplex
    { 
        get { return _isComplexProperty.Value; }
        set { _isComplexProperty.Value = value; }
    }
    public virtual bool isPrivate
    { 
        get { return _isPrivateProperty.Value; }
        set { _isPrivateProperty.Value = value; }
    }
    public virtual int pointsToWin
    { 
        get { return _pointsToWinProperty.Value; }
        set { _pointsToWinProperty.Value = value; }
    }
    public virtual string password
    { 
        get { return _passwordProperty.Value; }
        set { _passwordProperty.Value = value; }
    }
    #endregion
    #region Relations
    #endregion
    #region Commands
    #endregion
    #region Backing Fields
    
    /// <summary>
    /// Back-references to the scene or lobby that contains this form, set by code outside this
    /// class.
    /// </summary>
    private LoginSceneViewModel _ParentLoginScene;

    private LobbyManagerViewModel _ParentLobbyManager;
    #endregion
    #region Relational Properties
    public virtual LoginSceneViewModel ParentLoginScene
    { 
        get { return _ParentLoginScene; }
        set { _ParentLoginScene = value;}
    }
    public virtual LobbyManagerViewModel ParentLobbyManager
    { 
        get { return _ParentLobbyManager; }
        set { _ParentLobbyManager = value;}
    }
    #endregion
    #region Collections

    #endregion
    /// <summary>
    /// Wrapper names double as the serialization keys in Write and Read.
    /// </summary>
    public WindowCreateViewModel()
    {
        _gameNameProperty = new P<string>(this,  "gameName");
        _nbPlayersProperty = new P<int>(this,  "nbPlayers");
        _isComplexProperty = new P<bool>(this,  "isComplex");
        _isPrivateProperty = new P<bool>(this,  "isPrivate");
        _pointsToWinProperty = new P<int>(this,  "pointsToWin");
        _passwordProperty = new P<string>(this,  "password");
    }
    public WindowCreateViewModel(WindowCreateControllerBase controller) : this()
    {
		Controller = controller;
    }
	#region Commands
    #endregion

    /// <summary>
    /// Wires the Commands up to the controller methods
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
    }
	#region Database IO
    /// <summary>
    /// Removes all events from any commands or properties
    /// </summary>
    public override void Unbind()
    {
        base.Unbind();
    }
    #endregion

    /// <summary>
    /// Every field here is a primitive or string, so all three flags are false for each entry.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._gameNameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._nbPlayersProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._isComplexProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._isPrivateProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._pointsToWinProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._passwordProperty, false, false, false));
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
    }
    /// <summary>
    /// All six fields are written in declaration order after the base state, and Read restores them
    /// in that order.
    /// </summary>
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeString("gameName", gameName);
        stream.SerializeInt("nbPlayers", nbPlayers);
        stream.SerializeBool("isComplex", isComplex);
        stream.SerializeBool("isPrivate", isPrivate);
        stream.SerializeInt("pointsToWin", pointsToWin);
        stream.SerializeString("password", password);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        gameName = stream.DeserializeString("gameName");
        nbPlayers = stream.DeserializeInt("nbPlayers");
        isComplex = stream.DeserializeBool("isComplex");
        isPrivate = stream.DeserializeBool("isPrivate");
        pointsToWin = stream.DeserializeInt("pointsToWin");
        password = stream.DeserializeString("password");
    }
}

/// <summary>
/// Four-player game manager that extends RondaManagerViewModel with a server manager, board, chat,
/// turn and score counters and a player collection.
/// </summary>
[DiagramInfo("Ronda")]
public class Ronda4PGameManagerViewModel : RondaManagerViewModel
{ 
    #region Properties
    /// <summary>
    /// The first three wrappers hold child view models whose setters link them back to this
    /// manager; the counters are plain ints.
    /// </summary>
    public readonly P<SFSManagerViewModel> _sfsManagerProperty;
    public readonly P<BoardViewModel> _boardProperty;
    public readonly P<TchatViewModel> _tchatProperty;
    public readonly P<int> _turnsLeftProperty;
    public readonly P<int> _PointsToWinProperty;
    public readonly ModelCollection<PlayerViewModel> _playersProperty;
    public virtual SFSManagerViewModel sfsManager
    { 
        get { return _sfsManagerProperty.Value; }
        // Storing the manager also sets its ParentRonda4PGameManager to this, so the child can
        // reach the game; null is stored without linking.
        set 
        { 
            _sfsManagerProperty.Value = value;
            if (value != null)
            {
				value.ParentRonda4PGameManager = this;
            }
        }
    }
    public virtual BoardViewModel board
    { 
        get { return _boardProperty.Value; }
        // Setting the board links it back to this manager, which the board exposes as
        // ParentRonda4PGameManager.
        set 
        { 
            _boardProperty.Value = value;
            if (value != null)
            {
				value.ParentRonda4PGameManager = this;
            }
        }
    }
    public virtual TchatViewModel tchat
    { 
        get { return _tchatProperty.Value; }
        // The chat panel is linked back in the same way as the board.
        set 
        { 
            _tchatProperty.Value = value;
            if (value != null)
            {
				value.ParentRonda4PGameManager = this;
            }
        }
    }
    public virtual int turnsLeft
    { 
        get { return _turnsLeftProperty.Value; }
        set { _turnsLeftProperty.Value = value; }
    }
    public virtual int PointsToWin
    { 
        get { return _PointsToWinProperty.Value; }
        set { _PointsToWinProperty.Value = value; }
    }
    #endregion
    #region Relations
    #endregion
    #region Commands
    #endregion
    #region Backing Fields

    #endregion
    #region Relational Properties

    #endregion
    #region Collections
    /// <summary>
    /// Replaces the players' contents in place, Clear then AddRange, so the subscription made in
    /// the constructor keeps working and each player is relinked.
    /// </summary>
    public virtual ICollection<PlayerViewModel> players
    { 
        get { return _playersProperty; }
        set 
        { 
            _playersProperty.Clear();
            _playersProperty.AddRange(value);
        }
    }
    #endregion
    /// <summary>
    /// Wrappers are created before the handler is attached, so _playersProperty exists when it is
    /// subscribed.
    /// </summary>
    public Ronda4PGameManagerViewModel()
    {
        _sfsManagerProperty = new P<SFSManagerViewModel>(this,  "sfsManager");
        _boardProperty = new P<BoardViewModel>(this,  "board");
        _tchatProperty = new P<TchatViewModel>(this,  "tchat");
        _turnsLeftProperty = new P<int>(this,  "turnsLeft");
        _PointsToWinProperty = new P<int>(this,  "PointsToWin");
        _playersProperty = new ModelCollection<PlayerViewModel>(this,  "players");
        // Unbind detaches this handler.
        _playersProperty.CollectionChangedWith += playersCollectionChanged;
    }
    public Ronda4PGameManagerViewModel(Ronda4PGameManagerControllerBase controller) : this()
    {
		Controller = controller;
    }
	#region Commands
    #endregion

    /// <summary>
    /// Wires the Commands up to the controller methods
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
        // Calls the base class so commands declared by RondaManagerViewModel are still wired; this
        // class adds none of its own.
        base.WireCommands(controller);
    }
	#region Database IO
    /// <summary>
    /// Removes all events from any commands or properties
    /// </summary>
    public override void Unbind()
    {
        // The base unbinds first; then the players handler is removed so unbound managers stop
        // rewriting player back-references.
        base.Unbind();
        _playersProperty.CollectionChangedWith -= playersCollectionChanged;
    }
    #endregion

    /// <summary>
    /// The three child view models and the players collection pass true for the first flag; the
    /// collection alone also passes true for the second.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._sfsManagerProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(this._boardProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(this._tchatProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(this._turnsLeftProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._PointsToWinProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(this._playersProperty, true, true, false));
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
    }
    /// <summary>
    /// Departing players lose their manager link before arriving ones gain it; a player in both
    /// lists of one event stays linked.
    /// </summary>
    private void playersCollectionChanged(ModelCollectionChangeEventWith<PlayerViewModel> args)
    {
        foreach(var i in args.OldItemsOfT)
        {
			i.ParentRonda4PGameManager = null;
        }
        foreach(var i in args.NewItemsOfT)
        {
			i.ParentRonda4PGameManager = this;
        }
    }
    /// <summary>
    /// Base state comes first; the order of the six keys here must match the assignments in Read.
    /// </summary>
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeObject("sfsManager", sfsManager);
        stream.SerializeObject("board", board);
        stream.SerializeObject("tchat", tchat);
        stream.SerializeInt("turnsLeft", turnsLeft);
        stream.SerializeInt("PointsToWin", PointsToWin);
        stream.SerializeArray("players",players);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // Each child is assigned through its setter, so non-null loaded objects are linked back to
        // this manager.
        sfsManager = stream.DeserializeObject<SFSManagerViewModel>("sfsManager");
        board = stream.DeserializeObject<BoardViewModel>("board");
        tchat = stream.DeserializeObject<TchatViewModel>("tchat");
        turnsLeft = stream.DeserializeInt("turnsLeft");
        PointsToWin = stream.DeserializeInt("PointsToWin");
        // Loaded players pass through the players setter, so the collection handler sets their
        // ParentRonda4PGameManager.
        players = stream.DeserializeObjectArray<PlayerViewModel>("players").ToList();
    }
}
