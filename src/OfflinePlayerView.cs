/*
 * Drives one player's seat in the offline game. It mirrors the bound player's name, points,
 * avatar, ronda and tringa flags and won-card count into labels and sprites. Each frame it works
 * out the distribute button, the turn focus and a 30-second turn timer from the game manager's
 * state. ExecuteUpdateCards fills the four card slots, and the card views call it back whenever a
 * card's active flag changes.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class OfflinePlayerView : OfflinePlayerViewViewBase
{
	public GameObject distribute;
	public GameObject yourturn;
	public GameObject focus;
	public UISprite timer;

	public RondaOfflineGameManagerView gameManager;

	public GameObject card1;
	public GameObject card2;
	public GameObject card3;
	public GameObject card4;

	private List<GameObject> cards;

	public GameObject ronda;
	public GameObject tringa;
	public UILabel points;
	public UILabel cardsWin;
	public UILabel playerName;

	public UI2DSprite avatar;

	public float timeleft = 30;

	/// <summary>
	/// The slot list and the name label are set before base.Awake, which runs the bindings, so
	/// handlers such as ExecuteUpdateCards find the slots ready.
	/// </summary>
	public override void Awake()
	{
		cards = new List<GameObject> ();
		cards.Add (card1);
		cards.Add (card2);
		cards.Add (card3);
		cards.Add (card4);

		playerName.text = this.OfflinePlayer.playerName;

		// Tringa badge tinted red, ronda badge yellow.
		tringa.GetComponent<UISprite> ().color = new Color(255,0,0);
		ronda.GetComponent<UISprite> ().color = new  Color(255,255,0);

		base.Awake ();
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void playerNameChanged (string value)
	{
		base.playerNameChanged (value);
		playerName.text = value;
	}

	public override void hasRondaChanged (bool value)
	{
		base.hasRondaChanged (value);
		ronda.SetActive (value);
	}

	public override void hasTringaChanged (bool value)
	{
		base.hasTringaChanged (value);
		tringa.SetActive (value);
		// Tringa outranks ronda: showing the tringa badge hides the ronda one, but clearing tringa
		// does not bring ronda back.
		if(value)
			ronda.SetActive(false);
	}

	public override void cardsWinAdded (OfflineCardViewBase item)
	{
		base.cardsWinAdded (item);

		// The count comes from the model collection, shown as for example "5 cartes".
		cardsWin.text = OfflinePlayer.cardsWin.Count + " cartes";

		// A won card leaves play: its view goes inactive, and it is marked off the board.
		item.OfflineCard.isActive = false;
		item.OfflineCard.isOnBoard = false;

	}

	public override void cardsWinRemoved (OfflineCardViewBase item)
	{
		base.cardsWinRemoved (item);
		cardsWin.text = OfflinePlayer.cardsWin.Count + " cartes";
	}



	public override void pointsChanged (int value)
	{
		base.pointsChanged (value);
		points.text = value + " points";
	}

	public override void cardsRemoved (OfflineCardViewBase item)
	{
		base.cardsRemoved (item);
	}

	public override void cardsAdded(OfflineCardViewBase item)
	{
		base.cardsAdded(item);
	}

	/// <summary>
	/// Recomputed every frame from the game manager rather than on change events; each indicator is
	/// optional and skipped when unset.
	/// </summary>
	void Update()
	{
		if(distribute != null)
		{
            if (OfflinePlayer.ParentRondaOfflineGameManager.state == GameState.CanStart
                || OfflinePlayer.ParentRondaOfflineGameManager.state == GameState.Playing
                || OfflinePlayer.ParentRondaOfflineGameManager.state == GameState.WaitingOtherPlayer)
            {
                
                // The distribute button shows only in the start, playing or waiting states, on the
                // first turn, for the player whose turn it is, and while that player holds no
                // cards.
                if (OfflinePlayer.ParentRondaOfflineGameManager.firstTurn && OfflinePlayer.ParentRondaOfflineGameManager.whoseTurn == OfflinePlayer && OfflinePlayer.GetTotalCards() == 0)
				{
					distribute.SetActive(true);
				}
				else
				{
					distribute.SetActive(false);
				}
			}
			else
			{
				distribute.SetActive(false);
			}
		}

		if(focus != null)
		{
			if(OfflinePlayer.ParentRondaOfflineGameManager.whoseTurn == OfflinePlayer)
				focus.SetActive(true);
			else
				focus.SetActive(false);
		}

		if (timer != null)
		{
            // The inactive check starts the timer once per turn rather than every frame. The tween
            // runs timeleft from 30 to 0 linearly over 30 seconds and calls UpdateTimer on each
            // step.
            if (!timer.gameObject.activeSelf && OfflinePlayer.ParentRondaOfflineGameManager.whoseTurn == OfflinePlayer && OfflinePlayer.ParentRondaOfflineGameManager.state == GameState.Playing)
            {
				timer.gameObject.SetActive(true);
				timeleft = 30;
				HOTween.To(this, timeleft, new TweenParms().Prop("timeleft", 0)
				           .OnUpdate(new TweenDelegate.TweenCallback(this.UpdateTimer))
				           .Ease(EaseType.Linear)
				           );
			}
            else if ((timer != null && OfflinePlayer.ParentRondaOfflineGameManager.whoseTurn != OfflinePlayer)
                     || (timer != null && OfflinePlayer.ParentRondaOfflineGameManager.state != GameState.Playing))
            {
				// Killing every tween on this view stops the countdown when the turn passes or
				// play stops; the next turn starts again from 30.
				HOTween.Kill(this);
				timer.gameObject.SetActive(false);
			}
		}
	}


	public void UpdateTimer()
	{
		// The fill shrinks from 1 to 0, so 12 seconds left gives 0.4.
		timer.fillAmount = timeleft / 30;
	}

	public override void avatarIndexChanged (int value)
	{
		base.avatarIndexChanged (value);
		avatar.sprite2D = Resources.Load ("avatar_" + value, typeof(Sprite)) as Sprite;
	}

    public override void ExecuteUpdateCards()
    {
        base.ExecuteUpdateCards();

        // j is the next free slot. Active cards are packed into the leading slots in hand order:
        // with A active, B inactive and C active, slot 0 shows A and slot 1 shows C.
        int j = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            // Only hand entries whose index is below the slot count are looked at in this pass.
            if (i < OfflinePlayer.cards.Count)
            {
                if (OfflinePlayer.cards.ElementAt(i).isActive)
                {
                    cards.ElementAt(j).GetComponent<OfflineCardView>().OfflineCard = OfflinePlayer.cards.ElementAt(i);
                    cards.ElementAt(j).SetActive(true);
                    j++;
                }
            }
        }

        // Slots past the last filled one are hidden. Each follows a card not in hand, so that
        // dealing that card shows it again.
        for (int i = j; i < cards.Count; i++)
        {
            cards.ElementAt(i).SetActive(false);
        }
        // Inactive cards go to the hidden slots in hand order, and only while free slots remain.
        // In the example above, B lands in hidden slot 2.
        for (int i = 0; i < OfflinePlayer.cards.Count && j < cards.Count; i++)
        {
            if (!OfflinePlayer.cards.ElementAt(i).isActive)
                cards.ElementAt(j++).GetComponent<OfflineCardView>().OfflineCard = OfflinePlayer.cards.ElementAt(i);
        }
    }
}
