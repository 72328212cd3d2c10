/*
 * End-of-round panel hidden in Start; each time it is enabled, it names the player whose turn it
 * is as the one to deal next.
 */
using UnityEngine;
public class RondaOfflineGameEndRoundView : RondaOfflineGameEndRoundViewViewBase
{
	public UILabel label;

	public override void Awake()
	{
		base.Awake ();
	}

	public override void Start()
	{
		base.Start();
		gameObject.SetActive(false);
	}

	public override void turnsLeftChanged (int value)
	{
		base.turnsLeftChanged (value);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// With no current turn, the label keeps its previous text.
		if(RondaOfflineGameManager.whoseTurn != null)
			label.text = RondaOfflineGameManager.whoseTurn.playerName + " doit distribuer";
	}

	public override void stateChanged (GameState value)
	{
		base.stateChanged (value);
	}
}
