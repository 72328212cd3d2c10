/*
 * Shows the end-of-game panel only when the state becomes EndGame, hiding it otherwise, and writes
 * the winner chosen from the shared player list in Ronda4PGameManager.
 */
using Invert.uFrameEditor.Runtime;
using Ronda4PModel.Client;
using System.Linq;

public class EndGameView4P : EndGameView4PViewBase
{
    public UILabel label;

    public EndGameView4P()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Starts from the first player, so an empty list throws here.
        PlayerViewModel winningplayer = Ronda4PGameManager.players.ElementAt(0);

        for (int i = 1; i < Ronda4PGameManager.players.Count; i++)
        {
            // A later player replaces the current pick on equal or higher points if the manager's
            // state is EndGame or that player is connected; ties go to the later player, so points
            // 3, 5, 5 pick the third.
            if ((Ronda4PGameManager.players.ElementAt(i).points >= winningplayer.points && Ronda4PGameManager.state == GameState.EndGame) || (Ronda4PGameManager.players.ElementAt(i).points >= winningplayer.points && Ronda4PGameManager.players.ElementAt(i).isConnected))
            {
                winningplayer = Ronda4PGameManager.players.ElementAt(i);
            }
        }
        if (winningplayer != null)
        {
            label.text = winningplayer.playerName + " a gagné !";
        }
    }

    public override void stateChanged(GameState value)
    {
        base.stateChanged(value);

        if (value == GameState.EndGame)
        {
            Show();
        }
        else Hide();
    }
}
