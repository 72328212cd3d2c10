/*
 * Shows the bound number of turns left as plain text in a label.
 */
using UnityEngine;


public class TurnsLeft : TurnsLeftViewBase
{

	public UILabel label;

	public override void turnsLeftChanged (int value)
	{
		base.turnsLeftChanged (value);

		label.text = "" + value + "";
	}
}
