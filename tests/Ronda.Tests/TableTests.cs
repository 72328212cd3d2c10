/*
 * Provides the shared way onto an online table and tests the two- and three-player table against a
 * server whose game messages the test sends. TableTestBase.SitAtTable logs the local player into
 * the lobby, has a second account open a room, joins it from the room list and reads the player
 * ids the server assigned. TableTests builds SeatedAtTwo and Dealt on top of it and sends each
 * game message with Reply. Tests wait with RunUntil until the model or views reflect a message
 * before checking, and some advance engine time with EngineHost.Run to check timed effects.
 */
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

/// <summary>Karim at Ali's table, reached from the lobby; the test plays the game server's part.</summary>
public abstract class TableTestBase : GameTest
{
    /// <summary>
    /// The opponent's client handle returned by CreateTable, used to make the opponent leave the
    /// room.
    /// </summary>
    protected RemotePlayer ali;
    /// <summary>
    /// Server player ids of the local player and the opponent, set by SitAtTable and used in every
    /// Reply that names a player.
    /// </summary>
    protected int me, opponent;

    /// <summary>Karim joins Ali's table from the lobby and the table scene sends "ready".</summary>
    protected TableScene SitAtTable(int seats)
    {
        // Creates the local account with avatar 1 if missing; the avatar tests expect avatar_1 for
        // seat 0.
        var lobby = EnterLobby("Karim", 1);
        ali = CreateTable("Table", seats);
        lobby.Rooms.ExecuteGetAllRooms();
        // Joins the first room in the refreshed list, the only room CreateTable made in these
        // tests.
        lobby.Rooms._roomsList[0].ExecuteJoin();
        RunUntil(() => GameManager.ActiveSceneManager is GameSceneManager);
        EngineHost.RunFrame();
        // The table scene sends ready on its own after loading, and the helper expects it before
        // any reply is sent.
        Expect("ready", "Karim");
        me = server.Users.Single(u => u.Name == "Karim").PlayerId;
        opponent = server.Users.Single(u => u.Name == "Ali").PlayerId;
        return Table;
    }

    /// <summary>
    /// Copies the chat text list's current lines into an array.
    /// </summary>
    protected static string[] ChatLines(TableScene table) { return table.Tchat.textList.lines.ToArray(); }
}

/// <summary>The online table for 2 and 3 players.</summary>
public class TableTests : TableTestBase
{
    TableScene SeatedAtTwo(bool myTurn)
    {
        var table = SitAtTable(2);
        // whoseTurn picks who acts first; the avatars follow the ids, opponent 3 and self 1.
        Reply("Karim", "readySelf", "id", me, "playerName", "Karim", "whoseTurn", myTurn ? me : opponent,
            "ids", new[] { opponent, me }, "names", new[] { "Ali", "Karim" }, "avatars", new[] { 3, 1 });
        // Waiting for self to be first proves the seats were turned so the local player comes
        // first.
        RunUntil(() => table.Game.players.First().playerName == "Karim");
        return table;
    }

    /// <summary>The game has started with Karim to deal, and his hand dealt.</summary>
    TableScene Dealt(params int[][] hand)
    {
        var table = SeatedAtTwo(true);
        // The start names the local player as dealer, so Dealt always leaves the local player to
        // act.
        Reply("Karim", "start", "t", me);
        RunUntil(() => table.Game.state == GameState.Playing);
        Reply("Karim", "updateCards", "player", me, "card1", hand[0], "card2", hand[1], "card3", hand[2]);
        Reply("Karim", "newTurn", "turn", me);
        // The wait for three cards comes after newTurn, so the turn and the hand are both in place
        // when tests start.
        RunUntil(() => table.Me.Player.totalCards == 3);
        EngineHost.RunFrame();
        return table;
    }

    [Fact]
    public void TakingASeatShowsMeFirstThenTheOthersAsTheyComeReady()
    {
        server.AddAccount("Nadia", "pw");
        var table = SitAtTable(3);
        Reply("Karim", "readySelf", "id", me, "playerName", "Karim", "whoseTurn", opponent,
            "ids", new[] { opponent, me }, "names", new[] { "Ali", "Karim" }, "avatars", new[] { 3, 1 });
        RunUntil(() => table.Infos[1].playerName.text == "Ali");
        // The id 7 is new to the table, and ready puts that player in the next free seat, seat 2.
        Reply("Karim", "ready", "id", 7, "playerName", "Nadia", "whoseTurn", opponent, "avatar", 4);
        RunUntil(() => table.Infos[2].playerName.text == "Nadia");

        Assert.Equal(new[] { "Karim", "Ali", "Nadia" }, table.Infos.Select(i => i.playerName.text));
        // The sprite names follow the avatar numbers sent: 1 for self, 3 for the opponent, 4 for
        // the newcomer.
        Assert.Equal(new[] { "avatar_1", "avatar_3", "avatar_4" }, table.Infos.Select(i => i.avatar.sprite2D.name));
        Assert.Contains("[db7232]Nadia" + Localization.Get("PlayerReady"), ChatLines(table));
        RunUntil(() => table.Infos.All(i => i.rank.text.StartsWith("Classement : ")));
        Assert.Equal(0, Requests("ready"));
    }

    [Fact]
    public void ReadySelfTurnsTheSeatsSoMineIsFirst()
    {
        var table = SitAtTable(3);
        Reply("Karim", "readySelf", "id", me, "playerName", "Karim", "whoseTurn", 5,
            "ids", new[] { 5, me, 9 }, "names", new[] { "A", "Karim", "C" }, "avatars", new[] { 0, 1, 2 });
        RunUntil(() => table.Game.players.First().playerName == "Karim");
        Assert.Equal(new[] { me, 9, 5 }, table.Game.players.Select(p => p.playerID));
        Assert.Equal(new[] { "Karim", "C", "A" }, table.Game.players.Select(p => p.playerName));
    }

    [Fact]
    public void PlayingAgainstTheComputerAsksForIt()
    {
        var table = SeatedAtTwo(true);
        EngineHost.RunFrame();
        Assert.True(table.Me.playAI.activeSelf);
        table.Main.ExecutePlayAgainstAI();
        Expect("createAI", "Karim");
    }

    [Fact]
    public void TheGameStartsOnceWithTheDealerToAct()
    {
        var table = SeatedAtTwo(true);
        // Two canStart messages must yield a single startGame request, which the count of zero
        // after Expect confirms.
        Reply("Karim", "canStart");
        Reply("Karim", "canStart");
        Reply("Karim", "start", "t", opponent);
        RunUntil(() => table.Game.whoseTurn == opponent);
        Expect("startGame", "Karim");
        EngineHost.RunFrame();

        Assert.Equal(0, Requests("startGame"));
        // The start named the opponent as dealer, so only the opponent's seat shows focus.
        Assert.True(table.Infos[1].transform.Find("focus").gameObject.activeSelf);
        Assert.False(table.Infos[0].transform.Find("focus").gameObject.activeSelf);
    }

    [Fact]
    public void TheDealerDealsAndSeesTheHand()
    {
        var table = SeatedAtTwo(true);
        Reply("Karim", "start", "t", me);
        RunUntil(() => table.Game.state == GameState.Playing);
        EngineHost.RunFrame();
        Assert.True(table.Me.distribute.activeSelf);

        table.Main.ExecuteDistribute();
        Expect("distribute", "Karim");
        Reply("Karim", "updateCards", "player", me, "card1", new[] { 0, 2 }, "card2", new[] { 3, 7 }, "card3", new[] { 1, 9 });
        RunUntil(() => table.Me.Player.totalCards == 3);
        EngineHost.RunFrame();

        Assert.False(table.Me.distribute.activeSelf);
        var hand = new[] { table.Me.card1, table.Me.card2, table.Me.card3, table.Me.card4 };
        Assert.Equal(new[] { true, true, true, false }, hand.Select(c => c.activeSelf));
        // Cards {0,2}, {3,7} and {1,9} are expected as these three sprites in slot order, with
        // slot 4 hidden.
        Assert.Equal(new[] { "1_03", "4_10", "2_12" }, hand.Take(3).Select(c => c.GetComponent<CardView>().cardSprite.spriteName));
    }

    [Fact]
    public void ACardIsPlayedOnlyOnMyTurnAndOnceUntilTheNextTurn()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        // The first play on the local turn sends card2's family 3 and value 7.
        table.Me.card2.GetComponent<CardView>().ExecutePlay();
        var played = Expect("playCard", "Karim");
        Assert.Equal(new[] { 3, 7 }, new[] { played.Data.GetInt("family"), played.Data.GetInt("value") });

        // A second play before the next turn, and a play on the opponent's turn, must send
        // nothing.
        table.Me.card1.GetComponent<CardView>().ExecutePlay();
        Reply("Karim", "newTurn", "turn", opponent);
        RunUntil(() => table.Game.whoseTurn == opponent);
        table.Me.card1.GetComponent<CardView>().ExecutePlay();
        Reply("Karim", "newTurn", "turn", me);
        RunUntil(() => table.Game.whoseTurn == me);
        table.Me.card3.GetComponent<CardView>().ExecutePlay();
        // card3 is {1,9}, so the sent value is 9 and 9 + 1 - 8 gives 2.
        Assert.Equal(2, Expect("playCard", "Karim").Data.GetInt("value") + 1 - 8);
        // No playCard requests remain, so the two blocked plays sent nothing.
        Assert.Equal(0, Requests("playCard"));
    }

    [Fact]
    public void TableHandsPointsAndTurnFollowTheServer()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        Reply("Karim", "updateBoard", "lastPlayer", opponent, "playerName", "Ali", "lastCard", new[] { 1, 4 }, "turnsLeft", 4,
            "card1", new[] { 1, 4 }, "card2", new[] { 2, 0 });
        Reply("Karim", "updateNbCards", "player", opponent, "nbCards", 2, "hasRonda", true, "hasTringa", false);
        Reply("Karim", "playerReceive", "player", opponent, "playerName", "Ali", "card1", new[] { 0, 7 });
        Reply("Karim", "updatePoints", "player", opponent, "points", 3, "cardsWin", 5);
        // Waiting on the last message's effect means all four replies were handled before the
        // checks.
        RunUntil(() => table.Infos[1].points.text == "3 points");
        EngineHost.RunFrame();

        Assert.Equal(new[] { "2_05", "3_01" }, table.Board._cardsList.Select(c => ((CardView)c).cardSprite.spriteName));
        Assert.Equal("4", table.TurnsLeft.label.text);
        // nbCards 2 leaves the opponent's first two backs shown and the last two hidden.
        Assert.Equal(new[] { true, true, false, false }, new[] { table.Others[0].card1, table.Others[0].card2, table.Others[0].card3, table.Others[0].card4 }.Select(c => c.activeSelf));
        Assert.Equal("5 cartes", table.Infos[1].cardsWin.text);
        Assert.True(table.Infos[1].ronda.activeSelf);
        Assert.False(table.Infos[1].tringa.activeSelf);
        Assert.Contains("[f8ffaf]Ali" + Localization.Get("PlayerPlayed") + "5(2)", ChatLines(table));
        Assert.Contains("[f8ffaf]Ali" + Localization.Get("PlayerGotCards") + "10(1)", ChatLines(table));
    }

    [Fact]
    public void UpdateBoardAddsNewCardsAndRemovesTheTakenOnes()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        Reply("Karim", "updateBoard", "lastPlayer", -1, "playerName", "", "turnsLeft", 4,
            "card1", new[] { 0, 0 }, "card2", new[] { 1, 1 }, "card3", new[] { 2, 2 });
        RunUntil(() => table.Game.board.cards.Count == 3);
        Reply("Karim", "updateBoard", "lastPlayer", me, "playerName", "Karim", "lastCard", new[] { 3, 1 }, "turnsLeft", 4,
            "card1", new[] { 0, 0 }, "card2", new[] { 3, 5 });
        RunUntil(() => table.Game.board.cards.Count == 2);
        Assert.Equal(new[] { "1/1", "4/6" }, table.Game.board.cards.Select(c => c.family + "/" + c.value));
    }

    [Fact]
    public void CombosAndMissaAreAnnounced()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        Reply("Karim", "playerCombo", "playerName", "Ali", "combo", 2);
        // combo 2 is expected to show as this announce text.
        RunUntil(() => table.Announce.text == "Bkhamsa");
        EngineHost.Run(0.5f);
        // After half a second the announce label is checked at this height, and after the missa
        // below it is checked three seconds later at a lower one.
        Assert.Equal(140, table.Announce.transform.localPosition.y);
        Assert.Contains("[f8ffaf]Ali" + Localization.Get("PlayerDo") + "Bkhamsa", ChatLines(table));

        Reply("Karim", "missa", "playerName", "Ali");
        RunUntil(() => table.Announce.text == "Missa");
        EngineHost.Run(3f);
        Assert.Equal(120, table.Announce.transform.localPosition.y);
    }

    [Fact]
    public void MyTurnShowsTheFocusAndATimerRunningDownOver30Seconds()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        var timer = table.Infos[0].transform.Find("Timer").GetComponent<UISprite>();
        Assert.True(table.Infos[0].transform.Find("focus").gameObject.activeSelf);
        EngineHost.Run(15f);
        // The local turn starts a 30-second timer: halfway through, fillAmount is near 0.5, and at
        // 30 seconds it is 0.
        Assert.InRange(timer.fillAmount, 0.45f, 0.55f);
        EngineHost.Run(15f);
        Assert.Equal(0f, timer.fillAmount);
    }

    [Fact]
    public void EndOfRoundPanelNamesTheNextDealerWhoDealsTheNextRound()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        Reply("Karim", "updatePoints", "player", me, "points", 4, "cardsWin", 22);
        // The local player ends the round with 4 points and no cards, which the first end-round
        // line and the next deal rely on.
        Reply("Karim", "updateNbCards", "player", me, "nbCards", 0, "hasRonda", false, "hasTringa", false);
        Reply("Karim", "endRound", "turn", me);
        RunUntil(() => table.Game.state == GameState.EndRound);
        EngineHost.RunFrame();

        Assert.True(table.EndRound.gameObject.activeSelf);
        Assert.Equal("Karim doit distribuer", table.EndRound.label.text);
        Assert.Equal(new[] { "Karim", "4 points" }, new[] { table.EndRoundInfos[0].label.text, table.EndRoundInfos[0].labelPoints.text });
        // The round's end clears the board cards.
        Assert.Empty(table.Board._cardsList);

        Assert.True(table.Me.distribute.activeSelf);
        table.Main.ExecuteDistribute();
        Expect("distribute", "Karim");
        // Dealing from the end-round panel hides it after one frame.
        EngineHost.RunFrame();
        Assert.False(table.EndRound.gameObject.activeSelf);
    }

    [Fact]
    public void EndOfGamePanelNamesTheWinner()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        // The opponent's points are set before endGame, and the panel names the opponent.
        Reply("Karim", "updatePoints", "player", opponent, "points", 23, "cardsWin", 30);
        Reply("Karim", "endGame");
        RunUntil(() => table.Game.state == GameState.EndGame);

        Assert.True(table.EndGame.gameObject.activeSelf);
        Assert.Equal("Ali" + Localization.Get("PlayerWin"), table.EndGame.label.text);
    }

    [Fact]
    public void AnOpponentLeavingBeforeTheStartFreesTheSeatForANewcomerWithHisRank()
    {
        // The newcomer's account gets 50 points, so once seated that seat's rank is expected to
        // become 1, while the opponent's seat showed 2.
        server.AddAccount("Nadia", "pw", points: 50);
        var table = SeatedAtTwo(false);
        RunUntil(() => table.Infos[1].rank.text == "Classement : 2");
        ali.Sfs.Send(new LeaveRoomRequest());
        RunUntil(() => table.Game.players.ElementAt(1).playerID == -1);
        Assert.Equal("", table.Infos[1].playerName.text);
        // Nadia comes in and goes again before the server seats her.
        var nadia = OtherPlayer("Nadia");
        nadia.Sfs.Send(new JoinRoomRequest("Table"));
        // The room's user count shows the newcomer's join and leave arrived before the ready
        // reply.
        RunUntil(() => SFSManagerController.smartFox.LastJoinedRoom.UserCount == 2);
        nadia.Sfs.Send(new LeaveRoomRequest());
        RunUntil(() => SFSManagerController.smartFox.LastJoinedRoom.UserCount == 1);

        Reply("Karim", "ready", "id", 7, "playerName", "Nadia", "whoseTurn", me, "avatar", 4);
        RunUntil(() => table.Infos[1].rank.text == "Classement : 1");
    }

    [Fact]
    public void AnOpponentLeavingDuringTheGameEndsItAndKeepsTheSeat()
    {
        var table = Dealt(new[] { 0, 2 }, new[] { 3, 7 }, new[] { 1, 9 });
        ali.Sfs.Send(new LeaveRoomRequest());
        // The opponent leaves the room and the server sends stop; the short run then lets the quit
        // panel show.
        Reply("Karim", "stop", "player", opponent);
        RunUntil(() => table.Game.state == GameState.Disrupted);
        EngineHost.Run(0.2f);

        Assert.True(table.OtherQuit.gameObject.activeSelf);
        Assert.Equal(new[] { "Ali" + Localization.Get("PlayerLeft"), "Fin de la partie" }, new[] { table.OtherQuit.titleLabel.text, table.OtherQuit.label.text });
        // Unlike playerLeft before the start, a stop keeps the opponent's name in the seat.
        Assert.Equal("Ali", table.Infos[1].playerName.text);
    }

    [Fact]
    public void PlayerLeftWhileWaitingFreesTheSeat()
    {
        var table = SeatedAtTwo(false);
        Reply("Karim", "playerLeft", "player", opponent);
        // Before the start, playerLeft frees seat 1 by setting its playerID to -1 and marking it
        // disconnected.
        RunUntil(() => table.Game.players.ElementAt(1).playerID == -1);
        Assert.False(table.Game.players.ElementAt(1).isConnected);
    }

    [Fact]
    public void ChatLinesComeBackFromTheRoomAndTheFiltersHideThem()
    {
        var table = SeatedAtTwo(false);
        table.Tchat.input.value = "Salam";
        table.Tchat.ExecutesubmitMessage("Salam");
        // Submitting clears the input at once, before the line comes back from the room.
        Assert.Equal("", table.Tchat.input.value);
        RunUntil(() => ChatLines(table).Contains("[b82b91]Karim: [000000]Salam"));

        // Turning the chat filter off hides chat lines, shows only the other two filters in the
        // title and activates the button's Inactive child.
        table.Tchat.ToggleTchat();
        Assert.DoesNotContain("[b82b91]Karim: [000000]Salam", ChatLines(table));
        Assert.Equal("HISTORIQUE\nINFORMATIONS", table.Tchat.tchatWindow.transform.Find("Title").GetComponent<UILabel>().text);
        Assert.True(table.Tchat.btnTchat.transform.Find("Inactive").gameObject.activeSelf);

        table.Tchat.HideTchat();
        Assert.False(table.Tchat.tchatWindow.activeSelf);
    }

    [Fact]
    public void LeavingTheTableGoesBackToTheLobbyWhereALostConnectionIsStillNoticed()
    {
        var table = SeatedAtTwo(false);
        table.Main.ExecuteQuitRoom();
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);
        EngineHost.RunFrame();
        // The lobby built on return shows the logged-in name, so the session carried over from the
        // table.
        Assert.Equal("Karim", Lobby.User.username.text);

        // Dropping the connection in the lobby must still reach the login scene, as a guest in
        // SignUp.
        server.DropConnection(server.Users.Single(u => u.Name == "Karim"));
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }

    [Fact]
    public void LoggingOutFromTheTableGoesBackToTheLoginScene()
    {
        var table = SeatedAtTwo(false);
        table.Main.ExecuteLogout();
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }

    [Fact]
    public void LosingTheConnectionAtTheTableGoesBackToTheLoginScene()
    {
        SeatedAtTwo(false);
        // Dropping the connection at the table leads to the login scene and a new guest login into
        // SignUp.
        server.DropConnection(server.Users.Single(u => u.Name == "Karim"));
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }
}
