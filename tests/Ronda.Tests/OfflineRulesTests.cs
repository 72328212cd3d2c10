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
        Table2P(new[] { 1, 6 }, new[] { 3, 6 }, 3, 4, 5, 7, 9);

        Play(1, 3);
        Assert.Equal(new[] { 7, 9 }, Values(Game.board.cards));
        Play(0, 1);
        EngineHost.RunFrame();

        Assert.Equal(new[] { 3, 4, 5, 3 }, Values(Player(1).cardsWin));
        Assert.Equal("4 cartes", scene.Seats[1].cardsWin.text);
        Assert.Equal(new[] { 7, 9, 1 }, Values(Game.board.cards));
        Assert.Equal(3, scene.Board.container.transform.childCount);
        Assert.Contains("[f8ffaf]Ordi 1 a ramassé : 3(4)4(4)5(4)3(1)", LogLines);
    }

    [Fact]
    public void EmptyingTheTableIsAMissaWorthOnePoint()
    {
        Table2P(new[] { 2, 7 }, new[] { 8, 1 }, 8, 9);

        Play(1, 8);
        Assert.Empty(Game.board.cards);
        Assert.Equal("Missa", scene.Table.announce.text);
        Assert.Contains("[f8ffaf]Ordi 1 fait Missa", LogLines);
        Play(0, 2);

        Assert.Equal(1, Player(1).points);
        Assert.Equal("1 points", scene.Seats[1].points.text);
        Assert.Equal(0, Player(0).points);
    }

    [Theory]
    [InlineData(1, 0, 1, "Bouahed")]
    [InlineData(2, 1, 5, "Bkhamsa")]
    [InlineData(3, 0, 10, "Baachra")]
    public void CardsMatchingThePreviousOnePayTheLastMatcherWhenTheRunBreaks(int matches, int payee, int points, string combo)
    {
        Table2P(new[] { 4, 4, 9 }, new[] { 4, 4, 9 }, 2);

        Play(1, 4);
        for (int i = 0; i < matches; i++) Play(i % 2 == 0 ? 0 : 1, 4);
        Assert.Equal(combo, scene.Table.announce.text);
        Assert.Contains("[f8ffaf]" + Player(payee).playerName + " fait " + combo, LogLines);
        Assert.Equal(0, Player(payee).points);
        Play(matches % 2 == 1 ? 1 : 0, 9);

        Assert.Equal(points, Player(payee).points);
        Assert.Equal(0, Player(1 - payee).points);
        Assert.Equal(matches + 1, Player(payee).cardsWin.Count);
    }

}
