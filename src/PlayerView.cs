/*
 * Drives one player's seat. It mirrors the player's cards into four fixed card slots and fetches
 * the player's rank from a web endpoint once for each valid name and ID. Every frame it also
 * toggles the play-for-AI and distribute controls from the round manager's state and turn. Update
 * starts the rank request as a coroutine, which writes the parsed result to Player.rank.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using System.Collections.Generic;
using System.Linq;

public class PlayerViewViewBase : PlayerViewBase
{
    public PlayerViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<PlayerController>());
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
    public override void Bind()
    {
        base.Bind();

		////The cards binding provides you with a way to bind a ui component to a collection.
        if (_Bindcards)
        {
            ModelViewModelCollectionBinding binding = ViewBindings.BindToViewCollection<CardViewModel>(this, () => Player._cardsProperty, false);
            if (_cardsContainer != null)
                binding.SetParent(_cardsContainer);
            if (_cardsSceneFirst)
                binding.ViewFirst();

            //In order to bind the view elements to the view model we have to bind them using the SetAddHandler method.  In this handler we construct the binding between the element and it's viewmodel
            binding.SetAddHandler(item =>
            {
                cardsAdded(item as CardViewBase);
            });
        }
    }
    protected override void Apply ()
    {
        base.Apply();
        Player.Dirty = false;
    }
}
public class PlayerView : PlayerViewViewBase {

    public GameObject distribute;
    public GameObject playAI;
    public GameObject yourturn;
    public RondaManagerView gameManager;
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;
    public GameObject card4;
    List<GameObject> cards;
    bool _isRankUpdated;

    public override void Awake()
    {
        base.Awake();
        // The slots are indexed in order from card1 to card4, and cardsAdded relies on this order.
        cards = new List<GameObject>();
        cards.Add(card1);
        cards.Add(card2);
        cards.Add(card3);
        cards.Add(card4);
        // The card total and points are reset to zero when the view wakes.
        Player.totalCards = 0;
        Player.points = 0;


        _isRankUpdated = false;
    }

	void Update ()
    {

        //récupérer le classement du joueur
        if (_isRankUpdated == false
            && !string.IsNullOrEmpty(Player.playerName)
            && Player.playerID >= 0)
        {
            // The name is URL-escaped so that spaces or symbols in it do not break the query
            // string.
            string url = SFSManagerController.HOST + "get-player-rank.php?username=" + WWW.EscapeURL(Player.playerName);
            WWW www = new WWW(url);

            StartCoroutine(WaitForRequestRank(www));
            Debug.Log("WWW url = " + url);
            Debug.Log("Player.playerName = " + Player.playerName);
            _isRankUpdated = true;
        }
        else if (Player.playerID < 0)
        {
            Player.rank = string.Empty;
            _isRankUpdated = false;
        }

        // playAI is shown only while the state is Waiting and it is this player's turn.
        if (gameManager.RondaManager.state == GameState.Waiting && gameManager.RondaManager.whoseTurn == Player.playerID)
        {
            playAI.SetActive(true);
        }
        else
        {
            playAI.SetActive(false);
        }

        if (gameManager.RondaManager.state == GameState.CanStart || gameManager.RondaManager.state == GameState.Playing || gameManager.RondaManager.state == GameState.Over || gameManager.RondaManager.state == GameState.EndRound)
        {
            // Distribute shows in the four listed states only on the first turn, only on this
            // player's turn, and only while the player holds no cards; every other state hides it.
            if (gameManager.RondaManager.isFirstTurn && gameManager.RondaManager.whoseTurn == Player.playerID && Player.totalCards == 0)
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

    IEnumerator WaitForRequestRank(WWW www)
    {
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);

            var node = JSON.Parse(www.text);
            Debug.Log("WWW node[0] = " + node[0]["rank"].Value );
            // The response is read as a JSON array whose first element holds a rank field. On an
            // error the rank is left unchanged and the error is only logged.
            Player.rank = node[0]["rank"].Value;
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    public override void cardsAdded(CardViewBase item)
    {
        base.cardsAdded(item);
        Debug.Log("+++++++++ cardsAdded = " + item);

        // The newest card goes into slot Player.cards.Count - 1, so with two cards in the
        // collection card2 receives it. The bounds check skips counts of 0 and counts above 4.
        if (Player.cards.Count > 0 && Player.cards.Count <= cards.Count)
        cards.ElementAt(Player.cards.Count -1).GetComponent<CardView>().Card = item.Card;
    }
}
