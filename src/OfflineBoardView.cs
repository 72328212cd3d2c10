/*
 * Lays out the board's card views in a centered horizontal row inside container. Each time the
 * base view reports a card added or removed, the layout re-runs and a card-play sound plays. Its
 * own _cards list, separate from the base _cardsList, fixes the left-to-right order.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

#pragma warning disable 414, 168
public class OfflineBoardView : OfflineBoardViewViewBase {
    public GameObject container;

    public AudioClip playCard;

    private List<OfflineCardViewBase> _cards = new List<OfflineCardViewBase>();

    private float _xSpace = 90;

    public override void Awake()
    {
        base.Awake();
        _cards.Clear();
    }

    public override void cardsRemoved(OfflineCardViewBase item)
    {
        base.cardsRemoved(item);
        // The base call has already requested Destroy, but Unity defers destruction to the end of
        // the frame, so item can still be written here.
        item.OfflineCard.isOnBoard = false;
        _cards.Remove(item);
        PlaceCards();
    }

    public override void cardsAdded(OfflineCardViewBase item)
    {
        base.cardsAdded(item);
        item.OfflineCard.isOnBoard = true;
        // Reparenting comes first so the 0.7 scale and the localPosition set in PlaceCards are
        // measured in container's space.
        item.gameObject.transform.parent = container.transform;
        item.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        _cards.Add(item);
        PlaceCards();
    }

    void PlaceCards()
    {
        // Spacing is 540 divided by the card count, capped at 120, and the row is centered on x =
        // 0. Three cards give a spacing of 120 and x = -120, 0, 120; six give 90 and x = -225 to
        // 225. With zero cards the float division gives infinity, the cap sets 120 and the loop
        // does not run.
        float total = _cards.Count;
        _xSpace = 540/total;
        if (_xSpace > 120) _xSpace = 120;
        var start = _xSpace*total/2;

        start -= _xSpace / 2;

        Debug.Log("------ PlaceCards ----");

        audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
        audio.PlayOneShot(playCard);

        for (var i = 0; i < total; ++i)
        {
            var card = _cards[i];
            Debug.Log("------ PlaceCards = "+ card);
            // Stops any tween still moving this card so the new target position replaces it
            // instead of competing with it.
            HOTween.Kill(card.gameObject.transform);
            HOTween.To(card.gameObject.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(-start + i * _xSpace, -10, 0), false).Ease(EaseType.EaseOutQuad));
        }
    }
}
