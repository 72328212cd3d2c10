/*
 * Shows chat text by clearing the list on every change, then adding the whole value back as one
 * entry per newline-separated line.
 */
using UnityEngine;
using System;
using System.Linq;
public class OfflineTchatView : OfflineTchatViewViewBase
{
	public UITextList textList;

	public override void textChanged (string value)
	{
		base.textChanged (value);

		textList.Clear();
		string[] lines = value.Split ('\n');
		for (int i = 0; i < lines.Count (); i++)
			textList.Add (lines [i]);
	}
}
