/*
 * Shows one card: a family or value change rebuilds the sprite name, an active change shows or
 * hides the object and has the owning player view refill its slots, and a play is passed to the
 * player only on that player's turn.
 */
using UnityEngine;

public class OfflineCardView : OfflineCardViewViewBase
{
	public static Sprite s;
	public UISprite cardSprite;
	public UIButton btn;
	public OfflinePlayerView player;

	private bool _isPlayed;

	public override void familyChanged (int value)
	{
		base.familyChanged (value);
		UpdateCard ();
	}

	public override void valueChanged (int value)
	{
		base.valueChanged(value);
		UpdateCard ();
	}

	public override void isActiveChanged (bool value)
	{
		base.isActiveChanged (value);
		this.gameObject.SetActive (value);
		if (value)
			_isPlayed = false;
		else
			_isPlayed = true;
		// The owning player view is optional; without it the hand is not refilled.
		if(player != null)
			this.player.ExecuteUpdateCards();
	}

	public override void isOnBoardChanged (bool value)
	{
		base.isOnBoardChanged (value);
	}

	public void UpdateCard()
	{
		if (cardSprite == null)
			return;

		// Values of 8 and up skip two sprite numbers, and numbers below 10 get a zero pad: family
		// 2 with value 3 gives 2_03, and value 8 gives 2_10.
		int spriteValue = OfflineCard.value;
		string separator = "_";
		if (OfflineCard.value >= 8)
			spriteValue += 2;
		if (spriteValue < 10)
			separator = "_0";

		cardSprite.spriteName = OfflineCard.family + separator + spriteValue;
		// The button's normal sprite is kept equal to the card image.
		if (btn != null)
			btn.normalSprite = cardSprite.spriteName;
	}

	public override void ExecutePlay ()
	{
		base.ExecutePlay ();
		// A play outside the owner's turn is dropped.
		if (player.OfflinePlayer.ParentRondaOfflineGameManager.whoseTurn != player.OfflinePlayer)
			return;

		_isPlayed = true;
		player.ExecutePlayCard (OfflineCard);
	}
}
