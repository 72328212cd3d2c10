/*
 * Runs an offline Ronda card game: it deals hands, scores ronda and tringa holdings, passes turns
 * and decides when a round or the whole game ends. All game state lives in the shared view model
 * _vm, which the nested WaitTurn and AutoDistribute components reach through their parent
 * reference. Control cycles from HandleDistribute to NextTurn, which starts a timed Wait coroutine
 * that plays a card. HandleEndTurn then passes the turn, triggers a redeal through NextTurn, or
 * closes the round. Between rounds, NextRound schedules a delayed HandleDistribute while
 * RestartGame rebuilds the deck. InitializeRondaOfflineGameManager must run first, because it
 * creates both helper components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RondaOfflineGameManagerController : RondaOfflineGameManagerControllerBase
{
    /// <summary>
    /// Game settings are held statically until initialization, where NB_POINTS and IS_COMPLEX are
    /// copied into the view model, so later changes to them do not reach a game already set up.
    /// </summary>
    public static int NB_PLAYERS;
    public static bool IS_COMPLEX;
    public static int NB_POINTS;

    public RondaOfflineGameManagerViewModel _vm;
    private WaitTurn _waitTurn;
    private AutoDistribute _autoDistribute;

    /// <summary>
    /// True while a Wait coroutine is pending on _waitTurn; NextTurn uses it to stop the previous
    /// timer, and Wait clears it when it fires.
    /// </summary>
    public bool isRunning = false;
    /// <summary>
    /// True while a Distribute coroutine is pending on _autoDistribute; it is cleared when that
    /// coroutine fires or when NextTurn or QuitGame cancels it.
    /// </summary>
    public bool isRunningAutoDistribute = false;


    public override void InitializeRondaOfflineGameManager(RondaOfflineGameManagerViewModel rondaOfflineGameManager)
    {
        // The helpers are added to the GameManager object so they can run coroutines; QuitGame
        // destroys them, which also ends any pending coroutine.
        _waitTurn = GameManager.Instance.gameObject.AddComponent<WaitTurn>();
        _autoDistribute = GameManager.Instance.gameObject.AddComponent<AutoDistribute>();
        _waitTurn.parent = this;
        _autoDistribute.parent = this;
        _vm = rondaOfflineGameManager;
        _vm.firstTurn = true;
        _vm.state = GameState.CanStart;
        _vm.pointsToWin = NB_POINTS;
        _vm.isComplex = IS_COMPLEX;
    }

    public override void Distribute()
    {
        base.Distribute();

        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();
        OfflineDeckController.GenerateDeck();

        // Threshold of captured cards per player count; in HandleEndTurn each captured card beyond
        // it earns one point.
        if (_vm.players.Count == 2)
            _vm.cardLimit = 20;
        else if (_vm.players.Count == 3)
            _vm.cardLimit = 13;
        else
            _vm.cardLimit = 10;

        if (!_vm.isComplex)
        {
            // Number of deals in the round. Classic mode deals 3 cards each after setting 4 aside
            // for the board, e.g. 40 cards and 2 players give (40-4)/6 = 6. Complex mode deals 4
            // each and rounds up, e.g. 40 cards and 3 players give ceil(3.33) = 4.
            _vm.turnsLeft = (int)Mathf.Floor((_vm.deck.cards.Count - 4) / (_vm.players.Count * 3));
        }
        else
        {
            _vm.turnsLeft = (int)Mathf.Ceil(_vm.deck.cards.Count / (_vm.players.Count * 4f));
        }
        // The first seat distributes, so dealing and the first turn begin with the next seat.
        _vm.whoDistributeRound = _vm.players.ElementAt(0);

        HandleDistribute();
    }

    /// <summary>
    /// Prepares the next round but keeps points: the deck is fresh, captured piles are emptied,
    /// firstTurn is set again and turnsLeft is recomputed.
    /// </summary>
    public void RestartGame()
    {
        OfflineDeckController.GenerateDeck();
        _vm.state = GameState.Playing;
        _vm.firstTurn = true;
        for (int i = 0; i < _vm.players.Count; i++)
        {
            _vm.players.ElementAt(i).cardsWin.Clear();
        }

        if (!_vm.isComplex)
        {
            _vm.turnsLeft = (int)Mathf.Floor((_vm.deck.cards.Count - 4) / (_vm.players.Count * 3));
        }
        else
        {
            _vm.turnsLeft = (int)Mathf.Ceil(_vm.deck.cards.Count / (_vm.players.Count * 4f));
        }
    }

    /// <summary>
    /// Full reset for a new game. Unlike RestartGame, it also zeroes points, clears the board and
    /// announcement, deactivates every hand card and gives the deal back to the first player.
    /// </summary>
    public override void ResetGame()
    {
        base.ResetGame();
        OfflineDeckController.GenerateDeck();
        _vm.state = GameState.Playing;
        _vm.firstTurn = true;
        _vm.announce = String.Empty;
        _vm.board.cards.Clear();
        for (int i = 0; i < _vm.players.Count; i++)
        {
            OfflinePlayerViewModel player = _vm.players.ElementAt(i);
            player.points = 0;
            for (int j = 0; j < player.cards.Count; j++)
            {
                player.cards.ElementAt(j).isActive = false;
                player.cards.ElementAt(j).isOnBoard = false;
            }
            player.cardsWin.Clear();
        }

        if (!_vm.isComplex)
        {
            _vm.turnsLeft = (int)Mathf.Floor((_vm.deck.cards.Count - 4) / (_vm.players.Count * 3));
        }
        else
        {
            _vm.turnsLeft = (int)Mathf.Ceil(_vm.deck.cards.Count / (_vm.players.Count * 4f));
        }
        _vm.whoDistributeRound = _vm.players.ElementAt(0);
        _vm.whoseTurn = _vm.whoDistributeRound;
    }

    public override void QuitGame()
    {
        // Destroying the helpers cancels any pending Wait or Distribute coroutine, so no delayed
        // turn or deal fires after quitting.
        Destroy(_waitTurn);
        Destroy(_autoDistribute);
        for (int i = 0; i < _vm.players.Count; i++)
        {
            // Only the first four hand slots are reset, which is the most that one deal fills.
            for (int j = 0; j < 4; j++)
            {
                _vm.players.ElementAt(i).cards.ElementAt(j).isActive = false;
                _vm.players.ElementAt(i).cards.ElementAt(j).isOnBoard = false;
            }
            _vm.players.ElementAt(i).cardsWin.Clear();
        }
        if (isRunningAutoDistribute)
        {
            _autoDistribute.StopCoroutine("Distribute");
            isRunningAutoDistribute = false;
        }
        base.QuitGame();
    }

    public void NextRound()
    {
        // Passes the deal to the next seat, wrapping to index 0, and makes that player the one to
        // act.
        int nextPlayer = _vm.players.ToList().IndexOf(_vm.whoDistributeRound) + 1;
        if (nextPlayer >= _vm.players.Count)
            nextPlayer = 0;
        _vm.whoDistributeRound = _vm.players.ElementAt(nextPlayer);
        _vm.whoseTurn = _vm.whoDistributeRound;
        // A pending deal is replaced; the new Distribute coroutine calls HandleDistribute after 2
        // seconds, by which time HandleEndTurn has run RestartGame.
        if(isRunningAutoDistribute)
            _autoDistribute.StopCoroutine("Distribute");
        Debug.Log(_autoDistribute);
        if (_vm.whoseTurn.isAI)
            _autoDistribute.StartCoroutine("Distribute", 2f);
        else
            _autoDistribute.StartCoroutine("Distribute", 2f);

        isRunningAutoDistribute = true;
    }

    public void NextTurn()
    {
        // Advances to the next seat, wrapping after the last player.
        int nextPlayer = _vm.players.ToList().IndexOf(_vm.whoseTurn) + 1;
        if (nextPlayer >= _vm.players.Count)
            nextPlayer = 0;
        _vm.whoseTurn = _vm.players.ElementAt(nextPlayer);
        // An empty hand for the next player triggers a fresh deal. During the opening deal,
        // HandleDistribute calls NextTurn before clearing firstTurn, so this check is skipped
        // there and the deal is not repeated.
        if(_vm.whoseTurn.GetTotalCards() == 0 && !_vm.firstTurn)
            HandleDistribute();
        // Only one turn timer runs at a time; a pending automatic deal is also cancelled because
        // the turn has moved on.
        if(isRunning)
            _waitTurn.StopCoroutine("Wait");
        if(isRunningAutoDistribute)
        {
            _autoDistribute.StopCoroutine("Distribute");
            isRunningAutoDistribute = false;
        }
        Debug.Log(_waitTurn);
        // After the delay, Wait plays a card for the current player: an AI acts after 2 seconds,
        // while a human gets 30 seconds before a random card is played.
        if (_vm.whoseTurn.isAI)
            _waitTurn.StartCoroutine("Wait", 2f);
        else
            _waitTurn.StartCoroutine("Wait", 30f);

        isRunning = true;
    }

    /// <summary>
    /// Deals one hand to every player and scores ronda and tringa holdings; on the opening deal it
    /// also lays the board and starts the first turn.
    /// </summary>
    public void HandleDistribute()
    {
        _vm.turnsLeft--;
        _vm.state = GameState.Playing;
        int actualRonda = -1;
        int equalRondaWinner = -1;
        int rondaTringaPoints = 0;
        // Cards dealt per player: 3 in classic mode, 4 in complex mode.
        int nbLoops = 3;
        if (_vm.isComplex)
        {
            nbLoops = 4;
        }
        // Dealing starts at the seat after the distributor. With 3 players and the distributor at
        // index 2, start wraps to 0 and k runs 0, 1, 2; with the distributor at 0, k runs 1, 2, 0.
        int start = _vm.players.ToList().IndexOf(_vm.whoDistributeRound) + 1;
        Debug.Log("start = " + start);
        if(start >= _vm.players.Count)
            start = 0;
        // Pass i overwrites hand slot i of each player instead of adding cards, so every card list
        // needs at least nbLoops slots. Dealing stops early once the deck is empty.
        for (int i = 0; i < nbLoops; i++)
        {
            for (int j = start; j < _vm.players.Count + start; j++)
            {
                int k = j % _vm.players.Count;
                OfflineCardViewModel dealtCard = OfflineDeckController.GetRandomCard();
                _vm.players.ElementAt(k).cards.ElementAt(i).family = dealtCard.family;
                _vm.players.ElementAt(k).cards.ElementAt(i).value = dealtCard.value;
                _vm.players.ElementAt(k).cards.ElementAt(i).isActive = true;
                _vm.players.ElementAt(k).cards.ElementAt(i).isOnBoard = false;
                if (OfflineDeckController.GetCount() == 0)
                    break;
            }
            if (OfflineDeckController.GetCount() == 0)
                break;
        }
        // Builds a shared pot in which each tringa adds 5, each hasRonda2 holding adds 2 and each
        // ronda adds 1, while actualRonda tracks the best holder. A tringa beats any ronda and a
        // higher tringaValue beats a lower one; among rondas the higher rondaValue leads, and an
        // equal value is recorded in equalRondaWinner.
        for (int m = 0; m < _vm.players.Count; m++)
        {
            _vm.players.ElementAt(m).pointsFromRondaTringa = 0;
            _vm.players.ElementAt(m).CheckForRondaTringa();
            if (_vm.players.ElementAt(m).hasTringa == true)
            {
                rondaTringaPoints += 5;
                equalRondaWinner = -1;
                if (actualRonda == -1)
                {
                    actualRonda = m;
                }
                else
                {
                    if (_vm.players.ElementAt(actualRonda).hasTringa == true && _vm.players.ElementAt(m).tringaValue > _vm.players.ElementAt(actualRonda).tringaValue)
                        actualRonda = m;
                    else if (_vm.players.ElementAt(actualRonda).hasTringa == false)
                        actualRonda = m;
                }
            }
            else if (_vm.players.ElementAt(m).hasRonda2 == true)
            {
                rondaTringaPoints += 2;
                if (actualRonda == -1)
                {
                    actualRonda = m;
                }
                else
                {
                    // Once a tringa leads, a ronda only adds to the pot.
                    if (_vm.players.ElementAt(actualRonda).hasTringa == true)
                        continue;
                    if (_vm.players.ElementAt(m).rondaValue > _vm.players.ElementAt(actualRonda).rondaValue)
                    {
                        actualRonda = m;
                        equalRondaWinner = -1;
                    }
                    else if (_vm.players.ElementAt(m).rondaValue == _vm.players.ElementAt(actualRonda).rondaValue)
                        equalRondaWinner = m;
                }
            }
            else if (_vm.players.ElementAt(m).hasRonda == true)
            {
                rondaTringaPoints += 1;
                if (actualRonda == -1)
                {
                    actualRonda = m;
                }
                else
                {
                    if (_vm.players.ElementAt(actualRonda).hasTringa == true)
                        continue;
                    if (_vm.players.ElementAt(m).rondaValue > _vm.players.ElementAt(actualRonda).rondaValue)
                    {
                        actualRonda = m;
                        equalRondaWinner = -1;
                    }
                    else if (_vm.players.ElementAt(m).rondaValue == _vm.players.ElementAt(actualRonda).rondaValue)
                        equalRondaWinner = m;
                }
            }
        }
        // A tie splits the pot by integer division: a pot of 2 from two equal rondas gives 1 each,
        // and a pot of 3 also gives 1 each.
        if (equalRondaWinner != -1)
        {
            _vm.players.ElementAt(actualRonda).pointsFromRondaTringa = Mathf.FloorToInt(rondaTringaPoints / 2);
            _vm.players.ElementAt(equalRondaWinner).pointsFromRondaTringa = Mathf.FloorToInt(rondaTringaPoints / 2);
        }
        else if (actualRonda != -1)
        {
            // Otherwise the single leader takes the whole pot, e.g. one tringa plus one ronda
            // gives the tringa holder 6. These points are only banked by HandleEndTurn once all
            // hands are empty.
            _vm.players.ElementAt(actualRonda).pointsFromRondaTringa = rondaTringaPoints;
        }

        // On the opening deal, classic mode puts four distinct cards on the board and the first
        // turn starts; later deals only notify the board controller.
        if (_vm.firstTurn == true)
        {
            if (!_vm.isComplex)
            {
                for (int p = 0; p < 4; p++)
                {
                    _vm.board.cards.Add(OfflineDeckController.getUniqueNextCard(_vm.board.cards));
                }
            }
            NextTurn();
        }
        else
        {
            OfflineBoardController.HandleNewTurn();
        }
        _vm.firstTurn = false;
    }

    /// <summary>
    /// When every hand is empty, the points from this deal's ronda and tringa are banked. If the
    /// deck is empty too, the round ends; otherwise control falls through to NextTurn, which
    /// redeals because the next player has no cards.
    /// </summary>
    public void HandleEndTurn()
    {
        int nbCards = 0;

        for (int i = 0; i < _vm.players.Count; i++)
        {
            nbCards += _vm.players.ElementAt(i).GetTotalCards();
        }

        if (nbCards == 0)
        {
            for (int i = 0; i < _vm.players.Count; i++)
            {
                if(_vm.players.ElementAt(i).pointsFromRondaTringa > 0)
                _vm.players.ElementAt(i).points += _vm.players.ElementAt(i).pointsFromRondaTringa;
            }

            int cards4Players = 0;
            if(RondaOfflineGameManager.isComplex)
            {
                cards4Players = _vm.players.Count * 4;
            }
            else
            {
                cards4Players = _vm.players.Count * 3;
            }
            if(_vm.deck.cards.Count <= 0)
            {
                OfflineBoardController.HandleNewTurn();
                // Leftover board cards go to the last capturer before counting. Each card captured
                // above cardLimit scores one point, e.g. 24 captured with a limit of 20 gives 4.
                OfflineBoardController.GiveAllToLastWinner();
                for (int i = 0; i < _vm.players.Count; i++)
                {
                    if (_vm.players.ElementAt(i).cardsWin.Count > _vm.cardLimit)
                    {
                        _vm.players.ElementAt(i).points += _vm.players.ElementAt(i).cardsWin.Count - _vm.cardLimit;
                    }
                }
                // The winner is the highest scorer at or above pointsToWin; on equal scores the
                // earlier seat stays, because only a strictly greater score replaces it.
                _vm.winner = null;
                for (int i = 0; i < _vm.players.Count; i++)
                {
                    if (_vm.players.ElementAt(i).points >= _vm.pointsToWin)
                    {
                        if (_vm.winner == null || _vm.players.ElementAt(i).points > _vm.winner.points)
                            _vm.winner = _vm.players.ElementAt(i);
                    }
                }
                if (_vm.winner != null)
                {
                    _vm.state = GameState.EndGame;
                    return;
                }
                else
                {
                    // With no winner, the deal passes on and the deck is rebuilt; the delayed deal
                    // from NextRound then opens the next round with firstTurn set.
                    NextRound();
                    _vm.state = GameState.EndRound;
                    RestartGame();
                    return;
                }
            }
        }
        NextTurn();
    }




    /// <summary>
    /// Runs the delayed deal scheduled by NextRound. It is started and stopped by the name
    /// "Distribute", which Unity needs in order to stop a coroutine started from a string.
    /// </summary>
    public class AutoDistribute : MonoBehaviour
    {
        public RondaOfflineGameManagerController parent;

        private IEnumerator Distribute(float time)
        {
            yield return new WaitForSeconds(time);
            parent.isRunningAutoDistribute = false;
            parent.HandleDistribute();
        }
    }

    /// <summary>
    /// Turn timer coroutine that NextTurn starts and stops by the name "Wait".
    /// </summary>
    public class WaitTurn : MonoBehaviour
    {
        public RondaOfflineGameManagerController parent;

        private IEnumerator Wait(float time)
        {
            yield return new WaitForSeconds(time);
            parent.isRunning = false;
            // Nothing is played if the current player's hand is already empty.
            if (parent._vm.whoseTurn.GetTotalCards() == 0)
                yield break;
            int index = -1;
            if (parent._vm.whoseTurn.isAI == true)
            {
                // For an AI, indexDouble is the lowest-valued active hand card matching any board
                // card. indexCombo, the last active card matching the card just played, takes
                // precedence over it; if neither is found, a random active card is used.
                int indexDouble = -1;
                int indexCombo = -1;
                for (int i = 0; i < parent._vm.board.cards.Count; i++)
                {
                    for (int j = 0; j < parent._vm.whoseTurn.cards.Count; j++)
                    {
                        if (parent._vm.board.cards.ElementAt(i).value == parent._vm.whoseTurn.cards.ElementAt(j).value)
                        {
                            if (indexDouble == -1 || parent._vm.whoseTurn.cards.ElementAt(j).value < parent._vm.whoseTurn.cards.ElementAt(indexDouble).value)
                            {
                                if (parent._vm.whoseTurn.cards.ElementAt(j).isActive == true)
                                    indexDouble = j;
                            }
                        }
                    }
                }
                OfflineCardViewModel lastCard = parent.OfflineBoardController._lastCardPlayed;
                if (lastCard == null)
                    indexCombo = -1;
                else
                {
                    for (int i = 0; i < parent._vm.whoseTurn.cards.Count; i++)
                    {
                        if (parent._vm.whoseTurn.cards.ElementAt(i).value == lastCard.value)
                            if (parent._vm.whoseTurn.cards.ElementAt(i).isActive == true)
                                indexCombo = i;
                    }
                }
                if (indexDouble >= 0)
                    index = indexDouble;
                if (indexCombo >= 0)
                    index = indexCombo;
                if (index < 0)
                {
                    // Draws again until it lands on an active slot.
                    index = UnityEngine.Random.Range(0, parent._vm.whoseTurn.cards.Count);
                    while (!parent._vm.whoseTurn.cards.ElementAt(index).isActive)
                    {
                        index = UnityEngine.Random.Range(0, parent._vm.whoseTurn.cards.Count);
                    }
                }
            }
            else
            {
                // When a human lets the timer run out, a random active card is played for them.
                index = UnityEngine.Random.Range(0, parent._vm.whoseTurn.cards.Count);
                while (!parent._vm.whoseTurn.cards.ElementAt(index).isActive)
                {
                    index = UnityEngine.Random.Range(0, parent._vm.whoseTurn.cards.Count);
                }
            }
            var card = parent._vm.whoseTurn.cards.ElementAt(index);
            // The chosen card goes through the player's controller as a PlayCard command.
            parent._vm.whoseTurn.Controller.ExecuteCommand(parent._vm.whoseTurn.PlayCard, card);
        }
    }
}
