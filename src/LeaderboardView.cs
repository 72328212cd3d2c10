/*
 * Keeps the grid laid out as player entry views come and go: the base list is updated first, then
 * the grid is repositioned.
 */
using UnityEngine;
public class LeaderboardView : LeaderboardViewViewBase
{
	public UIGrid grid;

	public override void playersAdded (LeaderboardPlayerViewBase item)
	{
		base.playersAdded (item);
		// Each new entry is reset to unit scale before the grid lays it out.
		item.transform.localScale = new Vector3 (1,1,1);
		grid.Reposition ();
	}

	public override void playersRemoved (LeaderboardPlayerViewBase item)
	{
		base.playersRemoved (item);
		grid.Reposition ();
	}

	public override void top3Added (LeaderboardPlayerViewBase item)
	{
		base.top3Added (item);
	}
}
