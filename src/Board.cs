using UnityEngine;
using System.Collections;

/// <summary>
/// Example board that lays out loose cards as a centred row of prefab clones.
/// </summary>
public class Board : MonoBehaviour {

	public ArrayList cards;
	public Ronda2PlayersGame game;

	private ArrayList prefabs;
	public GameObject cardPrefab;

	// Use this for initialization
	public Board()
	{
		cards = new ArrayList();
		prefabs = new ArrayList();
	}


	public void ClearCards()
	{
		cards.Clear();
		for(int i=0; i < prefabs.Count; i++)
		{
			GameObject prefab = (GameObject)prefabs[i];
			prefab.SetActive( false );
			// Deactivating first hides the card this frame, because Destroy only takes effect at
			// the end of the frame.
			Destroy( prefab );
		}
		prefabs.Clear();
	}

	public void AddCard( Card c )
	{
		cards.Add( c );
		// index is 1-based and counts the clones made since ClearCards (a removed card's clone stays
		// hidden in the row), so each clone name "cardN" that removeCard looks up is unique.
		c.index = prefabs.Count + 1;

		GameObject cardClone = (GameObject) Instantiate( cardPrefab );
		cardClone.name = "card" + c.index;
		cardClone.transform.parent = this.transform;
		cardClone.transform.localPosition = new Vector3( (cards.Count*140)-(cards.Count*5), 0, 0 );
		cardClone.transform.localScale = new Vector3( 1, 1, 1 );
		
		cardClone.transform.FindChild( "family" ).GetComponent<UILabel>().text = c.family+"";
		cardClone.transform.FindChild( "value" ).GetComponent<UILabel>().text = c.value+"";

		prefabs.Add( cardClone );

		for(int i=0; i < prefabs.Count; i++)
		{
			cardClone = (GameObject)prefabs[i];
			// Spacing shrinks by 5 per card, so with four cards they sit 120 apart at 0, 120, 240
			// and 360.
			cardClone.transform.localPosition = new Vector3( (i*(140-cards.Count*5)), 0, 0 );
		}

		// The board is shifted left by half the last card's x to centre the row. Four cards put
		// the board at -180.
		this.transform.localPosition = new Vector3(-cardClone.transform.localPosition.x/2,0,0);
	}

	public void removeCard(Card c) {
		string objName = "card"+c.index;
		cards.Remove( c );
		Transform objT = this.transform.FindChild( objName );
		objT.gameObject.SetActive (false);
	}
}
