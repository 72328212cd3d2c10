/*
 * Exercises the offline Ronda rules by letting a real deal run, then overwriting hands and table
 * cards on the view models. It then plays cards through each seat's controller and checks
 * captures, points, scene labels and game log lines. Table2P and LastHand build on
 * OfflineTest.Dealt. The award cases instead search for a random seed whose first deal already
 * holds the wanted hands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of the offline game, on hands and tables set up in the view models.</summary>
public class OfflineRulesTests : OfflineTest
{
    /// <summary>A 2-player table just dealt: the computer (seat 1) plays first.</summary>
    void Table2P(int[] human, int[] computer, params int[] board) { Dealt(new[] { human, computer }, board); }

    [Fact]
    public void ACardTakesTheEqualCardsAndTheUpwardRunElseStaysOnTheTable()
    {
        // Seat 1, the computer, opens with 3 or 6. The table offers a 3 followed by the run 4, 5;
        // the 7 breaks that run.
        Table2P(new[] { 1, 6 }, new[] { 3, 6 }, 3, 4, 5, 7, 9);

        // The 3 takes the table's 3, then 4 and 5 upward, and stops at 7, so only 7 and 9 remain.
        Play(1, 3);
        Assert.Equal(new[] { 7, 9 }, Values(Game.board.cards));
        Play(0, 1);
        // A frame runs before the scene is checked, so the labels and the board container reflect
        // the last play.
        EngineHost.RunFrame();

        Assert.Equal(new[] { 3, 4, 5, 3 }, Values(Player(1).cardsWin));
        Assert.Equal("4 cartes", scene.Seats[1].cardsWin.text);
        Assert.Equal(new[] { 7, 9, 1 }, Values(Game.board.cards));
        Assert.Equal(3, scene.Board.container.transform.childCount);
        // Each captured card logs as value(family): the table cards carry family 4 from SetBoard,
        // and the played 3 carries family 1 from its first hand slot.
        Assert.Contains("[f8ffaf]Ordi 1 a ramassé : 3(4)4(4)5(4)3(1)", LogLines);
    }

    [Fact]
    public void EmptyingTheTableIsAMissaWorthOnePoint()
    {
        // The computer's 8 takes the 8 and then the 9 in its run, which leaves the table empty.
        Table2P(new[] { 2, 7 }, new[] { 8, 1 }, 8, 9);

        Play(1, 8);
        Assert.Empty(Game.board.cards);
        Assert.Equal("Missa", scene.Table.announce.text);
        Assert.Contains("[f8ffaf]Ordi 1 fait Missa", LogLines);
        // Points are asserted only after the human's reply.
        Play(0, 2);

        Assert.Equal(1, Player(1).points);
        Assert.Equal("1 points", scene.Seats[1].points.text);
        Assert.Equal(0, Player(0).points);
    }

    /// <summary>
    /// matches counts the 4s played after the computer's opening 4; the seat that plays the last
    /// one is the payee, at 1, 5 or 10 points.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, "Bouahed")]
    [InlineData(2, 1, 5, "Bkhamsa")]
    [InlineData(3, 0, 10, "Baachra")]
    public void CardsMatchingThePreviousOnePayTheLastMatcherWhenTheRunBreaks(int matches, int payee, int points, string combo)
    {
        // The table's 2 matches nothing, so the computer's opening 4 stays on the table to be
        // matched.
        Table2P(new[] { 4, 4, 9 }, new[] { 4, 4, 9 }, 2);

        Play(1, 4);
        // Even steps are the human's and odd steps the computer's, alternating after the computer
        // opened.
        for (int i = 0; i < matches; i++) Play(i % 2 == 0 ? 0 : 1, 4);
        Assert.Equal(combo, scene.Table.announce.text);
        Assert.Contains("[f8ffaf]" + Player(payee).playerName + " fait " + combo, LogLines);
        // The combo is announced at once, but its points wait for the run to break.
        Assert.Equal(0, Player(payee).points);
        // After an odd number of matches the human played last, so the computer is next; its 9
        // breaks the run.
        Play(matches % 2 == 1 ? 1 : 0, 9);

        Assert.Equal(points, Player(payee).points);
        Assert.Equal(0, Player(1 - payee).points);
        Assert.Equal(matches + 1, Player(payee).cardsWin.Count);
    }

    [Theory]
    [InlineData(new[] { 5, 2, 5 }, true, false, 5, false, -1)]
    [InlineData(new[] { 5, 9, 5, 9 }, true, true, 9, false, -1)]
    [InlineData(new[] { 7, 7, 7 }, false, false, -1, true, 7)]
    [InlineData(new[] { 1, 2, 3 }, false, false, -1, false, -1)]
    [InlineData(new[] { 1, 6, -6 }, false, false, -1, false, -1)]
    public void AHandHoldsARondaTwoRondasOrATringa(int[] hand, bool ronda, bool ronda2, int rondaValue, bool tringa, int tringaValue)
    {
        // A negative value is a slot that this deal left empty, still holding that card of the previous hand.
        var player = new OfflinePlayerViewModel();
        // The absolute value is the card, and the sign only sets isActive; the last row checks
        // that an inactive 6 does not pair with an active one.
        foreach (int v in hand) player.cards.Add(new OfflineCardViewModel { value = Math.Abs(v), isActive = v > 0 });

        player.CheckForRondaTringa();

        // Comparing all five fields in one array reports them together when any one differs.
        Assert.Equal(new object[] { ronda, ronda2, rondaValue, tringa, tringaValue },
            new object[] { player.hasRonda, player.hasRonda2, player.rondaValue, player.hasTringa, player.tringaValue });
    }

    static bool Plain(int[][] hands, params int[] holders)
    {
        // True when every seat outside holders has no Ronda and no Tringa, because Held returns 0
        // when none is found.
        return Enumerable.Range(0, hands.Length).All(i => holders.Contains(i) || Held(hands[i], 2) + Held(hands[i], 3) == 0);
    }

    public static IEnumerable<object[]> Awards()
    {
        // Each case pairs a test on the four first-deal hands with the expected
        // pointsFromRondaTringa by seat. The totals fit a Ronda at 1 and a Tringa at 5: 6 = 5 + 1,
        // 10 = 5 + 5, 3 = 1 + 1 + 1 and 7 = 5 + 1 + 1.
        Func<int[][], bool> oneRonda = h => Held(h[0], 2) > 0 && Plain(h, 0);
        Func<int[][], bool> higherRonda = h => Held(h[1], 2) > 0 && Held(h[3], 2) > Held(h[1], 2) && Plain(h, 1, 3);
        Func<int[][], bool> tringaOverRonda = h => Held(h[0], 2) > 0 && Held(h[2], 3) > 0 && Plain(h, 0, 2);
        Func<int[][], bool> higherTringa = h => Held(h[1], 3) > Held(h[2], 3) && Held(h[2], 3) > 0 && Plain(h, 1, 2);
        Func<int[][], bool> equalRondas = h => Held(h[0], 2) > 0 && Held(h[1], 2) == Held(h[0], 2) && Plain(h, 0, 1);
        // n picks a Ronda (2) or a Tringa (3) for seat 2, and its card value must exceed seat 0's
        // Ronda value.
        Func<int, Func<int[][], bool>> afterEqual = n => h => Held(h[0], 2) > 0 && Held(h[1], 2) == Held(h[0], 2) && Held(h[2], n) > Held(h[0], 2) && Plain(h, 0, 1, 2);
        yield return new object[] { "one Ronda", false, oneRonda, new[] { 1, 0, 0, 0 } };
        yield return new object[] { "the higher of two Rondas", false, higherRonda, new[] { 0, 0, 0, 2 } };
        yield return new object[] { "a Tringa over a Ronda", false, tringaOverRonda, new[] { 0, 0, 6, 0 } };
        yield return new object[] { "the higher of two Tringas", true, higherTringa, new[] { 0, 10, 0, 0 } };
        yield return new object[] { "two equal Rondas share", false, equalRondas, new[] { 1, 1, 0, 0 } };
        yield return new object[] { "a higher Ronda after two equal ones", false, afterEqual(2), new[] { 0, 0, 3, 0 } };
        yield return new object[] { "a Tringa after two equal Rondas", false, afterEqual(3), new[] { 0, 0, 7, 0 } };
    }

    /// <summary>The best Ronda or Tringa of the deal takes the value of all those announced; equal Rondas share it.</summary>
    [Theory]
    [MemberData(nameof(Awards))]
    public void TheBestRondaOrTringaTakesThePointsOfAll(string deal, bool complex, Func<int[][], bool> hands, int[] expected)
    {
        Open(4, complex);
        // SeedFor replays the deal in FirstHands, with 4-card hands when complex, so the seed only
        // fits if that replay matches the real distribution order.
        Deal(SeedFor(4, hands, complex));

        Assert.True(expected.SequenceEqual(Enumerable.Range(0, 4).Select(i => Player(i).pointsFromRondaTringa)), deal);
    }

    /// <summary>The last hand of a round on a 2-player table; the human holds these points and captured cards.</summary>
    void LastHand(int humanPoints, int humanCards, int[] human, int[] computer, params int[] board)
    {
        LastHand(new[] { human, computer }, board);
        Player(0).points = humanPoints;
        // Placeholder captured cards of value 1 only raise the count.
        for (int i = 0; i < humanCards; i++) Player(0).cardsWin.Add(new OfflineCardViewModel { value = 1 });
    }

    [Fact]
    public void AtTheEndOfARoundEachCardPastTheLimitIsAPointTheLastCaptureIncluded()
    {
        // The computer's 9 stays on the table. The human's 4 takes the table's 4, and the last
        // capture also gets the leftover 9. That makes 19 + 2 + 1 = 22 cards, and 2 points puts
        // the limit at 20.
        LastHand(0, 19, new[] { 4 }, new[] { 9 }, 4);

        Play(1, 9);
        Play(0, 4);

        Assert.Equal(2, Player(0).points);
        Assert.Equal(0, Player(1).points);
        Assert.True(scene.EndRound.gameObject.activeSelf);
    }

    [Fact]
    public void TheGameIsWonByTheHighestScoreReachingThePointsToWin()
    {
        // The computer's 6 stays. The human's 4 then takes 4, 5 and 6 in an upward run, giving 23
        // cards and 3 points, so 20 + 3 = 23.
        LastHand(20, 20, new[] { 4 }, new[] { 6 }, 4, 5);
        // The computer already stands at 21, the default points to win, yet the human's higher 23
        // wins.
        Player(1).points = 21;

        Play(1, 6);
        Play(0, 4);

        Assert.Equal(GameState.EndGame, Game.state);
        Assert.Same(Player(0), Game.winner);
    }
}
