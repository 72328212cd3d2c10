/*
 * Plays the offline Ronda game through its views, from the login scene's creation form to the end
 * of a game. The helpers Open, Deal, Dealt, LastHand, Play, SetHand, SetBoard and SeedFor,
 * inherited here, set up a table and its cards. This file adds the form helpers, reading a seat's
 * visible hand, and PlayUntil, which runs frames and plays the human's first visible card whenever
 * it is the human's turn. Tests check dealing, turn order, the computer's choice, the human's
 * timer, announcements, the end of a round and of a game, and the game log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The offline game's jobs, played as a player does, from the login scene to the end of the game.</summary>
public class OfflineGameTests : OfflineTest
{
    /// <summary>
    /// Found by name on each use, so it reaches whichever WindowCreate the current scene holds.
    /// </summary>
    static WindowCreateView Form { get { return GameObject.Find("WindowCreate").GetComponent<WindowCreateView>(); } }

    /// <summary>Ticks the form's boxes (the complex box unticked means complex) and confirms.</summary>
    static void Choose(UIToggle players, bool complexTicked, UIToggle points)
    {
        players.value = true;
        Form.isComplex.value = complexTicked;
        points.value = true;
        // A frame runs between ticking and SetData so the toggled values are in place when the
        // form reads them.
        EngineHost.RunFrame();
        Form.SetData();
    }

    static GameObject[] Slots(OfflinePlayerView seat) { return new[] { seat.card1, seat.card2, seat.card3, seat.card4 }; }

    /// <summary>The values the seat's visible hand slots show.</summary>
    static int[] Shown(OfflinePlayerView seat)
    {
        // Hidden slots are skipped, so the length equals the number of cards shown in hand.
        return Slots(seat).Where(s => s.activeSelf).Select(s => s.GetComponent<OfflineCardView>().OfflineCard.value).ToArray();
    }

    /// <summary>Runs the game; on the human's turn the first card of the hand is clicked.</summary>
    void PlayUntil(System.Func<bool> done)
    {
        // Each frame advances 0.1 s, so 5000 frames bound the play to 500 s of game time.
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 5000, "not reached in 500 s of play");
            if (Game.whoseTurn == Player(0) && Player(0).GetTotalCards() > 0)
                Slots(scene.Seats[0]).First(s => s.activeSelf).GetComponent<OfflineCardView>().ExecutePlay();
            EngineHost.RunFrame(0.1f);
        }
    }

    [Fact]
    public void TheCreationFormSetsPlayersKindAndPointsOfTheOfflineGame()
    {
        EngineHost.LoadScene("Login");
        // check4 with the complex box unticked and check41 set four players, a complex game and 41
        // points in the controller's static settings.
        Choose(Form.check4, false, Form.check41);

        Assert.Equal(4, RondaOfflineGameManagerController.NB_PLAYERS);
        Assert.True(RondaOfflineGameManagerController.IS_COMPLEX);
        Assert.Equal(41, RondaOfflineGameManagerController.NB_POINTS);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void PlayOfflineOpensTheTableForTheChosenNumberOfPlayers(int players)
    {
        EngineHost.LoadScene("Login");
        // Ticking the complex box gives a simple game, which is why isComplex is false below.
        Choose(players == 2 ? Form.check2 : Form.check4, true, Form.check5);

        GameObject.Find("Main").GetComponent<LoginSceneView>().ExecutePlayOffline();
        // 0.04 s is enough for the offline scene to load.
        EngineHost.Run(0.04f);

        Assert.IsType<OfflineGameSceneManager>(GameManager.ActiveSceneManager);
        Assert.Equal(players, Game.players.Count);
        Assert.Equal(new[] { "Moi", "Ordi 1" }, OfflineScene.Last.Seats.Take(2).Select(s => s.playerName.text));
        Assert.Equal(5, Game.pointsToWin);
        Assert.False(Game.isComplex);
    }

    [Fact]
    public void TheTableOpensWithTheFirstSeatToDeal()
    {
        Open(4, true, 41);

        Assert.Equal(GameState.CanStart, Game.state);
        Assert.Equal(41, Game.pointsToWin);
        Assert.True(Game.isComplex);
        // At opening only the first seat has focus and the deal button, and the turn-waiting and
        // automatic-deal components sit on the game manager.
        Assert.True(scene.Seats[0].distribute.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, scene.Seats.Select(s => s.focus.activeSelf));
        Assert.Equal("Ordi 3", scene.Seats[3].playerName.text);
        Assert.NotNull(GameManager.Instance.GetComponent<RondaOfflineGameManagerController.WaitTurn>());
        Assert.NotNull(GameManager.Instance.GetComponent<RondaOfflineGameManagerController.AutoDistribute>());
    }

    [Fact]
    public void TheDistributeButtonDealsThreeCardsEachAndFourTableCardsOfDistinctValues()
    {
        Open(2);
        Deal();

        // Two players take 6 cards a deal: the 30 cards left over give 5 more deals, the count
        // shown.
        Assert.Equal("5", scene.Table.turnLeft.text);
        Assert.False(scene.Seats[0].distribute.activeSelf);
        foreach (var seat in scene.Seats) Assert.Equal(Values(seat.OfflinePlayer.cards.Where(c => c.isActive)), Shown(seat));
        foreach (var card in Slots(scene.Seats[0]).Take(3).Select(s => s.GetComponent<OfflineCardView>()))
            Assert.Equal(string.Format("{0}_{1:00}", card.OfflineCard.family, card.OfflineCard.value + (card.OfflineCard.value >= 8 ? 2 : 0)), card.cardSprite.spriteName);
        Assert.Equal(4, Values(Game.board.cards).Distinct().Count());
        Assert.Equal(4, scene.Board.container.transform.childCount);
        // 40 cards less 6 in hand and 4 on the table leaves 30.
        Assert.Equal(30, Game.deck.cards.Count);
        // After the deal, focus moves on to seat 1, which plays first.
        Assert.True(scene.Seats[1].focus.activeSelf);
    }

    [Fact]
    public void WhenEveryHandIsEmptyTheNextHandIsDealtAndTheDealsLeftCountDown()
    {
        Open(4);
        Deal();
        // Four players take 12 cards a deal: 40 less 12 and 4 on the table leaves 24, which is two
        // more deals.
        Assert.Equal("2", scene.Table.turnLeft.text);

        PlayUntil(() => Game.turnsLeft == 1);

        Assert.Equal("1", scene.Table.turnLeft.text);
        Assert.All(scene.Seats, seat => Assert.Equal(3, Shown(seat).Length));
        // After the second deal 24 less 12 leaves 12.
        Assert.Equal(12, Game.deck.cards.Count);
    }

    [Fact]
    public void ARondaAndATringaShowTheirBadgesAndTheTringaTakesTheirPoints()
    {
        Open(2);
        // The seed picks a deal in which seat 0 holds a ronda and seat 1 a tringa, as the badges
        // then confirm; seat 1 ends with 6 points and seat 0 with none.
        Deal(SeedFor(2, h => Held(h[0], 2) > 0 && Held(h[1], 3) > 0));

        Assert.True(scene.Seats[0].ronda.activeSelf);
        Assert.False(scene.Seats[0].tringa.activeSelf);
        Assert.True(scene.Seats[1].tringa.activeSelf);
        Assert.False(scene.Seats[1].ronda.activeSelf);
        Assert.Equal(new[] { 0, 6 }, new[] { Player(0).pointsFromRondaTringa, Player(1).pointsFromRondaTringa });
    }

    [Fact]
    public void TheHumanPlaysByClickingACardOnItsTurnOnly()
    {
        Open(2);
        Deal();
        var card = scene.Seats[0].card2.GetComponent<OfflineCardView>();
        card.ExecutePlay();
        // Seat 1 plays first, so the human's click is ignored and the hand keeps 3 cards.
        Assert.Equal(3, Player(0).GetTotalCards());
        // After 2.1 s the computer has played and the turn is back with the human.
        EngineHost.Run(2.1f);
        // The expected hand after card2 is played: the other values, in order.
        var others = Shown(scene.Seats[0]).Where((v, i) => i != 1).ToArray();
        var played = card.OfflineCard;

        card.ExecutePlay();
        EngineHost.RunFrame();

        Assert.Equal(others, Shown(scene.Seats[0]));
        // The log shows the displayed value, raised by 2 from 8 up as with the sprites.
        Assert.Equal("[f8ffaf]Moi a joué " + (played.value + (played.value >= 8 ? 2 : 0)) + "(" + played.family + ")", LogLines.Last());
        Assert.Same(Player(1), Game.whoseTurn);
    }

    [Fact]
    public void AnAnnouncementSlidesInAndFadesOutAfterTwoSeconds()
    {
        Dealt(new[] { new[] { 2 }, new[] { 8 } }, 8, 9);
        var label = scene.Table.announce;

        Play(1, 8);
        Assert.Equal("Missa", label.text);
        // The label starts 160 up, reaches 140 fully opaque after 0.5 s, and after two more
        // seconds sits at 120 with alpha 0.
        Assert.Equal(160f, label.transform.localPosition.y);
        EngineHost.Run(0.5f);
        Assert.Equal(140f, label.transform.localPosition.y);
        Assert.Equal(1f, label.alpha);
        EngineHost.Run(2f);

        Assert.Equal(120f, label.transform.localPosition.y);
        Assert.Equal(0f, label.alpha);
    }

    [Fact]
    public void AComputerSeatPlaysItsLowestCapturingCardAfterTwoSeconds()
    {
        // Seat 1 holds 9, 5 and 3 against a table of 3, 5 and 7; it plays 3, its lowest card that
        // captures, which leaves 9 and 5 in hand and 5 and 7 on the table.
        Dealt(new[] { new[] { 1, 2, 4 }, new[] { 9, 5, 3 }, new[] { 6, 6, 6 }, new[] { 6, 8, 10 } }, 3, 5, 7);

        // Nothing is played at 1.9 s, and by 2.1 s the computer has played.
        EngineHost.Run(1.9f);
        Assert.Equal(3, Player(1).GetTotalCards());
        EngineHost.Run(0.2f);

        Assert.Equal(new[] { 9, 5 }, Shown(scene.Seats[1]));
        Assert.Equal(new[] { 5, 7 }, Values(Game.board.cards));
        Assert.True(scene.Seats[2].focus.activeSelf);
    }

    [Fact]
    public void TheHumanTimerRunsDownAndPlaysACardAfterThirtySeconds()
    {
        Open(2);
        Deal();
        EngineHost.Run(2.1f);
        var timer = scene.Seats[0].timer;
        Assert.True(timer.gameObject.activeSelf);

        EngineHost.Run(15f);
        // Halfway through the 30 s the timer is about half full and no card has been played yet.
        Assert.InRange(timer.fillAmount, 0.45f, 0.55f);
        Assert.Equal(3, Player(0).GetTotalCards());
        EngineHost.Run(15f);

        // At 30 s one card is played for the human, the turn passes and the timer hides.
        Assert.Equal(2, Player(0).GetTotalCards());
        Assert.Same(Player(1), Game.whoseTurn);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void TurnsGoRoundTheTableInSeatOrder()
    {
        Open(4);
        Deal();
        var turns = new[] { Game.whoseTurn };
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Run(2.05f);
            turns = turns.Concat(new[] { Game.whoseTurn }).ToArray();
        }

        // Each computer turn takes about 2 s, so three of them bring the turn round to seat 0.
        Assert.Equal(new[] { 1, 2, 3, 0 }, turns.Select(p => Game.players.ToList().IndexOf(p)));
        Assert.Equal(new[] { true, false, false, false }, scene.Seats.Select(s => s.focus.activeSelf));
    }

    [Fact]
    public void TheRondaPointsAreAddedAtTheEndOfTheHand()
    {
        Open(2);
        // The seed gives seat 1 a ronda and seat 0 neither badge; the hands and table are then cut
        // to one card each, so the hand ends after two plays.
        Deal(SeedFor(2, h => Held(h[1], 2) > 0 && Held(h[0], 2) + Held(h[0], 3) == 0));
        SetHand(0, 7);
        SetHand(1, 9);
        SetBoard(1);

        Play(1, 9);
        Assert.Equal("0 points", scene.Seats[1].points.text);
        Play(0, 7);

        // Seat 1's ronda point is added only once the hand has ended.
        Assert.Equal("1 points", scene.Seats[1].points.text);
        Assert.Equal("0 points", scene.Seats[0].points.text);
    }

    [Fact]
    public void AtTheEndOfARoundThePanelNamesTheNextDealerWhoDealsTwoSecondsLater()
    {
        // A last hand of one card each, so the round ends after both seats play.
        LastHand(new[] { new[] { 4 }, new[] { 9 } }, 4);

        Play(1, 9);
        Play(0, 4);
        EngineHost.RunFrame();

        Assert.True(scene.EndRound.gameObject.activeSelf);
        Assert.Equal("Ordi 1 doit distribuer", scene.EndRound.label.text);
        Assert.Equal(new[] { "Moi", "Ordi 1" }, scene.EndRoundInfos.Select(i => i.playerName.text));
        Assert.Equal("0 points", scene.EndRoundInfos[0].points.text);
        Assert.True(scene.TopMenu.activeSelf);
        // Two seconds later the next round is dealt: 5 deals left, 3 cards each, 4 on the table,
        // and the human plays first.
        EngineHost.Run(2f);

        Assert.Equal("5", scene.Table.turnLeft.text);
        Assert.All(scene.Seats, seat => Assert.Equal(3, Shown(seat).Length));
        Assert.Equal(4, Game.board.cards.Count);
        Assert.Same(Player(0), Game.whoseTurn);
    }

    [Fact]
    public void TheNextDealerPressingDistributeBeforeTheAutomaticDealDealsOnce()
    {
        LastHand(new[] { new[] { 4 }, new[] { 9 } }, 4);
        // With seat 1 as this round's dealer, the next deal falls to the human, whose button then
        // appears.
        Game.whoDistributeRound = Player(1);
        Play(1, 9);
        Play(0, 4);
        EngineHost.RunFrame();
        Assert.True(scene.Seats[0].distribute.activeSelf);

        scene.Table.ExecuteDistribute();
        // Pressing the button and then letting the automatic deal's time pass still deals once: 30
        // cards left and 5 deals.
        EngineHost.Run(3f);

        Assert.Equal(30, Game.deck.cards.Count);
        Assert.Equal("5", scene.Table.turnLeft.text);
    }

    [Fact]
    public void TheEndOfTheGameShowsTheWinner()
    {
        LastHand(new[] { new[] { 2 }, new[] { 4 }, new[] { 6 }, new[] { 8 } }, 4, 9);
        // Seat 2 starts the last hand on 25 points and is named the winner when it ends.
        Player(2).points = 25;

        Play(1, 4);
        Play(2, 6);
        Play(3, 8);
        Play(0, 2);

        Assert.True(scene.EndGame.gameObject.activeSelf);
        Assert.False(scene.EndRound.gameObject.activeSelf);
        Assert.Equal("Ordi 2 a gagné !", scene.EndGame.label.text);
        Assert.Equal("Ordi 2 a gagné !", scene.Table.announce.text);
        Assert.Equal(1f, scene.Table.announce.alpha);
        Assert.True(scene.TopMenu.activeSelf);
    }

    [Fact]
    public void ANewGameClearsTheTableAndTheHumanDealsAgain()
    {
        LastHand(new[] { new[] { 4 }, new[] { 9, 3 } }, 4);
        // The human is on 25 points, and the end of this hand ends the game.
        Player(0).points = 25;
        Play(1, 9);
        Play(0, 4);
        Play(1, 3);
        Assert.Equal(GameState.EndGame, Game.state);

        scene.EndGame.ExecuteResetGame();
        EngineHost.RunFrame();

        Assert.Equal(new[] { "0 points", "0 points" }, scene.Seats.Select(s => s.points.text));
        Assert.Equal("0 cartes", scene.Seats[0].cardsWin.text);
        Assert.Empty(Game.board.cards);
        // After the reset all points and captured counts are zero, the table is empty and the
        // human deals again.
        Assert.True(scene.Seats[0].distribute.activeSelf);
        Deal();
        Assert.All(scene.Seats, seat => Assert.Equal(3, Shown(seat).Length));
    }

    [Fact]
    public void QuittingTheTableGoesBackToTheLoginScene()
    {
        EngineHost.LoadScene("Login");
        Choose(Form.check2, true, Form.check21);
        GameObject.Find("Main").GetComponent<LoginSceneView>().ExecutePlayOffline();
        EngineHost.Run(0.04f);
        scene = OfflineScene.Last;
        Deal();

        scene.Table.ExecuteQuitGame();
        // 3 s lets the quit finish and the login scene load.
        EngineHost.Run(3f);

        Assert.IsType<LoginSceneManager>(GameManager.ActiveSceneManager);
        // Unity's == compares true against null once an object is destroyed, which a plain null
        // check would miss.
        Assert.True(scene.Table == null);
        Assert.Null(GameManager.Instance.GetComponent<RondaOfflineGameManagerController.WaitTurn>());
        Assert.NotNull(Form);
    }

    [Fact]
    public void TheGameLogTellsThePlaysAndTheCaptures()
    {
        Dealt(new[] { new[] { 2 }, new[] { 8 } }, 8, 9, 2, 5);

        Play(1, 8);
        Play(0, 2);

        // Values from 8 up are logged 2 higher, with the family in brackets: Ordi 1's 8 takes the
        // table's 8 and the 9 after it, and the human's 2 takes the table's 2.
        Assert.Equal(new[] { "[f8ffaf]Ordi 1 a joué 10(1)", "[f8ffaf]Ordi 1 a ramassé : 10(4)11(4)10(1)", "[f8ffaf]Moi a joué 2(1)",
            "[f8ffaf]Moi a ramassé : 2(4)2(1)" }, LogLines);
    }

    /// <summary>
    /// Three players in a simple game take 9 cards a deal: 40 less 9 and 4 on the table leaves 27,
    /// which is three more deals.
    /// </summary>
    [Theory]
    [InlineData(2, false, 20, "5", 3, 4)]
    [InlineData(3, false, 13, "3", 3, 4)]
    [InlineData(4, true, 10, "2", 4, 0)]
    public void TwoThreeOrFourPlayersShareTheDeck(int players, bool complex, int cardLimit, string dealsLeft, int hand, int table)
    {
        Open(players, complex);
        Deal();

        Assert.Equal(cardLimit, Game.cardLimit);
        Assert.Equal(dealsLeft, scene.Table.turnLeft.text);
        Assert.All(scene.Seats, seat => Assert.Equal(hand, Shown(seat).Length));
        Assert.Equal(table, Game.board.cards.Count);
    }

    [Fact]
    public void TheLastPartialDealOfAComplexGameShowsTheHumanHand()
    {
        Open(3, true);
        Deal();
        PlayUntil(() => Game.deck.cards.Count == 0 && Player(0).GetTotalCards() > 0);
        // The last deal of a complex three-player game may not fill every hand, so the human's
        // visible slots must match the cards actually held.
        Assert.Equal(Player(0).GetTotalCards(), Shown(scene.Seats[0]).Length);
    }
}
