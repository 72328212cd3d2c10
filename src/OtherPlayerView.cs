/*
 * Shows another player's hand as four fixed card slots and fetches that player's rank from the
 * server. Awake fills the slot list in the order card1 to card4, and both cardsAdded and
 * totalCardsChanged index into that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System.Linq;


public class OtherPlayerView : OtherPlayerViewViewBase
{

	public GameObject card1;
	public GameObject card2;
	public GameObject card3;
	public GameObject card4;

	private bool _isRankUpdated = false;

	private List<GameObject> _aCards = new List<GameObject>();

	public override void Awake()
	{
		base.Awake();
		_aCards.Add(card1);
		_aCards.Add(card2);
		_aCards.Add(card3);
		_aCards.Add(card4);
	}

	public override void cardsAdded (CardViewBase item)
	{
		base.cardsAdded (item);

		Debug.Log ("+++++++++ cardsAdded = "+item);

		// The nth card of Player.cards goes into slot n-1, so the third card fills card3, and
		// cards past the fourth get no slot. This assumes Player.cards already counts the new
		// card.
		if(Player.cards.Count <= _aCards.Count){
			_aCards.ElementAt (Player.cards.Count - 1).GetComponent<CardView>().Card = item.Card;
		}

	}

	public override void avatarIndexChanged (int value)
	{
		base.avatarIndexChanged (value);


	}

	public override void totalCardsChanged (int value)
	{
		base.totalCardsChanged (value);
		// Hides all four slots, then shows the first value of them, so 2 shows card1 and card2;
		// value must stay within 0 to 4.
		for(int i = 0;i < 4;i++){
			_aCards[i].SetActive(false);
		}
		for(int i = 0; i < value;i++){
			_aCards[i].SetActive(true);
		}
	}

	void Update ()
	{

		// The rank is requested once per player: the flag blocks repeats until playerID turns
		// negative, which clears the rank and rearms the request.
		if(!_isRankUpdated && !string.IsNullOrEmpty(Player.playerName) && Player.playerID >= 0 ){

			string WWWURL = SFSManagerController.HOST+"get-player-rank.php?username="+WWW.EscapeURL(Player.playerName);
			WWW www = new WWW(WWWURL);

			StartCoroutine(WaitForRequestRank(www));
			Debug.Log ("WWW url = " + WWWURL);
			Debug.Log ("Player.playerName = " + Player.playerName);
			_isRankUpdated = true;
		}
		else if(Player.playerID < 0){
			Player.rank = string.Empty;
			_isRankUpdated = false;
		}
	}

	IEnumerator WaitForRequestRank(WWW www)
	{
		yield return www;

		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			
			JSONNode node = JSON.Parse(www.text);
			Debug.Log("WWW node[0] = " + node[0]["rank"].Value);
			// Expects a JSON array whose first element holds a rank field; on error the rank is
			// left unchanged and is not requested again.
			Player.rank = node[0]["rank"].Value;
		} else 
		{
			Debug.Log("WWW Error: "+ www.error);
		}  
	}

}
