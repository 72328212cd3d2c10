/*
 * Shows the end-of-round panel while the bound state is EndRound and names the player who must
 * deal next.
 */
using UnityEngine;
using System.Linq;


public class EndRoundView : EndRoundViewViewBase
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
		ShowHideMenu.Show2();
		PlayerViewModel playerWhoDeals = null;
		// The dealer is the player whose playerID equals whoseTurn; with no match the label keeps
		// its old text, and with several matches the last one wins.
		for(int i = 0; i < RondaGameManager.players.Count;i++){
			if(RondaGameManager.players.ElementAt (i).playerID == RondaGameManager.whoseTurn){
				playerWhoDeals = RondaGameManager.players.ElementAt (i);
			}

		}
		if(playerWhoDeals != null)
			label.text=""+playerWhoDeals.playerName+" doit distribuer";
	}

	/// <summary>
	/// Every state other than EndRound hides this panel.
	/// </summary>
	public override void stateChanged (GameState value)
	{
		base.stateChanged (value);


		if (value == GameState.EndRound) {
			this.Show ();
		} else {
			this.Hide ();
		}
	}
}
