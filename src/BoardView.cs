/*
 * Keeps a board's card views in step with the board view model's cards collection and lays them
 * out in a row. The base class binds that collection so each added card view goes through
 * cardsAdded and each removed one through cardsRemoved. BoardView overrides both hooks to
 * reparent, scale and track the card in its own list, then calls PlaceCards, which slides every
 * tracked card into place with a tween and plays a sound.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using System.Collections.Generic;
using Holoville.HOTween;

public class BoardViewViewBase : BoardViewBase
{
    public BoardViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<BoardController>());
    }
    [UFGroup("cards")]
    [HideInInspector]
    public bool _cardsSceneFirst;

    [UFGroup("cards")]
    [HideInInspector]
    public Transform _cardsContainer;
    [HideInInspector]
    public List<CardViewBase> _cardsList;

    [UFToggleGroup("cards")]
    [HideInInspector]
    public bool _Bindcards = true;

    public virtual void cardsAdded(CardViewBase item)
    {
        _cardsList.Add(item);
    }
    public virtual void cardsRemoved(CardViewBase item)
    {
        // The view leaves the list first and only then is its GameObject destroyed; the null
        // checks let a missing or already destroyed view pass through without an exception.
        _cardsList.Remove(item);
        if (item != null && item.gameObject != null)
            Object.Destroy(item.gameObject);
        
    }
    public override void Bind()
    {
        base.Bind();

		////The cards binding provides you with a way to bind a ui component to a collection.
        if (_Bindcards)
        {
            ModelViewModelCollectionBinding binding = ViewBindings.BindToViewCollection<CardViewModel>(this, () => Board._cardsProperty, false);
            if (_cardsContainer != null)
                binding.SetParent(_cardsContainer);
            if (_cardsSceneFirst)
                binding.ViewFirst();

            //In order to bind the view elements to the view model we have to bind them using the SetAddHandler method.  In this handler we construct the binding between the element and it's viewmodel
            binding.SetAddHandler(item =>
            {
                cardsAdded(item as CardViewBase);
            });
            binding.SetRemoveHandler(item =>
            {
                cardsRemoved(item as CardViewBase);
            });
        }
    }
    protected override void Apply ()
    {
        base.Apply();
        Board.Dirty = false;
    }
}
public class BoardView : BoardViewViewBase
{
    public GameObject container;
    public AudioClip playCard;

    LTDescr _lt;

    List<CardViewBase> _cards = new List<CardViewBase>();
    float _xSpace = 90;

    public override void Awake()
    {
        base.Awake();

        _cards.Clear();
    }

    public override void cardsRemoved(CardViewBase item)
    {
        base.cardsRemoved(item);
        _cards.Remove(item);
        PlaceCards();
    }

    public override void cardsAdded(CardViewBase item)
    {
        base.cardsAdded(item);
        // Reparenting to container matters because the layout tween below moves localPosition,
        // which is relative to this parent.
        item.gameObject.transform.parent = container.transform;
        item.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        _cards.Add(item);
        PlaceCards();
    }

    private void PlaceCards()
    {
        float count = _cards.Count;
        // Spacing shares 540 units among the cards, capped at 120. With 3 cards, 540/3 = 180 is
        // capped to 120 and allSpace = 180 - 60 = 120, so x = -120, 0, 120. With 6 cards the
        // spacing is 90, giving x from -225 to 225 and centring the row on zero. With no cards the
        // division gives infinity, the cap sets 120, and the loop moves nothing.
        _xSpace = (540 / count);
        if (_xSpace > 120)
        {
            _xSpace = 120;
        }
        var allSpace = _xSpace * count / 2;
        allSpace -= _xSpace / 2;

        audio.pitch = Random.Range(0.8f, 1.2f);
        audio.PlayOneShot(playCard);

        for (int i = 0; i < count; i++)
        {
            var card = _cards[i];
            // Any tween still running on this transform is killed first, so the new layout
            // replaces a half-finished slide instead of competing with it.
            HOTween.Kill(card.gameObject.transform);
            HOTween.To(card.gameObject.transform, 0.4f, new TweenParms().Prop("localPosition", (new Vector3(-allSpace + i * _xSpace, -10, 0)), false).Ease(EaseType.EaseOutQuad));
        }
    }
}
