/*
 * Shows this panel only when the state becomes Disrupted, naming a winner; otherwise it stays
 * hidden.
 */
using Invert.uFrameEditor.Runtime;
using Ronda4PModel.Client;
using System.Linq;

public class OtherQuitGame4P : OtherQuitGame4PViewBase
{
    
    public UILabel label;

    public OtherQuitGame4P()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The winner shown is always the first entry in the player list, whatever the points.
        label.text = Ronda4PGameManager.players.ElementAt(0).playerName + " a gagné !";
    }

    public override void stateChanged(GameState value)
    {
        base.stateChanged(value);

        if (value == GameState.Disrupted)
        {
            Show();
        }
        else Hide();
    }
}
