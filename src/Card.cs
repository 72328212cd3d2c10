/*
 * Plain card record with a family and value; Board.AddCard sets index to name the card's on-screen
 * clone.
 */
using UnityEngine;

public class Card {

	public int family;
	public int value;
	public int index;

	public Card (int f, int v) {
		family = f;
		value = v;
	}
	
}
