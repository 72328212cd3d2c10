/*
 * Plays a card from an offline player's hand, but only on that player's turn. A fresh board copy
 * with the same family and value goes to the board controller. The hand card is marked inactive
 * and off the board, a chat line reports the play, and the game manager ends the turn.
 */
using Invert.MVVM;
using UnityEngine;

public class OfflinePlayerController : OfflinePlayerControllerBase
{
    private OfflineCardViewModel boardCard;

    public override void InitializeOfflinePlayer(OfflinePlayerViewModel offlinePlayer)
    {
    }

    public override void PlayCard(OfflinePlayerViewModel offlinePlayer, OfflineCardViewModel c)
    {
        base.PlayCard(offlinePlayer, c);
        // A play outside the player's turn is ignored, after the base call has already run.
        if (RondaOfflineGameManagerController.RondaOfflineGameManager.whoseTurn != offlinePlayer) return;

        // The board gets its own view model, so deactivating the hand card leaves the table copy
        // unchanged.
        boardCard = new OfflineCardViewModel();
        boardCard.family = c.family;
        boardCard.value = c.value;
        boardCard.isActive = true;
        boardCard.isOnBoard = true;

        c.isOnBoard = false;
        c.isActive = false;

        RondaOfflineGameManagerController.OfflineBoardController.ReceiveCardFromPlayer(offlinePlayer, boardCard);

        int realValue = c.value;
        // Values 8 to 10 are printed as 10 to 12, the same as the board's chat lines.
        if (c.value >= 8)
        {
            realValue += 2;
        }
        RondaOfflineGameManagerController.OfflineTchatController.AddMessage("\n[f8ffaf]" + offlinePlayer.playerName + Localization.Get("PlayerPlayed") + realValue + "(" + c.family + ")");

        RondaOfflineGameManagerController.HandleEndTurn();

    }


}
