/*
 * Holds the cards of the deck in an observable collection and keeps each card's ParentOfflineDeck
 * reference pointing at this deck while the card is in it. The change handler is attached in the
 * constructor and detached in Unbind. Write and Read persist the cards under the key "cards", and
 * no commands are declared.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

[DiagramInfo("Ronda")]
public class OfflineDeckViewModel : ViewModel

{
    public OfflineDeckViewModel()
    {
        _cardsProperty = new ModelCollection<OfflineCardViewModel>(this, "cards");
        // From here on, every add or remove on the collection, including those made by the setter
        // and by Read, runs cardsCollectionChanged.
        _cardsProperty.CollectionChangedWith += cardsCollectionChanged;
    }

    public OfflineDeckViewModel(OfflineDeckControllerBase controller) : this()
    {
        Controller = controller;
    }

    /// <summary>
    /// Removed cards are handled before added ones, so a card taken out and put back in one change
    /// keeps this deck as its parent.
    /// </summary>
    void cardsCollectionChanged(ModelCollectionChangeEventWith<OfflineCardViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentOfflineDeck = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentOfflineDeck = this;
        }
    }

    #region Wire Commands
    /// <summary>
    /// With no commands declared there is nothing to wire, and the controller is not inspected.
    /// </summary>
    protected override void WireCommands(Controller controller)
    {
    }
    #endregion
    #region Unbind
    public override void Unbind()
    {
        base.Unbind();

        // Without this removal the collection would keep calling into this view model after it is
        // unbound.
        _cardsProperty.CollectionChangedWith -= cardsCollectionChanged;
    }
    #endregion
    #region Binding List
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(_cardsProperty, true, true, false));
    }
    #endregion
    #region Commands List
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
    }
    #endregion
    
    // Collection Properties
    
    public virtual ICollection<OfflineCardViewModel> cards
    {
        get
        {
            return _cardsProperty;
        }
        set
        {
            // Clearing sets the old cards' deck reference to null before AddRange points the new
            // cards at this deck.
            _cardsProperty.Clear();
            _cardsProperty.AddRange(value);
        }
    }
    public virtual RondaOfflineGameManagerViewModel ParentRondaOfflineGameManager
    {
        get
        {
            return _ParentRondaOfflineGameManager;
        }
        set
        {
            _ParentRondaOfflineGameManager = value;
        }
    }
    // Backing Members
    
    public readonly ModelCollection<OfflineCardViewModel> _cardsProperty;
    
    private RondaOfflineGameManagerViewModel _ParentRondaOfflineGameManager;

    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeArray("cards", cards);
    }

    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // Restored cards pass through the setter, so their parent is set as they are added.
        cards = stream.DeserializeObjectArray<OfflineCardViewModel>("cards").ToList();
    }
}
