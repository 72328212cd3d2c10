/*
 * Drives the offline match screen. At Start, the first player gets the turn. Turn-count changes
 * update a label, and the end-of-round and end-of-game states show the matching panel. Each
 * announcement is animated: it slides down and fades in, holds, then slides and fades out.
 */
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
#pragma warning disable 414, 168
public class RondaOfflineGameManagerView : RondaOfflineGameManagerViewViewBase {
    public GameObject endRound;

    public GameObject endGame;

    public UILabel turnLeft;

    public UILabel announce;

    /// <summary>
    /// Tweened announcement alpha, copied to the label by animate on each tween update.
    /// </summary>
    public float a;
    public override void Start()
    {
        base.Start();
        // ElementAt(0) needs at least one player in the collection by the time Start runs.
        RondaOfflineGameManager.whoseTurn =  RondaOfflineGameManager.players.ElementAt(0);
    }

    public override void playersAdded(OfflinePlayerViewBase item)
    {
        base.playersAdded(item);
    }

    public override void turnsLeftChanged(int value)
    {
        base.turnsLeftChanged(value);
        turnLeft.text = value+"";
    }

    public override void gameStartedChanged(bool value)
    {
        base.gameStartedChanged(value);
    }

    public override void stateChanged(GameState value)
    {
        base.stateChanged(value);
        Debug.Log("GameState = "+value);
        // Each end state activates its own panel and hides the other, so only one is visible.
        // Other states leave both panels as they are.
        if (value == GameState.EndRound) {
            endRound.SetActive(true);
            endGame.SetActive(false);
            ShowHideMenu.Show2();
        } else if (value == GameState.EndGame) {
            endGame.SetActive(true);
            endRound.SetActive(false);
            ShowHideMenu.Show2();
        }
    }

    public override void ExecuteResetGame()
    {
       base.ExecuteResetGame();
    }

    void animate()
    {
        announce.alpha = a;
    }

    public override void announceChanged(string value)
    {
        base.announceChanged(value);
        // The label restarts at y = 160 with alpha 0 for every new announcement.
        announce.text = value;
        announce.gameObject.transform.localPosition = new Vector3(0, 160, 0);
        announce.alpha = 0;

        // Killing tweens on the label transform and on this object cancels a previous
        // announcement's delayed fade-out, which would otherwise hide the new text.
        HOTween.Kill(announce.gameObject.transform);
        HOTween.Kill(this);
        // The label moves 160 → 140 while a rises 0 → 1 over 0.4 s. After a 2 s delay it moves on
        // to 120 while a returns to 0.
        HOTween.To(announce.gameObject.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0, 140, 0)).Ease(EaseType.EaseOutQuad));
        HOTween.To(this, 0.4f, new TweenParms().Prop("a", 1).Ease(EaseType.EaseOutQuad).OnUpdate(animate));
        HOTween.To(announce.gameObject.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0, 120, 0)).Ease(EaseType.EaseOutQuad).Delay(2f));
        HOTween.To(this, 0.4f, new TweenParms().Prop("a", 0).Ease(EaseType.EaseOutQuad).OnUpdate(animate).Delay(2f));
    }
}
