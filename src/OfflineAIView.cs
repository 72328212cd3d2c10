/*
 * Offline player view for the computer side, holding three card slot objects set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
public class OfflineAIView : OfflineAIViewViewBase
{
	public GameObject card1;
	public GameObject card2;
	public GameObject card3;

	private List<GameObject> cards;
}
