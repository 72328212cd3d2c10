/*
 * Clears the first-turn flag each time distribution executes and otherwise defers to its base.
 */
using UnityEngine;
#pragma warning disable 414, 168
public class Ronda4PGameManagerView : Ronda4PGameManagerViewViewBase {
    public override void playersAdded(PlayerViewBase item)
    {
        base.playersAdded(item);
    }

    public override void ExecuteDistribute()
    {
        // The flag is cleared before the base distribution runs.
        Ronda4PGameManager.isFirstTurn = false;
        base.ExecuteDistribute();
    }

    public override void ExecuteStartRound()
    {
        base.ExecuteStartRound();
    }
}
