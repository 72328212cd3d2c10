/*
 * Shows the game-over panel while the state is Disrupted, titled with the first disconnected
 * player's name and the localized left text.
 */
using UnityEngine;
using System.Linq;


public class OtherQuitGame : OtherQuitGameViewBase
{

	public UILabel titleLabel;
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
		ShowHideMenu.Show2();

		// Stops at the first disconnected player; if there is none, the title keeps its previous
		// text.
		for(int i = 0; i < RondaGameManager.players.Count;i++){
			if(RondaGameManager.players.ElementAt (i).isConnected == false){
				titleLabel.text= RondaGameManager.players.ElementAt (i).playerName + Localization.Get("PlayerLeft");
				break;
			}
		}
		label.text="Fin de la partie";
	}

	public override void stateChanged (GameState value)
	{
		base.stateChanged (value);

		if (value == GameState.Disrupted) {
			this.Show ();
		} else {
			this.Hide ();
		}
	}
}
