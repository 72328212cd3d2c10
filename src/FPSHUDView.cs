/*
 * Shows the game-over label only while the game state is Done, and writes the kill count into the
 * kills label as "Kills: N".
 */
using UnityEngine;

public class FPSHUDView : FPSHUDViewViewBase
{
    public GUIText _GameOverLabel;
    public GUIText _TotalKillsLabel;

    public override void StateChanged (FPSGameState value)
    {
        _GameOverLabel.gameObject.SetActive(value == FPSGameState.Done);
    }

    public override void KillsChanged (int value)
    {
        _TotalKillsLabel.text = string.Format("Kills: {0}", value);
    }
}
