/*
 * Builds in code the game objects and component links that each scene would hold, so the tests can
 * drive the real views and scene managers without scene files. StartGame registers one builder per
 * scene name with EngineHost and loads Login. The scene managers' transitions carry those same
 * names, so moving between scenes runs the matching builder. Each builder stores what it made in
 * the Login, Lobby or Table field, replacing the previous one, and the tests read the objects from
 * there. LogIn needs the login scene built first, which EnterLobby ensures by calling StartGame.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneObjects;

/// <summary>The engine's part that the scene files would do: each scene's objects, as the tests act on them.</summary>
public abstract partial class GameTest
{
    /// <summary>A child object holding a component, as the scene files place widgets under their views.</summary>
    protected static T Add<T>(Component parent, string name) where T : Component
    {
        // Each call makes a new GameObject with the given name and adds exactly one component of
        // type T to it.
        var go = new GameObject(name);
        // A null parent leaves the object at the root; the builders use this for prefabs that are
        // registered as assets rather than placed under a view.
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>An NGUI input with its label.</summary>
    protected static UIInput Input(Component parent, string name)
    {
        var input = Add<UIInput>(parent, name);
        // The label sits on its own child object named Label under the input's object.
        input.label = Add<UILabel>(input, "Label");
        return input;
    }

    /// <summary>The objects of the login scene that the tests act on.</summary>
    protected class LoginScene
    {
        public LoginSceneView Main;
        public LoginScreenView Login;
        public SignUpScreenView SignUp;
        /// <summary>
        /// The sign-up inputs are kept here because the sign-up view itself is given only their
        /// labels.
        /// </summary>
        public UIInput SignUpName, SignUpEmail;
        public AvatarView[] Avatars;
    }

    /// <summary>
    /// Set by BuildLoginScene each time the login scene is built, so after a return to the login
    /// scene it points at the newest objects.
    /// </summary>
    protected LoginScene Login;

    /// <summary>The first scene: the GameManager starting with LoginSceneManager, and the scene's views.</summary>
    protected LoginScene BuildLoginScene()
    {
        var scene = new LoginScene();
        var manager = new GameObject("LoginSceneManager").AddComponent<LoginSceneManager>();
        // These scene names match the keys StartGame registers with EngineHost, which is how a
        // transition reaches the right builder.
        manager._EnterLobbyTransition._Scenes = new[] { "Lobby" };
        manager._PlayOffline2PTransition._Scenes = new[] { "Offline2P" };
        manager._PlayOffline3PTransition._Scenes = new[] { "Offline3P" };
        manager._PlayOffline4PTransition._Scenes = new[] { "Offline4P" };
        new GameObject("GameManager").AddComponent<GameManager>()._Start = manager;
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();
        scene.Main = new GameObject("Main").AddComponent<LoginSceneView>();
        scene.Main._sfsManager = sfsManager;
        scene.Main._screensSceneFirst = true;

        // In this method only the login screen gets _active set, as the screen shown first.
        scene.Login = Add<LoginScreenView>(scene.Main, "LoginScreen");
        scene.Login._active = true;
        // The login view holds whole inputs, which LogIn fills through their value.
        scene.Login.username = Input(scene.Login, "Username");
        scene.Login.password = Input(scene.Login, "Password");
        scene.Login.errorLabel = Add<UILabel>(scene.Login, "Error");

        scene.SignUp = Add<SignUpScreenView>(scene.Main, "SignUpScreen");
        scene.SignUpName = Input(scene.SignUp, "Username");
        // The sign-up view is linked to the label of each of these two inputs, while the two
        // password fields get the inputs themselves.
        scene.SignUp.username = scene.SignUpName.label;
        scene.SignUpEmail = Input(scene.SignUp, "Email");
        scene.SignUp.email = scene.SignUpEmail.label;
        scene.SignUp.pass = Input(scene.SignUp, "Password");
        scene.SignUp.pass2 = Input(scene.SignUp, "Password2");
        scene.SignUp.news = Add<UIToggle>(scene.SignUp, "News");
        scene.SignUp.rules = Add<UIToggle>(scene.SignUp, "Rules");
        scene.SignUp.errorLabel = Add<UILabel>(scene.SignUp, "Error");
        // The avatars list sits under the sign-up screen and holds four AvatarView children,
        // numbered 0 to 3 through _index.
        var avatars = Add<AvatarsListView>(scene.SignUp, "Avatars");
        scene.SignUp._avatarsList = avatars;
        scene.Avatars = new AvatarView[4];
        for (int i = 0; i < 4; i++)
        {
            scene.Avatars[i] = Add<AvatarView>(avatars, "Avatar" + i);
            scene.Avatars[i]._index = i;
            // Each avatar gets a child object named Selected, parented to it on the next line.
            scene.Avatars[i].selected = new GameObject("Selected");
            scene.Avatars[i].selected.transform.parent = scene.Avatars[i].transform;
        }
        // Assigning and returning in one expression keeps the field and the returned scene the
        // same object; when the builder runs from a scene load, only the field is seen.
        return Login = scene;
    }

    /// <summary>The objects of the lobby scene that the tests act on.</summary>
    protected class LobbyScene
    {
        public LobbyManagerView Main;
        public UserView User;
        public RoomListView Rooms;
        public WindowCreateView Create;
        public UIInput GameName, Password;
        /// <summary>
        /// The password popup is built at the root, outside Main.
        /// </summary>
        public PopUpPassword PopUp;
        public LeaderboardView Leaderboard;
        public LeaderboardPlayerView[] Top3;
    }

    /// <summary>
    /// Set by BuildLobbyScene; LogIn returns it once the lobby manager is active.
    /// </summary>
    protected LobbyScene Lobby;

    /// <summary>
    /// Makes one UILabel child per name and returns them in the order given, so callers bind them
    /// by position: Labels(row, "Name", "Points", "Rank") puts the username label at 0 and the rank
    /// label at 2.
    /// </summary>
    static UILabel[] Labels(Component parent, params string[] names)
    {
        var labels = new UILabel[names.Length];
        for (int i = 0; i < names.Length; i++) labels[i] = Add<UILabel>(parent, names[i]);
        return labels;
    }

    /// <summary>
    /// One leaderboard row with three labels and an avatar sprite, each a child of the row; it
    /// serves both as the registered row prefab and for the three top-3 rows.
    /// </summary>
    static LeaderboardPlayerView LeaderboardRow(Component parent, string name)
    {
        var row = Add<LeaderboardPlayerView>(parent, name);
        var l = Labels(row, "Name", "Points", "Rank");
        row.username = l[0]; row.points = l[1]; row.rank = l[2];
        row.avatar = Add<UI2DSprite>(row, "Avatar");
        return row;
    }

    /// <summary>The lobby: the scene manager, the lobby's views, the password popup and the row prefabs.</summary>
    protected LobbyScene BuildLobbyScene()
    {
        var scene = new LobbyScene();
        var manager = new GameObject("LobbySceneManager").AddComponent<LobbySceneManager>();
        // The chained assignment gives the logout and lost-connection transitions one shared array
        // naming Login.
        manager._LogoutTransition._Scenes = manager._LostConnectionTransition._Scenes = new[] { "Login" };
        manager._EnterRoomTransition._Scenes = new[] { "Game2P" };
        manager._EnterRoom3PTransition._Scenes = new[] { "Game3P" };
        manager._EnterRoom4PTransition._Scenes = new[] { "Game4P" };
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();

        // The room row prefab is built at the root with five labels bound in the order Name,
        // Creator, Players, Points, Type, then registered as the asset Room; the leaderboard row
        // prefab follows as LeaderboardPlayer.
        var room = new GameObject("Room").AddComponent<RoomView>();
        var l = Labels(room, "Name", "Creator", "Players", "Points", "Type");
        room.labelName = l[0]; room.labelPlayerName = l[1]; room.labelNbPlayers = l[2]; room.labelPoints = l[3]; room.labelType = l[4];
        EngineHost.RegisterAsset("Room", room.gameObject);
        EngineHost.RegisterAsset("LeaderboardPlayer", LeaderboardRow(null, "LeaderboardPlayer").gameObject);

        scene.Main = new GameObject("Main").AddComponent<LobbyManagerView>();
        scene.Main._sfsManager = sfsManager;
        scene.User = Add<UserView>(scene.Main, "User");
        scene.User.username = Add<UILabel>(scene.User, "Name");
        scene.User.rank = Add<UILabel>(scene.User, "Rank");
        scene.User.avatar = Add<UI2DSprite>(scene.User, "Avatar");
        scene.Main._user = scene.User;
        scene.Rooms = Add<RoomListView>(scene.Main, "Rooms");
        // The room list and the leaderboard each get their own UIGrid child.
        scene.Rooms.grid = Add<UIGrid>(scene.Rooms, "Grid");
        scene.Main._roomList = scene.Rooms;

        scene.Create = Add<WindowCreateView>(scene.Main, "CreateWindow");
        var c = scene.Create;
        // The create window reaches the lobby view directly through its manager field.
        c.manager = scene.Main;
        scene.GameName = Input(c, "GameName");
        c.gameName = scene.GameName.label;
        var t = new List<UIToggle>();
        // Toggles are made in this order and bound by index on the next line, so t[0] is the
        // toggle named 2 and t[5] the one named 21; changing the list means changing both lines.
        foreach (var name in new[] { "2", "3", "4", "Complex", "Private", "21", "41", "5" }) t.Add(Add<UIToggle>(c, name));
        c.check2 = t[0]; c.check3 = t[1]; c.check4 = t[2]; c.isComplex = t[3]; c.isPrivate = t[4]; c.check21 = t[5]; c.check41 = t[6]; c.check5 = t[7];
        // The password input sits under PasswordForm, a plain GameObject under the window, so
        // deactivating the form also takes the input out of the active hierarchy.
        c.passwordForm = new GameObject("PasswordForm");
        c.passwordForm.transform.parent = c.transform;
        scene.Password = Input(c.passwordForm.transform, "Password");
        c.password = scene.Password.label;
        c.error = Add<UILabel>(c, "Error");
        scene.Main._createWindow = c;

        scene.Leaderboard = Add<LeaderboardView>(scene.Main, "Leaderboard");
        scene.Leaderboard.grid = Add<UIGrid>(scene.Leaderboard, "Grid");
        scene.Leaderboard._playersContainer = scene.Leaderboard.grid.transform;
        var top3 = new GameObject("Top3").transform;
        top3.parent = scene.Leaderboard.transform;
        scene.Leaderboard._top3Container = top3;
        scene.Leaderboard._top3SceneFirst = true;
        // The top-3 rows are placed in the scene rather than made from the prefab, and scene.Top3
        // keeps them in the order First, Second, Third.
        scene.Top3 = new[] { LeaderboardRow(top3, "First"), LeaderboardRow(top3, "Second"), LeaderboardRow(top3, "Third") };
        scene.Main._leaderboard = scene.Leaderboard;

        // Its popup child holds the password input and the error label, both found through the
        // popup's transform.
        scene.PopUp = new GameObject("PopUpPassword").AddComponent<PopUpPassword>();
        scene.PopUp.popup = new GameObject("Popup");
        scene.PopUp.popup.transform.parent = scene.PopUp.transform;
        scene.PopUp.password = Input(scene.PopUp.popup.transform, "Password");
        scene.PopUp.error = Add<UILabel>(scene.PopUp.popup.transform, "Error");
        return Lobby = scene;
    }

    /// <summary>The objects of a table that the tests act on; seat 0 is the local player.</summary>
    protected class TableScene
    {
        public RondaManagerView Main;
        /// <summary>
        /// Announce is set only for 2 and 3 seats; with 4 seats it stays null.
        /// </summary>
        public UILabel Announce;
        public PlayerView Me;
        public OtherPlayerView[] Others;
        public PlayerInfoView[] Infos;
        public BoardView Board;
        public TchatView Tchat;
        // 2 and 3 players
        public TurnsLeft TurnsLeft;
        public EndRoundView EndRound;
        public PlayerEndRoundInfo[] EndRoundInfos;
        public EndGameView EndGame;
        public OtherQuitGame OtherQuit;
        // 4 players
        public EndRoundView4P EndRound4P;
        public EndGameView4P EndGame4P;
        public OtherQuitGame4P OtherQuit4P;

        /// <summary>
        /// Each getter casts Main to one view type, so Game works only for 2 or 3 seats and Game4P
        /// only for 4; the other cast throws InvalidCastException.
        /// </summary>
        public RondaGameManagerViewModel Game { get { return ((RondaGameManagerView)Main).RondaGameManager; } }
        public Ronda4PGameManagerViewModel Game4P { get { return ((Ronda4PGameManagerView)Main).Ronda4PGameManager; } }
    }

    /// <summary>
    /// Set by BuildTableScene for the table just built; SitAtTable returns it.
    /// </summary>
    protected TableScene Table;

    /// <summary>
    /// A card with a sprite child and a button child; player is null for the Card prefab and for
    /// the face-down backs of the other seats.
    /// </summary>
    static CardView Card(Component parent, string name, PlayerView player)
    {
        var card = Add<CardView>(parent, name);
        card.cardSprite = Add<UISprite>(card, "Sprite");
        card.btn = Add<UIButton>(card, "Button");
        card.player = player;
        return card;
    }

    /// <summary>
    /// A chat filter button with Active and Inactive children, which the chat test looks up by
    /// name.
    /// </summary>
    static GameObject FilterButton(Component parent, string name)
    {
        var button = Child(parent, name);
        Child(button.transform, "Active");
        Child(button.transform, "Inactive");
        return button;
    }

    /// <summary>
    /// A seat panel placed under a seat; _identifier is the seat's own name, such as Seat2, and the
    /// children focus and Timer are found by name in the tests.
    /// </summary>
    PlayerInfoView Info(Component seat, string identifier)
    {
        var info = Add<PlayerInfoView>(seat, "Info");
        info._identifier = identifier;
        info.avatar = Add<UI2DSprite>(info, "Avatar");
        var l = Labels(info, "Name", "Rank", "Points", "CardsWin");
        info.playerName = l[0]; info.rank = l[1]; info.points = l[2]; info.cardsWin = l[3];
        // The Ronda and Tringa badges are stored as GameObjects, and the tests read them through
        // activeSelf.
        info.ronda = Add<UISprite>(info, "Ronda").gameObject;
        info.tringa = Add<UISprite>(info, "Tringa").gameObject;
        Child(info, "focus");
        Add<UISprite>(info, "Timer");
        return info;
    }

    /// <summary>A table: RondaGameManagerView (2 or 3 seats) or Ronda4PGameManagerView (4 seats) with the seats, board, chat and panels.</summary>
    protected TableScene BuildTableScene(string name, int seats)
    {
        var scene = new TableScene();
        var manager = new GameObject(name).AddComponent<GameSceneManager>();
        manager._RoomQuitedTransition._Scenes = new[] { "Lobby" };
        manager._LogoutTransition._Scenes = manager._LostConnectionTransition._Scenes = new[] { "Login" };
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();

        // The Card prefab is built at the root with no player and registered before either manager
        // view is made.
        var card = Card(null, "Card", null);
        EngineHost.RegisterAsset("Card", card.gameObject);

        Transform players;
        // Four seats give Ronda4PGameManagerView; any other count gives RondaGameManagerView.
        if (seats == 4)
        {
            var main = new GameObject("Main").AddComponent<Ronda4PGameManagerView>();
            main._sfsManager = sfsManager;
            main._isFirstTurn = true;
            main._playersSceneFirst = true;
            players = Child(main, "Players").transform;
            main._playersContainer = players;
            scene.Main = main;
        }
        else
        {
            var main = new GameObject("Main").AddComponent<RondaGameManagerView>();
            main._sfsManager = sfsManager;
            main._isFirstTurn = true;
            main._playersSceneFirst = true;
            // Only the 2/3-seat view gets the announce label, which is made at the root rather
            // than under Main.
            main.announce = scene.Announce = Add<UILabel>(null, "Announces");
            players = Child(main, "Players").transform;
            main._playersContainer = players;
            scene.Main = main;
        }

        // In this builder seat 0 is the local player: it starts with _playerID -1 and connected,
        // with four card slots and the Distribute, PlayAI and YourTurn objects as children.
        scene.Me = Add<PlayerView>(players, "Seat0");
        scene.Me._identifier = "Seat0";
        scene.Me._playerID = -1;
        scene.Me._isConnected = true;
        scene.Me.gameManager = scene.Main;
        scene.Me.distribute = Child(scene.Me, "Distribute");
        scene.Me.playAI = Child(scene.Me, "PlayAI");
        scene.Me.yourturn = Child(scene.Me, "YourTurn");
        scene.Me._cardsSceneFirst = true;
        scene.Me.card1 = Card(scene.Me, "Card1", scene.Me).gameObject;
        scene.Me.card2 = Card(scene.Me, "Card2", scene.Me).gameObject;
        scene.Me.card3 = Card(scene.Me, "Card3", scene.Me).gameObject;
        scene.Me.card4 = Card(scene.Me, "Card4", scene.Me).gameObject;
        // Seats 1 to seats - 1 are the other players; with 3 seats Others has two entries, Seat1
        // and Seat2, each with four face-down backs marked _isActive.
        scene.Others = new OtherPlayerView[seats - 1];
        for (int i = 1; i < seats; i++)
        {
            var other = scene.Others[i - 1] = Add<OtherPlayerView>(players, "Seat" + i);
            other._identifier = "Seat" + i;
            other._playerID = -1;
            other._cardsSceneFirst = true;
            var backs = new GameObject[4];
            for (int b = 0; b < 4; b++)
            {
                var back = Card(other, "Back" + (b + 1), null);
                back._isActive = true;
                backs[b] = back.gameObject;
            }
            other.card1 = backs[0]; other.card2 = backs[1]; other.card3 = backs[2]; other.card4 = backs[3];
        }
        scene.Infos = new PlayerInfoView[seats];
        // Infos[i] sits under seat i, which is Me for 0 and Others[i - 1] otherwise, so with 4
        // seats Infos[3] is under Others[2].
        for (int i = 0; i < seats; i++) scene.Infos[i] = Info(i == 0 ? (Component)scene.Me : scene.Others[i - 1], "Seat" + i);

        scene.Board = Add<BoardView>(scene.Main, "Board");
        // Board cards live under a child named Cards.
        scene.Board.container = Child(scene.Board, "Cards");
        scene.Tchat = Add<TchatView>(scene.Main, "Tchat");
        var t = scene.Tchat;
        // All three chat filters start shown; the chat test turns one off.
        t._showTchat = t._showGame = t._showInfo = true;
        t.input = Input(t, "Input");
        // The chat window holds the text list and a Title label, which the chat test finds by
        // name.
        t.tchatWindow = Child(t, "Window");
        t.textList = Add<UITextList>(t.tchatWindow.transform, "Text");
        Add<UILabel>(t.tchatWindow.transform, "Title");
        t.btnGame = FilterButton(t, "Game"); t.btnInfo = FilterButton(t, "Info"); t.btnTchat = FilterButton(t, "Tchat");

        // The 4-seat table links board and chat, then returns early, so TurnsLeft, EndRound,
        // EndRoundInfos, EndGame and OtherQuit stay null there; for 2 or 3 seats the three 4P
        // panels stay null instead.
        if (seats == 4)
        {
            var main = (Ronda4PGameManagerView)scene.Main;
            main._board = scene.Board;
            main._tchat = t;
            scene.EndRound4P = Add<EndRoundView4P>(main, "EndRound");
            scene.EndRound4P.label = Add<UILabel>(scene.EndRound4P, "Label");
            scene.EndGame4P = Add<EndGameView4P>(main, "EndGame");
            scene.EndGame4P.label = Add<UILabel>(scene.EndGame4P, "Label");
            scene.OtherQuit4P = Add<OtherQuitGame4P>(main, "OtherQuit");
            scene.OtherQuit4P.label = Add<UILabel>(scene.OtherQuit4P, "Label");
            return Table = scene;
        }
        ((RondaGameManagerView)scene.Main)._board = scene.Board;
        ((RondaGameManagerView)scene.Main)._tchat = t;
        scene.TurnsLeft = Add<TurnsLeft>(scene.Main, "TurnsLeft");
        scene.TurnsLeft.label = Add<UILabel>(scene.TurnsLeft, "Label");
        scene.EndRound = Add<EndRoundView>(scene.Main, "EndRound");
        scene.EndRound.label = Add<UILabel>(scene.EndRound, "Label");
        // One end-round line per seat, each with _identifier set to the seat name and labels for
        // name and points.
        scene.EndRoundInfos = new PlayerEndRoundInfo[seats];
        for (int i = 0; i < seats; i++)
        {
            var info = scene.EndRoundInfos[i] = Add<PlayerEndRoundInfo>(scene.EndRound, "Seat" + i);
            info._identifier = "Seat" + i;
            var l = Labels(info, "Name", "Points");
            info.label = l[0]; info.labelPoints = l[1];
            Add<UI2DSprite>(info, "avatar");
        }
        scene.EndGame = Add<EndGameView>(scene.Main, "EndGame");
        scene.EndGame.label = Add<UILabel>(scene.EndGame, "Label");
        scene.OtherQuit = Add<OtherQuitGame>(scene.Main, "OtherQuit");
        // The quit panel gets a title label and a body label, bound in that order.
        var q = Labels(scene.OtherQuit, "Title", "Label");
        scene.OtherQuit.titleLabel = q[0]; scene.OtherQuit.label = q[1];
        return Table = scene;
    }

    /// <summary>Loads the login scene and waits until the client is a guest in zone "SignUp".</summary>
    protected LoginScene StartGame()
    {
        // Each name matches a transition name used in the builders; each builder sets Login, Lobby
        // or Table when its scene is loaded.
        EngineHost.RegisterScene("Login", () => BuildLoginScene());
        EngineHost.RegisterScene("Lobby", () => BuildLobbyScene());
        EngineHost.RegisterScene("Game2P", () => BuildTableScene("Game2P", 2));
        EngineHost.RegisterScene("Game3P", () => BuildTableScene("Game3P", 3));
        EngineHost.RegisterScene("Game4P", () => BuildTableScene("Game4P", 4));
        EngineHost.LoadScene("Login");
        // The wait covers connecting and the guest login, which ends with the client in zone
        // SignUp.
        RunUntil(() => SFSManagerController.smartFox.CurrentZone == "SignUp");
        // Login is the field the login builder set during the load.
        return Login;
    }


    /// <summary>Logs a player in through the login screen and waits until the lobby has started.</summary>
    protected LobbyScene EnterLobby(string name, int avatar = 0)
    {
        // The account is made only when missing, with password pw to match what LogIn types;
        // avatar applies only at creation, so a later call with another avatar keeps the first
        // one.
        if (server.GetAccount(name) == null) server.AddAccount(name, "pw", avatar);
        StartGame();
        return LogIn(name);
    }

    /// <summary>Logs a player in through the login scene that is shown and waits until the lobby has started.</summary>
    protected LobbyScene LogIn(string name)
    {
        // Reads the Login field, so the login scene must already be built and shown.
        Login.Login.username.value = name;
        Login.Login.password.value = "pw";
        Login.Login.ExecuteLogin();
        // Waits until the lobby manager is active, then runs one more frame before returning
        // Lobby, which the lobby builder set during the transition.
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);
        EngineHost.RunFrame();
        return Lobby;
    }
}
