/*
 * End-of-game panel that hides itself in Start. Each time it is enabled and a winner exists, it
 * writes the winner's name and the localized win message into its own label and into the Announces
 * label, which it moves into view and makes fully opaque.
 */
using UnityEngine;
public class RondaOfflineGameEndGameView : RondaOfflineGameEndGameViewViewBase
{
	public UILabel label;

	public override void Start()
	{
		base.Start();
		gameObject.SetActive(false);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if(RondaOfflineGameManager.winner != null)
		{
			label.text = RondaOfflineGameManager.winner.playerName + Localization.Get("PlayerWin");
			// Looked up by name on each enable, so the scene needs an object called Announces with
			// a UILabel.
			UILabel announces = GameObject.Find("Announces").GetComponent<UILabel>();
			announces.text = RondaOfflineGameManager.winner.playerName + Localization.Get("PlayerWin");
			announces.gameObject.transform.localPosition = new Vector3(0,140,0);
			announces.alpha = 1;
		}
	}

	public override void stateChanged (GameState value)
	{
		base.stateChanged (value);
	}
}
