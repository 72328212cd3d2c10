/*
 * Holds the cards on the table in an offline game and settles captures as players drop cards.
 * ReceiveCardFromPlayer compares each new card with the previous one to track combos. When the
 * chain breaks, it pays combo points, pending captured cards and sweep points to _lastWinner. It
 * then captures every table card of equal value plus any run of values above it, or lays the card
 * on the table. Captured cards and sweep points wait in tempCards and tempPoints until the next
 * break or HandleNewTurn. GiveAllToLastWinner hands the remaining table cards to the last
 * capturer.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Invert.MVVM;

public class OfflineBoardController : OfflineBoardControllerBase
{
    /// <summary>
    /// Table cards picked for capture by the current card; rebuilt on each ReceiveCardFromPlayer.
    /// </summary>
    public List<OfflineCardViewModel> cardsToRemove;
    /// <summary>
    /// Captured cards not yet credited; they move into _lastWinner.cardsWin at the next payout.
    /// </summary>
    public List<OfflineCardViewModel> tempCards;
    private OfflineBoardViewModel _vm;
    private OfflinePlayerViewModel _lastToReceivePoints;
    /// <summary>
    /// The player who made the latest capture or combo match, and who receives the pending cards
    /// and points.
    /// </summary>
    private OfflinePlayerViewModel _lastWinner;
    public OfflinePlayerViewModel _lastPlayer;
    /// <summary>
    /// The previous card dropped this turn; set to null by HandleNewTurn, so the first card of a
    /// turn never continues a combo.
    /// </summary>
    public OfflineCardViewModel _lastCardPlayed;
    /// <summary>
    /// Consecutive plays that match the previous value; a combo of 1, 2 or 3 pays 1, 5 or 10
    /// points.
    /// </summary>
    public int combo = 0;
    /// <summary>
    /// Pending sweep points; each capture that empties the table adds 1.
    /// </summary>
    public int tempPoints = 0;

    public override void InitializeOfflineBoard(OfflineBoardViewModel offlineBoard)
    {
        _vm = offlineBoard;
        cardsToRemove = new List<OfflineCardViewModel>();
        tempCards = new List<OfflineCardViewModel>();
    }

    public void AddCard(OfflineCardViewModel c)
    {
        _vm.cards.Add(c);
    }

    public void RemoveCard(OfflineCardViewModel c)
    {
        _vm.cards.Remove(c);
    }

    /// <summary>
    /// Settles the pending combo, captured cards and sweep points for _lastWinner, then resets the
    /// turn state. Example: combo 2, tempPoints 1 and three tempCards give _lastWinner 6 points and
    /// three cards.
    /// </summary>
    public void HandleNewTurn()
    {
        if (combo != 0 && _lastWinner != null)
        {
            if (combo == 1)
            {
                _lastWinner.points += 1;
                RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Bouahed");
                // Setting an empty string first makes the property change even when the same
                // announcement repeats.
                RondaOfflineGameManagerController._vm.announce = string.Empty;
                RondaOfflineGameManagerController._vm.announce = "Bouahed";
            }
            if (combo == 2)
            {
                _lastWinner.points += 5;
                RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Bkhamsa");
                RondaOfflineGameManagerController._vm.announce = string.Empty;
                RondaOfflineGameManagerController._vm.announce = "Bkhamsa";
            }
            if (combo == 3)
            {
                _lastWinner.points += 10;
                RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Baachra");
                RondaOfflineGameManagerController._vm.announce = string.Empty;
                RondaOfflineGameManagerController._vm.announce = "Baachra";
            }
        }
        string cardsString = string.Empty;
        if (_lastWinner != null)
        {
            cardsString = "\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerGotCards");
        }
        // tempCards only gains cards after _lastWinner has been set, so _lastWinner is non-null
        // whenever this loop runs.
        for (int i = 0; i < tempCards.Count; i++)
        {
            OfflineCardViewModel tc = tempCards.ElementAt(i);
            _lastWinner.cardsWin.Add(tc);
            int realValue = tc.value;
            // Values 8 to 10 are printed as 10 to 12; for example, value 9 prints as 11.
            if (tc.value >= 8)
            {
                realValue += 2;
            }
            cardsString += realValue + "(" + tc.family + ")";
        }
        if (_lastWinner != null && tempCards.Count > 0)
        {
            RondaOfflineGameManagerController.OfflineTchatController.AddMessage(cardsString);
        }
        if (_lastWinner != null)
        {
            _lastWinner.points += tempPoints;
        }

        tempCards.Clear();
        _lastToReceivePoints = _lastWinner;
        tempPoints = 0;
        combo = 0;
        // Clearing the last card stops the next turn's first card from continuing this combo.
        _lastCardPlayed = null;
    }

    /// <summary>
    /// Handles one card dropped by from; OfflinePlayerController passes a new board copy of the
    /// hand card.
    /// </summary>
    public void ReceiveCardFromPlayer(OfflinePlayerViewModel from, OfflineCardViewModel c)
    {
        bool isBaachra = false;
        _lastPlayer = from;
        // A card of the same value as the previous one continues the chain. combo rises and is
        // announced now, but its points wait until the chain breaks. Example: three equal values
        // in a row reach combo 2, which pays 5 points at the next break.
        if (_lastCardPlayed != null && c.value == _lastCardPlayed.value)
        {
            _lastWinner = from;
            combo += 1;
            isBaachra = true;
            if (combo != 0 && _lastWinner != null)
            {
                if (combo == 1)
                {
                    RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Bouahed");
                    RondaOfflineGameManagerController._vm.announce = string.Empty;
                    RondaOfflineGameManagerController._vm.announce = "Bouahed";
                }
                if (combo == 2)
                {
                    RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Bkhamsa");
                    RondaOfflineGameManagerController._vm.announce = string.Empty;
                    RondaOfflineGameManagerController._vm.announce = "Bkhamsa";
                }
                if (combo == 3)
                {
                    RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Baachra");
                    RondaOfflineGameManagerController._vm.announce = string.Empty;
                    RondaOfflineGameManagerController._vm.announce = "Baachra";
                }
            }
        }
        else
        {
            // A different value breaks the chain. It pays out the combo, pending cards and sweep
            // points as HandleNewTurn does, without repeating the combo announcement.
            if (combo != 0 && _lastWinner != null)
            {
                if (combo == 1)
                {
                    _lastWinner.points += 1;
                }
                if (combo == 2)
                {
                    _lastWinner.points += 5;
                }
                if (combo == 3)
                {
                    _lastWinner.points += 10;
                }
            }
            string cardsString = string.Empty;
            if (_lastWinner != null)
            {
                cardsString = "\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerGotCards");
            }
            for (int i = 0; i < tempCards.Count; i++)
            {
                OfflineCardViewModel tc = tempCards.ElementAt(i);
                _lastWinner.cardsWin.Add(tc);
                int realValue = tc.value;
                if (tc.value >= 8)
                {
                    realValue += 2;
                }
                cardsString += realValue + "(" + tc.family + ")";
            }
            if (_lastWinner != null && tempCards.Count > 0)
            {
                RondaOfflineGameManagerController.OfflineTchatController.AddMessage(cardsString);
            }
            if (_lastWinner != null)
            {
                _lastWinner.points += tempPoints;
            }

            tempCards.Clear();
            _lastToReceivePoints = _lastWinner;
            tempPoints = 0;
            combo = 0;
        }

        _lastCardPlayed = c;

        // A fresh list for each card, so captures from an earlier play are never reused.
        cardsToRemove = new List<OfflineCardViewModel>();
        // A capture needs at least one table card of the same value; CheckFollow then adds the run
        // above it. Example: playing 4 onto a table of 4, 5, 6 and 9 captures 4, 5 and 6 and
        // leaves 9.
        if (CheckForDuplicates(c) > 0)
        {
            _lastWinner = from;
            CheckFollow(c);
            for (int i = 0; i < cardsToRemove.Count; i++)
            {
                OfflineCardViewModel tc = cardsToRemove.ElementAt(i);
                tempCards.Add(tc);
                RemoveCard(tc);
            }
            tempCards.Add(c);
            // Emptying the table with a capture scores 1 sweep point.
            if (_vm.cards.Count == 0)
            {
                tempPoints += 1;
            }
        }
        else
        {
            // A card that matches the previous one, when that card is no longer on the table,
            // joins the pending captures instead of being laid down.
            if (isBaachra)
            {
                tempCards.Add(c);
                if (_vm.cards.Count == 0)
                {
                    tempPoints += 1;
                }
            }
            else
            {
                AddCard(c);
            }
        }
        // The table can only be empty here after a capture or combo path, and both set
        // _lastWinner, so its name is available.
        if (_vm.cards.Count == 0)
        {
            RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + _lastWinner.playerName + Localization.Get("PlayerDo") + "Missa");
            RondaOfflineGameManagerController._vm.announce = string.Empty;
            RondaOfflineGameManagerController._vm.announce = "Missa";
        }
    }

    /// <summary>
    /// Adds every table card with the same value to cardsToRemove and returns how many it added.
    /// </summary>
    private int CheckForDuplicates(OfflineCardViewModel c)
    {
        int count = 0;
        for (int i = 0; i < _vm.cards.Count; i++)
        {
            if (_vm.cards.ElementAt(i).value == c.value)
            {
                cardsToRemove.Add(_vm.cards.ElementAt(i));
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Recursively adds table cards whose value is one above c, following the run upward until a
    /// value is missing.
    /// </summary>
    private void CheckFollow(OfflineCardViewModel c)
    {
        for (int i = 0; i < _vm.cards.Count; i++)
        {
            if (_vm.cards.ElementAt(i).value == c.value + 1)
            {
                cardsToRemove.Add(_vm.cards.ElementAt(i));
                CheckFollow(_vm.cards.ElementAt(i));
            }
        }
    }

    /// <summary>
    /// Moves the remaining table cards into _lastWinner's won cards and empties the table;
    /// _lastWinner has to be set whenever the table still holds cards.
    /// </summary>
    public void GiveAllToLastWinner()
    {
        for (int i = 0; i < _vm.cards.Count; i++)
        {
            _lastWinner.cardsWin.Add(_vm.cards.ElementAt(i));
        }
        _vm.cards.Clear();
    }
}
