/*
 * Shows the end-of-game panel when the bound game state becomes EndGame and hides it for every
 * other state. Show picks a winner from RondaGameManager.players, then writes the winner's name
 * with the localized win text into both the shared Announces label and this panel's label.
 */
using UnityEngine;
using System.Linq;


public class EndGameView : EndGameViewViewBase
{

	public UILabel label;

	public override void Start ()
	{
		base.Start ();

		this.Hide ();
	}

	public void Hide(){
		this.gameObject.SetActive (false);
		if (RondaGameManager.state == GameState.Playing) {
			ShowHideMenu.Hide2 ();
		}
	}

	public void Show(){
		this.gameObject.SetActive (true);
		PlayerViewModel	winner = RondaGameManager.players.ElementAt (0);
		ShowHideMenu.Show2();
		// The scan starts at index 1 against index 0, and >= lets later players win ties, so
		// points 10, 15, 15 in EndGame end on the third player.
		for(int i = 1; i < RondaGameManager.players.Count;i++){
			if((RondaGameManager.players.ElementAt (i).points >= winner.points && RondaGameManager.state == GameState.EndGame)
				|| RondaGameManager.players.ElementAt (i).points >= winner.points && RondaGameManager.players.ElementAt (i).isConnected){
				winner = RondaGameManager.players.ElementAt (i);
			}
		}


		UILabel announceLabel = GameObject.Find ("Announces").GetComponent<UILabel>();
		announceLabel.text = winner.playerName + Localization.Get("PlayerWin");
		announceLabel.gameObject.transform.localPosition = new Vector3 (0,140,0);
		announceLabel.alpha = 1.0f;

		if(winner != null)
			label.text=""+winner.playerName+Localization.Get("PlayerWin");
	}

	public override void stateChanged (GameState value)
	{
		base.stateChanged (value);
		if (value == GameState.EndGame) {			
			this.Show ();
		} else {
			this.Hide ();
		}
	}
}
