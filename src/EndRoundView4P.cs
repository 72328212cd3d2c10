/*
 * Shows the end-of-round panel only on the EndRound state and names the player whose ID matches
 * Ronda4PGameManager.whoseTurn as dealer.
 */
using Invert.uFrameEditor.Runtime;
using Ronda4PModel.Client;
using System.Linq;

public class EndRoundView4P : EndRoundView4PViewBase
{
    public UILabel label;

    public EndRoundView4P()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        PlayerViewModel playerWhoDeals = null;
        for (int i = 0; i < Ronda4PGameManager.players.Count; i++)
        {
            // The loop does not stop on a match, so with duplicate IDs the last matching player is
            // used.
            if (Ronda4PGameManager.players.ElementAt(i).playerID == Ronda4PGameManager.whoseTurn)
            {
                playerWhoDeals = Ronda4PGameManager.players.ElementAt(i);
            }
        }
        // With no match the label keeps its previous text.
        if (playerWhoDeals != null)
            label.text = playerWhoDeals.playerName + " doit distribuer";
    }

    public override void stateChanged(GameState value)
    {
        base.stateChanged(value);

        if (value == GameState.EndRound)
        {
            Show();
        }
        else Hide();
    }
}
