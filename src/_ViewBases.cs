/*
 * Defines abstract view base classes for the Ronda card game, one for each view model type, and
 * each ties a view to that model. Each class holds hidden inspector fields that mirror view model
 * properties, and InitializeViewModel copies them into a new model. Fields that reference another
 * view are swapped for that view's model. CreateModel resolves the matching controller from
 * GameManager.Container and passes it to RequestViewModel. A typed property casts ViewModelObject
 * to the concrete type, and the Execute methods send one of that model's commands, with an
 * optional argument, through ExecuteCommand.
 */
using System;
using UnityEngine;

/// <summary>
/// Base for a view bound to PlayerViewModel: it keeps the player's inspector defaults, builds its
/// model through PlayerController and exposes the PlayCard and UpdateRank commands.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class PlayerViewBase : ViewBase
{
    /// <summary>
    /// Each field below is hidden from Unity's default inspector and mirrors the PlayerViewModel
    /// property with the same name minus the leading underscore; InitializeViewModel copies them in
    /// declaration order.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _playerName;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _playerID;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _points;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _totalCards;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _cardsWin;
    /// <summary>
    /// Holds another view rather than a model; InitializeViewModel reads that view's
    /// ViewModelObject and keeps it only if it is a ProfileViewModel.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _Profile;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isConnected;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _hasRonda;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _hasTringa;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _avatarIndex;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _mail;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _rank;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _firstname;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _lastname;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _birthdate;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _civ;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _facebookaccount;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isPlaying;

    /// <summary>
    /// Constant identifier given to the base class; every view type in this file returns its own
    /// distinct string.
    /// </summary>
    public override string DefaultIdentifier
    {
        get { return "Player"; }
    }

    /// <summary>
    /// Tells the base class which model type this view expects; it has to agree with the casts in
    /// Player and InitializeViewModel, which throw InvalidCastException for any other type.
    /// </summary>
    public override Type ViewModelType
    {
        get { return typeof(PlayerViewModel); }
    }

    /// <summary>
    /// True here, as for Card, Avatar, AvatarsList, ActivationScreen and the offline player, board,
    /// deck and card views; every other view in this file returns false.
    /// </summary>
    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    /// <summary>
    /// Typed access to ViewModelObject: the getter is a direct cast, so it yields null when no
    /// model is set and throws if a model of another type is set, and the setter writes straight
    /// through.
    /// </summary>
    public PlayerViewModel Player
    {
        get
        {
            return (PlayerViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }

    /// <summary>
    /// Resolves PlayerController from the shared GameManager.Container, passes it to
    /// RequestViewModel and returns whatever model that call produces.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<PlayerController>());
    }

    /// <summary>
    /// Seeds a new PlayerViewModel from the inspector fields; the cast throws if the base passes in
    /// a model of another type.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (PlayerViewModel)viewModel;
        _viewModel.playerName = _playerName;
        _viewModel.playerID = _playerID;
        _viewModel.points = _points;
        _viewModel.totalCards = _totalCards;
        _viewModel.cardsWin = _cardsWin;
        // A null view gives a null Profile, and a view whose model is not a ProfileViewModel also
        // gives null through the as cast instead of throwing.
        _viewModel.Profile = (_Profile == null ? null : _Profile.ViewModelObject as ProfileViewModel);
        _viewModel.isConnected = _isConnected;
        _viewModel.hasRonda = _hasRonda;
        _viewModel.hasTringa = _hasTringa;
        _viewModel.avatarIndex = _avatarIndex;
        _viewModel.mail = _mail;
        _viewModel.rank = _rank;
        _viewModel.firstname = _firstname;
        _viewModel.lastname = _lastname;
        _viewModel.birthdate = _birthdate;
        _viewModel.civ = _civ;
        _viewModel.facebookaccount = _facebookaccount;
        _viewModel.isPlaying = _isPlaying;
    }
    /// <summary>
    /// Sends the model's PlayCard command with the given card as its argument; virtual so a
    /// concrete view can wrap the call with its own behavior.
    /// </summary>
    public virtual void ExecutePlayCard(CardViewModel card)
    {
        this.ExecuteCommand(Player.PlayCard, card);
    }
    /// <summary>
    /// Sends UpdateRank with no argument; a model has to be set first, because the command is read
    /// from Player and a null Player throws here.
    /// </summary>
    public virtual void ExecuteUpdateRank()
    {
        this.ExecuteCommand(Player.UpdateRank);
    }
}
/// <summary>
/// Base for a card view whose owner is given as another view; that view's PlayerViewModel becomes
/// the card's playerOwner.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class CardViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _playerOwner;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _family;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _value;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isActive;

    public override string DefaultIdentifier
    {
        get { return "Card"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(CardViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public CardViewModel Card
    {
        get
        {
            return (CardViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    /// <summary>
    /// Same creation pattern as every view here, using CardController.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<CardController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (CardViewModel)viewModel;
        // Works like the profile lookup in PlayerViewBase: if the view is missing, or its model is
        // not a player model, playerOwner stays null.
        _viewModel.playerOwner = (_playerOwner == null ? null : _playerOwner.ViewModelObject as PlayerViewModel);
        _viewModel.family = _family;
        _viewModel.value = _value;
        _viewModel.isActive = _isActive;
    }
    /// <summary>
    /// Sends the card's own Play command with no argument, whereas PlayerViewBase.ExecutePlayCard
    /// passes the card to the player's command.
    /// </summary>
    public virtual void ExecutePlay()
    {
        this.ExecuteCommand(Card.Play);
    }
}
/// <summary>
/// View for BoardViewModel with no inspector fields, so InitializeViewModel has nothing to copy and
/// leaves the new model as created.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class BoardViewBase : ViewBase
{
    public override string DefaultIdentifier
    {
        get { return "Board"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(BoardViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public BoardViewModel Board
    {
        get
        {
            return (BoardViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<BoardController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
    }
}
/// <summary>
/// Base for the chat view: four inspector fields seed the text and the three show flags, and five
/// Execute methods send chat commands.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class TchatViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _text;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _showInfo;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _showGame;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _showTchat;

    public override string DefaultIdentifier
    {
        get { return "Tchat"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(TchatViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public TchatViewModel Tchat
    {
        get
        {
            return (TchatViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<TchatController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (TchatViewModel)viewModel;
        _viewModel.text = _text;
        _viewModel.showInfo = _showInfo;
        _viewModel.showGame = _showGame;
        _viewModel.showTchat = _showTchat;
    }
    /// <summary>
    /// Sends submitMessage with the raw string; the three add message methods below follow the same
    /// pattern with their own commands.
    /// </summary>
    public virtual void ExecutesubmitMessage(string arg)
    {
        this.ExecuteCommand(Tchat.submitMessage, arg);
    }
    public virtual void ExecuteaddInfoMessage(string arg)
    {
        this.ExecuteCommand(Tchat.addInfoMessage, arg);
    }
    public virtual void ExecuteaddGameMessage(string arg)
    {
        this.ExecuteCommand(Tchat.addGameMessage, arg);
    }
    public virtual void ExecuteaddHumanMessage(string arg)
    {
        this.ExecuteCommand(Tchat.addHumanMessage, arg);
    }
    /// <summary>
    /// rebuildText is the only chat command here that takes no argument.
    /// </summary>
    public virtual void ExecuterebuildText()
    {
        this.ExecuteCommand(Tchat.rebuildText);
    }
}
/// <summary>
/// Base for the game creation window; its six fields seed the game settings, and it exposes no
/// commands.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class WindowCreateViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _gameName;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _nbPlayers;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isComplex;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isPrivate;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _pointsToWin;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _password;

    public override string DefaultIdentifier
    {
        get { return "WindowCreate"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(WindowCreateViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public WindowCreateViewModel WindowCreate
    {
        get
        {
            return (WindowCreateViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<WindowCreateController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (WindowCreateViewModel)viewModel;
        _viewModel.gameName = _gameName;
        _viewModel.nbPlayers = _nbPlayers;
        _viewModel.isComplex = _isComplex;
        _viewModel.isPrivate = _isPrivate;
        _viewModel.pointsToWin = _pointsToWin;
        _viewModel.password = _password;
    }
}
/// <summary>
/// Extends RondaManagerViewBase, so it inherits the state and turn fields and the round commands,
/// and it adds links to the SFS manager, board and chat views plus turn and score settings.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class Ronda4PGameManagerViewBase : RondaManagerViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _sfsManager;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _board;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _tchat;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _turnsLeft;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _PointsToWin;

    public override string DefaultIdentifier
    {
        get { return "Ronda4PGameManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(Ronda4PGameManagerViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public Ronda4PGameManagerViewModel Ronda4PGameManager
    {
        get
        {
            return (Ronda4PGameManagerViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    /// <summary>
    /// Overrides the inherited CreateModel to resolve Ronda4PGameManagerController instead of
    /// RondaManagerController.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<Ronda4PGameManagerController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The base call runs first and casts the same model to RondaManagerViewModel, so
        // Ronda4PGameManagerViewModel must be usable as one; state, whoseTurn and isFirstTurn are
        // copied before the fields below.
        base.InitializeViewModel(viewModel);
        var _viewModel = (Ronda4PGameManagerViewModel)viewModel;
        // Each linked view is unwrapped the same way: a null view, or a model of the wrong type,
        // leaves the property null.
        _viewModel.sfsManager = (_sfsManager == null ? null : _sfsManager.ViewModelObject as SFSManagerViewModel);
        _viewModel.board = (_board == null ? null : _board.ViewModelObject as BoardViewModel);
        _viewModel.tchat = (_tchat == null ? null : _tchat.ViewModelObject as TchatViewModel);
        _viewModel.turnsLeft = _turnsLeft;
        _viewModel.PointsToWin = _PointsToWin;
    }
}
/// <summary>
/// Base for a profile view whose Email and Country fields seed the model; PlayerViewBase links to a
/// view like this through _Profile.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class ProfileViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _Email;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _Country;

    public override string DefaultIdentifier
    {
        get { return "Profile"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(ProfileViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public ProfileViewModel Profile
    {
        get
        {
            return (ProfileViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<ProfileController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (ProfileViewModel)viewModel;
        _viewModel.Email = _Email;
        _viewModel.Country = _Country;
    }
}
/// <summary>
/// Base for one avatar entry, seeded with its index and selection flag and able to send OnClick.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class AvatarViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _index;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isSelected;

    public override string DefaultIdentifier
    {
        get { return "Avatar"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(AvatarViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public AvatarViewModel Avatar
    {
        get
        {
            return (AvatarViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<AvatarController>());
    }

    /// <summary>
    /// Copies index and isSelected as plain values; there are no view links to resolve.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (AvatarViewModel)viewModel;
        _viewModel.index = _index;
        _viewModel.isSelected = _isSelected;
    }
    public virtual void ExecuteOnClick()
    {
        this.ExecuteCommand(Avatar.OnClick);
    }
}
/// <summary>
/// Base for the avatar list; it is multi-instance like Avatar.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class AvatarsListViewBase : ViewBase
{
    /// <summary>
    /// Unlike the other links in this file, this field holds an AvatarViewModel directly, so
    /// InitializeViewModel assigns it as is, with no view lookup or type check.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public AvatarViewModel _selection;

    public override string DefaultIdentifier
    {
        get { return "AvatarsList"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(AvatarsListViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public AvatarsListViewModel AvatarsList
    {
        get
        {
            return (AvatarsListViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<AvatarsListController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (AvatarsListViewModel)viewModel;
        _viewModel.selection = _selection;
    }
}
/// <summary>
/// Base for the user account view; its fields from _avatarIndex to _facebookaccount match those in
/// PlayerViewBase, with _username taking the place of the player fields.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class UserViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _username;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _avatarIndex;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _mail;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _rank;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _firstname;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _lastname;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _birthdate;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _civ;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _facebookaccount;

    public override string DefaultIdentifier
    {
        get { return "User"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(UserViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public UserViewModel User
    {
        get
        {
            return (UserViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<UserController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (UserViewModel)viewModel;
        _viewModel.username = _username;
        _viewModel.avatarIndex = _avatarIndex;
        _viewModel.mail = _mail;
        _viewModel.rank = _rank;
        _viewModel.firstname = _firstname;
        _viewModel.lastname = _lastname;
        _viewModel.birthdate = _birthdate;
        _viewModel.civ = _civ;
        _viewModel.facebookaccount = _facebookaccount;
    }
    /// <summary>
    /// Same UpdateRank forwarding as PlayerViewBase, but the command is read from the
    /// UserViewModel.
    /// </summary>
    public virtual void ExecuteUpdateRank()
    {
        this.ExecuteCommand(User.UpdateRank);
    }
}
/// <summary>
/// Derives from MenuScreenViewBase and adds no fields; it only changes the identifier, the model
/// type and the controller that is resolved.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class ActivationScreenViewBase : MenuScreenViewBase
{
    public override string DefaultIdentifier
    {
        get { return "ActivationScreen"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(ActivationScreenViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public ActivationScreenViewModel ActivationScreen
    {
        get
        {
            return (ActivationScreenViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<ActivationScreenController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // Leaves all copying to the base initializer, which receives this view's model unchanged.
        base.InitializeViewModel(viewModel);
    }
}
/// <summary>
/// Base for the online round manager: it seeds the game state, whose turn it is and the first-turn
/// flag, and sends round, room and session commands.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class RondaManagerViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public GameState _state;
    /// <summary>
    /// Stored as a number here, whereas the offline manager links whoseTurn to a player view.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _whoseTurn;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isFirstTurn;

    public override string DefaultIdentifier
    {
        get { return "RondaManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(RondaManagerViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public RondaManagerViewModel RondaManager
    {
        get
        {
            return (RondaManagerViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RondaManagerController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (RondaManagerViewModel)viewModel;
        _viewModel.state = _state;
        _viewModel.whoseTurn = _whoseTurn;
        _viewModel.isFirstTurn = _isFirstTurn;
    }
    /// <summary>
    /// Each Execute method below sends one RondaManagerViewModel command with no argument;
    /// Ronda4PGameManagerViewBase inherits all of them.
    /// </summary>
    public virtual void ExecuteQuitRoom()
    {
        this.ExecuteCommand(RondaManager.QuitRoom);
    }
    public virtual void ExecuteDistribute()
    {
        this.ExecuteCommand(RondaManager.Distribute);
    }
    public virtual void ExecuteRoomQuited()
    {
        this.ExecuteCommand(RondaManager.RoomQuited);
    }
    public virtual void ExecuteEndRound()
    {
        this.ExecuteCommand(RondaManager.EndRound);
    }
    public virtual void ExecuteStartRound()
    {
        this.ExecuteCommand(RondaManager.StartRound);
    }
    public virtual void ExecuteRestart()
    {
        this.ExecuteCommand(RondaManager.Restart);
    }
    public virtual void ExecutePlayAgainstAI()
    {
        this.ExecuteCommand(RondaManager.PlayAgainstAI);
    }
    public virtual void ExecuteLogout()
    {
        this.ExecuteCommand(RondaManager.Logout);
    }
}
/// <summary>
/// Base for the offline game manager, which links the offline board, deck, chat and player views
/// and holds the rule settings and progress flags of a local game.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class RondaOfflineGameManagerViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _board;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _deck;
    /// <summary>
    /// _whoseTurn, _whoDistributeRound and _winner all expect a view whose model is an
    /// OfflinePlayerViewModel, and any of them may point at the same view.
    /// </summary>
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _whoseTurn;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public GameState _state;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _turnsLeft;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _pointsToWin;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isComplex;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _firstTurn;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _maxPlayers;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _cardLimit;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _whoDistributeRound;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _gameStarted;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _Tchat;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public ViewBase _winner;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _announce;

    public override string DefaultIdentifier
    {
        get { return "RondaOfflineGameManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(RondaOfflineGameManagerViewModel); }
    }

    public override bool IsMultiInstance { get { return false; } }
#pragma warning disable
    public RondaOfflineGameManagerViewModel RondaOfflineGameManager
    {
        get
        {
            return (RondaOfflineGameManagerViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RondaOfflineGameManagerController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (RondaOfflineGameManagerViewModel)viewModel;
        // Five view links are unwrapped here, and each becomes null if its view is unset or
        // carries another model type; for example, a board view bound to a BoardViewModel rather
        // than an OfflineBoardViewModel yields a null board.
        _viewModel.board = (_board == null ? null : _board.ViewModelObject as OfflineBoardViewModel);
        _viewModel.deck = (_deck == null ? null : _deck.ViewModelObject as OfflineDeckViewModel);
        _viewModel.whoseTurn = (_whoseTurn == null ? null : _whoseTurn.ViewModelObject as OfflinePlayerViewModel);
        // Plain values follow the links and are copied unchanged, including the GameState value
        // shared with the online manager.
        _viewModel.state = _state;
        _viewModel.turnsLeft = _turnsLeft;
        _viewModel.pointsToWin = _pointsToWin;
        _viewModel.isComplex = _isComplex;
        _viewModel.firstTurn = _firstTurn;
        _viewModel.maxPlayers = _maxPlayers;
        _viewModel.cardLimit = _cardLimit;
        _viewModel.whoDistributeRound = (_whoDistributeRound == null ? null : _whoDistributeRound.ViewModelObject as OfflinePlayerViewModel);
        _viewModel.gameStarted = _gameStarted;
        _viewModel.Tchat = (_Tchat == null ? null : _Tchat.ViewModelObject as OfflineTchatViewModel);
        _viewModel.winner = (_winner == null ? null : _winner.ViewModelObject as OfflinePlayerViewModel);
        _viewModel.announce = _announce;
    }
    /// <summary>
    /// Game flow commands, each sent with no argument through the same ExecuteCommand path.
    /// </summary>
    public virtual void ExecuteQuitGame()
    {
        this.ExecuteCommand(RondaOfflineGameManager.QuitGame);
    }
    public virtual void ExecuteDistribute()
    {
        this.ExecuteCommand(RondaOfflineGameManager.Distribute);
    }
    public virtual void ExecuteStartGame()
    {
        this.ExecuteCommand(RondaOfflineGameManager.StartGame);
    }
    public virtual void ExecuteResetGame()
    {
        this.ExecuteCommand(RondaOfflineGameManager.ResetGame);
    }
}
/// <summary>
/// Base for a local player with an _isAI flag, seeded with points and with the Ronda, second Ronda
/// and Tringa flags and values.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class OfflinePlayerViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isAI;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public string _playerName;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _points;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _pointsFromRondaTringa;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _hasRonda;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _hasRonda2;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _hasTringa;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _rondaValue;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _ronda2Value;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _tringaValue;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _avatarIndex;

    public override string DefaultIdentifier
    {
        get { return "OfflinePlayer"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(OfflinePlayerViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public OfflinePlayerViewModel OfflinePlayer
    {
        get
        {
            return (OfflinePlayerViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<OfflinePlayerController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (OfflinePlayerViewModel)viewModel;
        _viewModel.isAI = _isAI;
        _viewModel.playerName = _playerName;
        _viewModel.points = _points;
        _viewModel.pointsFromRondaTringa = _pointsFromRondaTringa;
        _viewModel.hasRonda = _hasRonda;
        _viewModel.hasRonda2 = _hasRonda2;
        _viewModel.hasTringa = _hasTringa;
        _viewModel.rondaValue = _rondaValue;
        _viewModel.ronda2Value = _ronda2Value;
        _viewModel.tringaValue = _tringaValue;
        _viewModel.avatarIndex = _avatarIndex;
    }
    /// <summary>
    /// Passes the chosen OfflineCardViewModel to PlayCard; UpdateCards below takes no argument.
    /// </summary>
    public virtual void ExecutePlayCard(OfflineCardViewModel offlineCard)
    {
        this.ExecuteCommand(OfflinePlayer.PlayCard, offlineCard);
    }
    public virtual void ExecuteUpdateCards()
    {
        this.ExecuteCommand(OfflinePlayer.UpdateCards);
    }
}
/// <summary>
/// Offline board view with no inspector fields; unlike BoardViewBase it is multi-instance and
/// exposes AddCard.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class OfflineBoardViewBase : ViewBase
{
    public override string DefaultIdentifier
    {
        get { return "OfflineBoard"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(OfflineBoardViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public OfflineBoardViewModel OfflineBoard
    {
        get
        {
            return (OfflineBoardViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<OfflineBoardController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
    }
    /// <summary>
    /// Sends AddCard with the given card model as its argument.
    /// </summary>
    public virtual void ExecuteAddCard(OfflineCardViewModel arg)
    {
        this.ExecuteCommand(OfflineBoard.AddCard, arg);
    }
}
/// <summary>
/// Offline deck view with no fields or commands; it only sets the identifier, the model type and
/// the controller.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class OfflineDeckViewBase : ViewBase
{

    public override string DefaultIdentifier
    {
        get { return "OfflineDeck"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(OfflineDeckViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public OfflineDeckViewModel OfflineDeck
    {
        get
        {
            return (OfflineDeckViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<OfflineDeckController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
    }
}
/// <summary>
/// Base for a local card; compared with CardViewBase it has no owner link and adds _isOnBoard.
/// </summary>
[DiagramInfo("Ronda")]
public abstract class OfflineCardViewBase : ViewBase
{
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _family;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public int _value;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isActive;
    [HideInInspector]
    [UFGroup("View Model Properties")]
    public bool _isOnBoard;

    public override string DefaultIdentifier
    {
        get { return "OfflineCard"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(OfflineCardViewModel); }
    }

    public override bool IsMultiInstance { get { return true; } }
#pragma warning disable
    public OfflineCardViewModel OfflineCard
    {
        get
        {
            return (OfflineCardViewModel)ViewModelObject;
        }
        set
        {
            ViewModelObject = value;
        }
    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<OfflineCardController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var _viewModel = (OfflineCardViewModel)viewModel;
        _viewModel.family = _family;
        _viewModel.value = _value;
        _viewModel.isActive = _isActive;
        _viewModel.isOnBoard = _isOnBoard;
    }
    /// <summary>
    /// Sends the card's Play command with no argument, as CardViewBase does.
    /// </summary>
    public virtual void ExecutePlay()
    {
        this.ExecuteCommand(OfflineCard.Play);
    }
}
