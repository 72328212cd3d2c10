using System;
using System.Linq;
using UnityEngine;
using static SceneObjects;
using Xunit;

/// <summary>
/// The offline table's scene as its file would hold it: the scene manager, the table view with one
/// seat a player (seat 0 the human, with the distribute button, the others the computer; four hand
/// slots each, scene-first), the board, deck, game log, announcement and deals-left labels, the
/// end-of-round panel (one info a seat, sharing the seat's view model by identifier), the
/// end-of-game panel and the top menu. Captured and table cards come from the "OfflineCard" prefab.
/// </summary>
public class OfflineScene
{
    public static OfflineScene Last;

    public RondaOfflineGameManagerView Table;
    public OfflinePlayerView[] Seats;
    public OfflineBoardView Board;
    public OfflineTchatView Log;
    public RondaOfflineGameEndRoundView EndRound;
    public RondaOfflineGameEndGameView EndGame;
    public OfflineEndRoundPlayerInfo[] EndRoundInfos;
    public GameObject TopMenu;

    /// <summary>Registers the three offline scenes, the login scene and the card prefab.</summary>
    public static void Register()
    {
        foreach (int n in new[] { 2, 3, 4 })
        {
            int seats = n;
            EngineHost.RegisterScene("Offline" + n + "P", () => Build(seats, false));
        }
        EngineHost.RegisterScene("Login", BuildLogin);
        EngineHost.Build(() =>
        {
            var card = new GameObject("OfflineCard");
            card.AddComponent<OfflineCardView>().cardSprite = card.AddComponent<UISprite>();
            EngineHost.RegisterAsset("OfflineCard", card);
        });
    }

    /// <summary>The login scene with the create-game form; no server connection.</summary>
    public static void BuildLogin()
    {
        var manager = new GameObject("LoginSceneManager").AddComponent<LoginSceneManager>();
        manager._PlayOffline2PTransition._Scenes = new[] { "Offline2P" };
        manager._PlayOffline3PTransition._Scenes = new[] { "Offline3P" };
        manager._PlayOffline4PTransition._Scenes = new[] { "Offline4P" };
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>()._Start = manager;
        new GameObject("Main").AddComponent<LoginSceneView>();
        var form = new GameObject("WindowCreate").AddComponent<WindowCreateView>();
        form.check2 = Toggle(form, "2"); form.check3 = Toggle(form, "3"); form.check4 = Toggle(form, "4");
        form.check21 = Toggle(form, "21"); form.check41 = Toggle(form, "41"); form.check5 = Toggle(form, "5");
        form.isComplex = Toggle(form, "complex");
    }

    static UIToggle Toggle(Component parent, string name) { return Child(parent, name).AddComponent<UIToggle>(); }

    static UILabel Label(Component parent, string name) { return Child(parent, name).AddComponent<UILabel>(); }

    /// <summary>Builds the table for the given number of players; startScene makes its manager the first scene's.</summary>
    public static OfflineScene Build(int players, bool startScene)
    {
        var s = new OfflineScene();
        var manager = new GameObject("OfflineGameSceneManager").AddComponent<OfflineGameSceneManager>();
        manager._QuitGameTransition._Scenes = new[] { "Login" };
        if (startScene) new GameObject("GameManager").AddComponent<GameManager>()._Start = manager;

        s.Table = new GameObject("Table").AddComponent<RondaOfflineGameManagerView>();
        s.Table._playersSceneFirst = true;
        s.Board = Child(s.Table, "Board").AddComponent<OfflineBoardView>();
        s.Board.container = Child(s.Board, "Cards");
        s.Table._board = s.Board;
        s.Table._deck = Child(s.Table, "Deck").AddComponent<OfflineDeckView>();
        s.Log = Child(s.Table, "Log").AddComponent<OfflineTchatView>();
        s.Log._showMessages = true;
        s.Log.textList = s.Log.gameObject.AddComponent<UITextList>();
        s.Table._Tchat = s.Log;
        s.Table.turnLeft = Label(s.Table, "TurnsLeft");
        s.Table.announce = Label(s.Table, "Announces");

        s.Seats = Enumerable.Range(0, players).Select(i => Seat(s.Table, i)).ToArray();

        s.EndRound = new GameObject("EndRound").AddComponent<RondaOfflineGameEndRoundView>();
        s.EndRound.label = Label(s.EndRound, "Dealer");
        s.EndRoundInfos = Enumerable.Range(0, players).Select(i =>
        {
            var info = Child(s.EndRound, "Info" + i).AddComponent<OfflineEndRoundPlayerInfo>();
            info._identifier = "Seat" + i;
            info.points = Label(info, "Points");
            info.playerName = Label(info, "Name");
            info.avatar = info.gameObject.AddComponent<UI2DSprite>();
            return info;
        }).ToArray();
        s.EndGame = new GameObject("EndGame").AddComponent<RondaOfflineGameEndGameView>();
        s.EndGame.label = Label(s.EndGame, "Winner");
        s.Table.endRound = s.EndRound.gameObject;
        s.Table.endGame = s.EndGame.gameObject;

        var menu = new GameObject("Menu").AddComponent<ShowHideMenu>();
        Child(menu, "btnMenuOn");
        s.TopMenu = new GameObject("TopMenu");
        Last = s;
        return s;
    }

    static OfflinePlayerView Seat(RondaOfflineGameManagerView table, int index)
    {
        var seat = Child(table, "Seat" + index).AddComponent<OfflinePlayerView>();
        seat._identifier = "Seat" + index;
        seat._playerName = index == 0 ? "Moi" : "Ordi " + index;
        seat._isAI = index > 0;
        seat._cardsSceneFirst = true;
        seat.gameManager = table;
        if (index == 0) seat.distribute = Child(seat, "Distribute");
        seat.yourturn = Child(seat, "YourTurn");
        seat.focus = Child(seat, "Focus");
        seat.timer = Child(seat, "Timer").AddComponent<UISprite>();
        seat.ronda = Child(seat, "Ronda"); seat.ronda.AddComponent<UISprite>();
        seat.tringa = Child(seat, "Tringa"); seat.tringa.AddComponent<UISprite>();
        seat.points = Label(seat, "Points");
        seat.cardsWin = Label(seat, "CardsWin");
        seat.playerName = Label(seat, "Name");
        seat.avatar = seat.gameObject.AddComponent<UI2DSprite>();
        var slots = Enumerable.Range(1, 4).Select(i =>
        {
            var card = Child(seat, "card" + i).AddComponent<OfflineCardView>();
            card.cardSprite = card.gameObject.AddComponent<UISprite>();
            card.btn = card.gameObject.AddComponent<UIButton>();
            card.player = seat;
            return card.gameObject;
        }).ToArray();
        seat.card1 = slots[0]; seat.card2 = slots[1]; seat.card3 = slots[2]; seat.card4 = slots[3];
        return seat;
    }
}

/// <summary>Base of the tests that need no game server: a fresh engine for each test.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        EngineHost.Reset();
        SFSManagerController.smartFox = null;
    }

    /// <summary>Fails the test on any exception a script threw.</summary>
    public void Dispose()
    {
        var errors = EngineHost.Errors.ToList();
        EngineHost.Reset();
        Assert.Empty(errors);
    }
}

/// <summary>The objects that the scene files would place.</summary>
public static class SceneObjects
{
    /// <summary>An empty child object, as the scene files place widgets under their views.</summary>
    public static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}

/// <summary>Base of the offline tests: a fresh engine for each test, no game server.</summary>
public abstract class OfflineTest : EngineTest
{
    protected OfflineScene scene;

    protected OfflineTest()
    {
        OfflineScene.Register();
    }

    /// <summary>Opens the offline table directly, as the game's settings would.</summary>
    protected void Open(int players, bool complex = false, int points = 21)
    {
        RondaOfflineGameManagerController.NB_PLAYERS = players;
        RondaOfflineGameManagerController.IS_COMPLEX = complex;
        RondaOfflineGameManagerController.NB_POINTS = points;
        EngineHost.Build(() => scene = OfflineScene.Build(players, true));
        EngineHost.RunFrame();
    }

    /// <summary>The human presses the distribute button; the seed replays the same deal.</summary>
    protected void Deal(int seed = 1)
    {
        UnityEngine.Random.seed = seed;
        scene.Table.ExecuteDistribute();
        EngineHost.RunFrame();
    }

    /// <summary>The hands of the given size that the first deal gives with this seed, by seat, dealt from seat 1 on.</summary>
    protected static int[][] FirstHands(int seed, int players, int size)
    {
        UnityEngine.Random.seed = seed;
        var deck = Enumerable.Range(0, 40).Select(i => i % 10 + 1).ToList();
        var hands = Enumerable.Range(0, players).Select(i => new int[size]).ToArray();
        for (int slot = 0; slot < size; slot++)
            for (int seat = 1; seat <= players; seat++)
            {
                int i = UnityEngine.Random.Range(0, deck.Count);
                hands[seat % players][slot] = deck[i];
                deck.RemoveAt(i);
            }
        return hands;
    }

    /// <summary>The first seed whose first deal gives the wanted hands.</summary>
    protected static int SeedFor(int players, Func<int[][], bool> wanted, bool complex = false)
    {
        int seed = 1;
        while (!wanted(FirstHands(seed, players, complex ? 4 : 3))) seed++;
        return seed;
    }

    /// <summary>The value held n times in the hand (a Ronda is 2, a Tringa 3), else 0.</summary>
    protected static int Held(int[] hand, int n)
    {
        int held = 0;
        foreach (int v in hand) if (v > held && Array.FindAll(hand, w => w == v).Length == n) held = v;
        return held;
    }

    /// <summary>A table just dealt, then these hands (by seat) and table cards, no Ronda points; seat 1 plays first.</summary>
    protected void Dealt(int[][] hands, params int[] board)
    {
        Open(hands.Length);
        Deal();
        for (int i = 0; i < hands.Length; i++) { SetHand(i, hands[i]); Player(i).pointsFromRondaTringa = 0; }
        SetBoard(board);
    }

    /// <summary>As Dealt, for the last hand of a round: the deck is empty.</summary>
    protected void LastHand(int[][] hands, params int[] board)
    {
        Dealt(hands, board);
        Game.deck.cards.Clear();
    }

    /// <summary>Gives the seat these cards (families 1 to 4 in slot order) and hides its other slots.</summary>
    protected void SetHand(int seat, params int[] values)
    {
        var cards = Player(seat).cards.ToList();
        for (int i = 0; i < cards.Count; i++)
        {
            if (i < values.Length) { cards[i].family = i + 1; cards[i].value = values[i]; }
            cards[i].isActive = i < values.Length;
        }
    }

    /// <summary>Replaces the table's cards.</summary>
    protected static void SetBoard(params int[] values)
    {
        Game.board.cards.Clear();
        foreach (int v in values) Game.board.cards.Add(new OfflineCardViewModel { family = 4, value = v, isActive = true });
    }

    /// <summary>The seat plays its card of that value, as its turn does.</summary>
    protected void Play(int seat, int value)
    {
        var p = Player(seat);
        p.Controller.ExecuteCommand(p.PlayCard, p.cards.First(c => c.isActive && c.value == value));
    }

    protected static int[] Values(System.Collections.Generic.IEnumerable<OfflineCardViewModel> cards) { return cards.Select(c => c.value).ToArray(); }

    protected string[] LogLines { get { return scene.Log.textList.lines.Where(l => l.Length > 0).ToArray(); } }

    protected static RondaOfflineGameManagerViewModel Game { get { return GameManager.Container.Resolve<RondaOfflineGameManagerViewModel>(); } }
    protected OfflinePlayerViewModel Player(int seat) { return scene.Seats[seat].OfflinePlayer; }
}
