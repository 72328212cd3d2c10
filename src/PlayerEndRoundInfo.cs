/*
 * Shows one player's name, points and avatar on the end-of-round screen, refreshing the text on
 * enable and on every points change.
 */
using UnityEngine;


public class PlayerEndRoundInfo : PlayerEndRoundInfoViewBase
{	
	public UILabel label;
	public UILabel labelPoints;
	public UI2DSprite avatar;

	public override void Start(){

		base.Start();

		avatar = gameObject.transform.FindChild ("avatar").GetComponent<UI2DSprite>();
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		// Totals of 1 or less take the singular, so 0 and 1 read point and 2 reads points.
		if(Player.points <= 1){
			label.text=""+Player.playerName;
			labelPoints.text=""+Player.points+" point";
		}
		else{
			label.text=""+Player.playerName;
			labelPoints.text=""+Player.points+" points";
		}
	}

	public override void avatarIndexChanged (int value)
	{
		base.avatarIndexChanged (value);
		
		// Looks the avatar up here as well, in case the binding fires before Start has set it.
		if(avatar == null){
			avatar = gameObject.transform.FindChild ("avatar").GetComponent<UI2DSprite>();
		}
		// Loads the sprite named by the index from Resources, so an index of 3 loads avatar_3.
		avatar.sprite2D = Resources.Load ("avatar_"+value, typeof(Sprite)) as Sprite;
	}

	public override void pointsChanged (int value)
	{
		base.pointsChanged (value);
		if(value <= 1){
			label.text=""+Player.playerName;
			labelPoints.text=""+Player.points+" point";
		}
		else{
			label.text=""+Player.playerName;
			labelPoints.text=""+Player.points+" points";
		}
	}

	public override void cardsWinChanged (int value)
	{
		base.cardsWinChanged (value);
	}
}
