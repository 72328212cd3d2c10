/*
 * Builds and deals a 40-card offline deck held in the deck view model. GenerateDeck creates four
 * families of values 1 to 10. Each deal method picks a random card, removes it from the deck and
 * returns it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Invert.MVVM;

public class OfflineDeckController : OfflineDeckControllerBase
{
    private OfflineDeckViewModel _vm;

    public override void InitializeOfflineDeck(OfflineDeckViewModel offlineDeck)
    {
        _vm = offlineDeck;
    }

    public void GenerateDeck()
    {
        _vm.cards.Clear();

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                OfflineCardViewModel tempCard = new OfflineCardViewModel(new OfflineCardController());
                tempCard.family = i + 1;
                tempCard.value = j + 1;
                _vm.cards.Add(tempCard);
                tempCard.isActive = true;
            }
        }
    }

    public int GetCount()
    {
        return _vm.cards.Count;
    }

    public OfflineCardViewModel GetRandomCard()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays inside the
        // list; on an empty deck, ElementAt throws.
        OfflineCardViewModel randomCard = _vm.cards.ElementAt(UnityEngine.Random.Range(0, _vm.cards.Count()));
        _vm.cards.Remove(randomCard);
        return randomCard;
    }

    /// <summary>
    /// Draws random cards until it finds one whose value matches no card in others, then removes
    /// that card from the deck; when others is empty, the first card drawn is accepted.
    /// </summary>
    public OfflineCardViewModel getUniqueNextCard(ICollection<OfflineCardViewModel> others)
    {
        bool cardFound = false;
        OfflineCardViewModel card = _vm.cards.ElementAt(UnityEngine.Random.Range(0, _vm.cards.Count()));
        while (!cardFound)
        {
            card = _vm.cards.ElementAt(UnityEngine.Random.Range(0, _vm.cards.Count()));
            for (int i = 0; i < others.Count; i++)
            {
                if (others.ElementAt(i).value == card.value)
                {
                    cardFound = false;
                    break;
                }
                cardFound = true;
            }
            if (others.Count == 0)
            {
                cardFound = true;
            }
        }
        _vm.cards.Remove(card);

        return card;

    }

}
