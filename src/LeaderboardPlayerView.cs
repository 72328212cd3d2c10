/*
 * Shows one leaderboard entry by writing each bound property change into its labels and avatar
 * sprite; the base class calls these handlers for username, points, position and avatar index.
 */
using UnityEngine;
public class LeaderboardPlayerView : LeaderboardPlayerViewViewBase
{
	public UILabel username;
	public UILabel points;
	public UILabel rank;
	public UI2DSprite avatar;

	public override void positionChanged (int value)
	{
		base.positionChanged (value);
		rank.text = value + "";
	}

	public override void pointsChanged (int value)
	{
		base.pointsChanged (value);
		points.text = value + " points";
	}

	public override void usernameChanged (string value)
	{
		base.usernameChanged (value);
		username.text = value;
	}

	public override void avatarIndexChanged (int value)
	{
		base.avatarIndexChanged (value);
		// The avatar sprite is optional, and the index change is ignored without it; otherwise the
		// sprite is loaded from Resources by name, for example avatar_4 for index 4.
		if (avatar != null)
			avatar.sprite2D = Resources.Load ("avatar_" + value, typeof(Sprite)) as Sprite;
	}
}
