/*
 * Shows a player's name, avatar and points on the end-of-round panel. Start reads the name and
 * avatar once, and later changes to avatar index and points keep them current.
 */
using UnityEngine;
public class OfflineEndRoundPlayerInfo : OfflineEndRoundPlayerInfoViewBase
{
	public UILabel points;
	public UILabel playerName;
	public UI2DSprite avatar;

	public OfflineEndRoundPlayerInfo()
	{
		
	}

	public override void Start()
	{
		base.Start();
		playerName.text = this.OfflinePlayer.playerName;
		// Sprites come from Resources by name, for example avatar_3 for index 3.
		avatar.sprite2D = Resources.Load ("avatar_" + this.OfflinePlayer.avatarIndex, typeof(Sprite)) as Sprite;
	}

	public override void Awake ()
	{
		base.Awake ();
		// Reads the bound player right after base Awake, so the view model must already be set by
		// then.
		Debug.Log ("OfflineEndRoundPlayerInfo id = " + this.OfflinePlayer.Identifier);
	}

	public override void avatarIndexChanged (int value)
	{
		base.avatarIndexChanged (value);
		avatar.sprite2D = Resources.Load ("avatar_" + value, typeof(Sprite)) as Sprite;
	}

	public override void pointsChanged (int value)
	{
		base.pointsChanged (value);
		points.text = value + " points";
	}
}
