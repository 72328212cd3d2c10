/*
 * Drives a four-player table from the local client, with the test sending the server's room
 * replies and checking the views and the 4P game model. Seated sends readySelf for the local
 * player and the opponent, then ready for the two other players. Started adds the start message
 * with the server's seat order and a chosen dealer, and Dealt adds a three-card hand, one board
 * card and the local player's turn. Each test builds on one of these steps and waits on the model
 * or views before it checks them.
 */
using System.Linq;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

/// <summary>The online table for 4 players: Karim and Ali, with Nadia (3) and Omar (4) seated by the server.</summary>
public class Table4PTests : TableTestBase
{
    /// <summary>
    /// The ids the replies use for the two other players, alongside me and opponent, which
    /// SitAtTable reads from the server.
    /// </summary>
    const int Nadia = 3, Omar = 4;

    TableScene Seated()
    {
        var table = SitAtTable(4);
        // readySelf lists the ids in server order, opponent first, yet the client still shows
        // itself in seat 0, as the first test checks.
        Reply("Karim", "readySelf", "id", me, "playerName", "Karim", "ids", new[] { opponent, me }, "names", new[] { "Ali", "Karim" });
        Reply("Karim", "ready", "id", Nadia, "playerName", "Nadia");
        Reply("Karim", "ready", "id", Omar, "playerName", "Omar");
        // Waiting on the last seat's name makes sure both ready replies have been applied before
        // the helper returns.
        RunUntil(() => table.Infos[3].playerName.text == "Omar");
        return table;
    }

    /// <summary>Started with the seats in server order Ali, Nadia, Karim, Omar, and the dealer to act.</summary>
    TableScene Started(string dealer)
    {
        var table = Seated();
        // The local player is to act when the dealer is "Karim"; any other string, not only
        // "Nadia", makes the third player act.
        int whoseTurn = dealer == "Karim" ? me : Nadia;
        // p1 to p4 give the server's seat order; the client turns it so its own seat comes first,
        // giving me, Omar, opponent, Nadia.
        Reply("Karim", "start", "t", whoseTurn, "p1i", opponent, "p2i", Nadia, "p3i", me, "p4i", Omar,
            "p1n", "Ali", "p2n", "Nadia", "p3n", "Karim", "p4n", "Omar");
        RunUntil(() => table.Game4P.whoseTurn == whoseTurn);
        EngineHost.RunFrame();
        return table;
    }

    TableScene Dealt()
    {
        var table = Started("Karim");
        Reply("Karim", "updateCards", "player", me, "card1", new[] { 0, 2 }, "card2", new[] { 3, 7 }, "card3", new[] { 1, 9 });
        Reply("Karim", "updateBoard", "lastPlayer", -1, "turnsLeft", 2, "card1", new[] { 2, 4 });
        Reply("Karim", "newTurn", "turn", me);
        // Waits for both the three-card hand and the single board card so the tests start from a
        // complete deal.
        RunUntil(() => table.Me.Player.totalCards == 3 && table.Game4P.board.cards.Count == 1);
        EngineHost.RunFrame();
        return table;
    }

    /// <summary>
    /// Maps slot 0 to 3 onto card1 to card4; any other slot throws IndexOutOfRangeException.
    /// </summary>
    CardView Hand(TableScene table, int slot) { return new[] { table.Me.card1, table.Me.card2, table.Me.card3, table.Me.card4 }[slot].GetComponent<CardView>(); }

    [Fact]
    public void TakingASeatShowsMeFirstThenTheOthers()
    {
        var table = Seated();
        // Before any start the seats keep the join order: self, opponent, then the two ready
        // players.
        Assert.Equal(new[] { "Karim", "Ali", "Nadia", "Omar" }, table.Infos.Select(i => i.playerName.text));
        Assert.Equal(4, ((Ronda4PGameManagerView)table.Main)._playersList.Count);
        Assert.Equal(0, Requests("ready"));
    }

    [Fact]
    public void StartTurnsTheFourSeatsSoMineIsFirst()
    {
        var table = Started("Nadia");
        // Server order opponent, Nadia, me, Omar, turned to start at me, wraps round to me, Omar,
        // opponent, Nadia.
        Assert.Equal(new[] { me, Omar, opponent, Nadia }, table.Game4P.players.Select(p => p.playerID));
        Assert.Equal(new[] { "Karim", "Omar", "Ali", "Nadia" }, table.Infos.Select(i => i.playerName.text));
        Assert.All(table.Game4P.players, p => Assert.True(p.isConnected));
        // After the turn, Infos[3] belongs to the dealer set by Started, so only that seat's focus
        // is checked as shown.
        Assert.True(table.Infos[3].transform.Find("focus").gameObject.activeSelf);
    }

    [Fact]
    public void TheDealerDealsByTheButtonThenTheEmptyHandDealsItself()
    {
        var table = Started("Karim");
        // As dealer the local player sees the distribute button.
        Assert.True(table.Me.distribute.activeSelf);
        table.Main.ExecuteDistribute();
        Expect("distribute", "Karim");

        // After this board update the turn comes back to the local player with no hand cards, and
        // the client sends distribute again without a button press.
        Reply("Karim", "updateBoard", "lastPlayer", -1, "turnsLeft", 2, "card1", new[] { 2, 4 });
        Reply("Karim", "newTurn", "turn", me);
        Expect("distribute", "Karim");
    }

    [Fact]
    public void ACardIsPlayedOnMyTurnAndAgainOnMyNextTurn()
    {
        var table = Dealt();
        Hand(table, 1).ExecutePlay();
        var played = Expect("playCard", "Karim");
        // Slot 1 holds the card dealt as card2, family 3 and value 7.
        Assert.Equal(new[] { 3, 7 }, new[] { played.Data.GetInt("family"), played.Data.GetInt("value") });

        // The new hand is {0,2} and {1,9}, so slot 0 now holds value 2, which the second play
        // checks.
        Reply("Karim", "updateCards", "player", me, "card1", new[] { 0, 2 }, "card2", new[] { 1, 9 });
        Reply("Karim", "newTurn", "turn", Omar);
        // Waiting for both the two-card hand and the fourth player's turn shows the update was
        // applied before the turn comes back.
        RunUntil(() => table.Me.Player.totalCards == 2 && table.Game4P.whoseTurn == Omar);
        Reply("Karim", "newTurn", "turn", me);
        RunUntil(() => table.Game4P.whoseTurn == me);
        Hand(table, 0).ExecutePlay();
        Assert.Equal(2, Expect("playCard", "Karim").Data.GetInt("value"));
    }

    [Fact]
    public void HandTableBadgesAndPointsFollowTheServer()
    {
        var table = Dealt();
        // Four cards then three: the second update empties the card4 slot, which the check below
        // expects.
        Reply("Karim", "updateCards", "player", me, "card1", new[] { 0, 2 }, "card2", new[] { 3, 7 }, "card3", new[] { 1, 9 }, "card4", new[] { 2, 0 });
        Reply("Karim", "updateCards", "player", me, "card1", new[] { 0, 2 }, "card2", new[] { 3, 7 }, "card3", new[] { 1, 9 });
        Reply("Karim", "updateBoard", "lastPlayer", opponent, "lastCard", new[] { 1, 7 }, "turnsLeft", 1, "card1", new[] { 2, 4 }, "card2", new[] { 1, 4 });
        Reply("Karim", "updateNbCards", "player", Nadia, "nbCards", 1, "hasRonda", false, "hasTringa", true);
        Reply("Karim", "updatePoints", "player", Nadia, "points", 1, "cardsWin", 1);
        RunUntil(() => table.Infos[3].points.text == "1 point");
        EngineHost.RunFrame();

        Assert.False(table.Me.card4.activeSelf);
        // The board holds the two cards of the last update, {2,4} and {1,4}, in that order.
        Assert.Equal(new[] { "3_05", "2_05" }, table.Board._cardsList.Select(c => ((CardView)c).cardSprite.spriteName));
        Assert.Equal(1, table.Game4P.turnsLeft);
        Assert.Contains("[f8ffaf]Ali a joué 10(2)", ChatLines(table));
        Assert.True(table.Infos[3].tringa.activeSelf);
        // After the turn Others[2] is seat 3, the third player; with nbCards 1 only the first back
        // stays shown.
        Assert.Equal(new[] { true, false }, new[] { table.Others[2].card1.activeSelf, table.Others[2].card2.activeSelf });
    }

    [Fact]
    public void EndOfRoundPanelNamesTheNextDealer()
    {
        var table = Dealt();
        // The turn field of endRound names the next dealer shown on the panel.
        Reply("Karim", "endRound", "turn", Omar);
        RunUntil(() => table.Game4P.state == GameState.EndRound);
        Assert.True(table.EndRound4P.gameObject.activeSelf);
        Assert.Equal("Omar doit distribuer", table.EndRound4P.label.text);
    }

    [Fact]
    public void EndOfGamePanelNamesTheWinner()
    {
        var table = Dealt();
        // The third player's points are set before endGame, and the panel names that player.
        Reply("Karim", "updatePoints", "player", Nadia, "points", 22, "cardsWin", 12);
        Reply("Karim", "endGame");
        RunUntil(() => table.Game4P.state == GameState.EndGame);
        Assert.True(table.EndGame4P.gameObject.activeSelf);
        Assert.Equal("Nadia a gagné !", table.EndGame4P.label.text);
    }

    [Fact]
    public void APlayerLeavingStopsTheGame()
    {
        var table = Dealt();
        Reply("Karim", "stop", "player", Omar);
        RunUntil(() => table.Game4P.state == GameState.Disrupted);
        Assert.True(table.OtherQuit4P.gameObject.activeSelf);
        // When the fourth player stops the game, the panel names the local player as winner, and
        // seat 1, which the turn gave to the fourth player, shows disconnected.
        Assert.Equal("Karim a gagné !", table.OtherQuit4P.label.text);
        Assert.False(table.Game4P.players.ElementAt(1).isConnected);
    }

    [Fact]
    public void APlayerLeavingBeforeTheStartFreesTheSeat()
    {
        var table = Seated();
        // With no start the seats keep the join order, so the third player sits in seat 2.
        Reply("Karim", "playerLeft", "player", Nadia);
        RunUntil(() => table.Infos[2].playerName.text == "");
        Assert.Equal(-1, table.Game4P.players.ElementAt(2).playerID);
    }

    [Fact]
    public void ChatLinesComeBackFromTheRoom()
    {
        var table = Seated();
        // The line appears only once it comes back from the room, not when it is submitted.
        table.Tchat.ExecutesubmitMessage("Salam");
        RunUntil(() => ChatLines(table).Contains("[b82b91]Karim: [000000]Salam"));
    }

    [Fact]
    public void LeavingTheTableGoesBackToTheLobby()
    {
        var table = Seated();
        table.Main.ExecuteQuitRoom();
        // Quitting the room leads to the lobby manager through the table's room-quit transition.
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);
    }

    [Fact]
    public void LoggingOutFromTheTableGoesBackToTheLoginScene()
    {
        var table = Seated();
        table.Main.ExecuteLogout();
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }
}
