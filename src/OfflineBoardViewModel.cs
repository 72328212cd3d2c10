/*
 * Holds the cards on the board in an observable collection and exposes an AddCard command that
 * forwards to the controller. It keeps each card's ParentOfflineBoard reference pointing at this
 * board while the card is in the collection. The change handler is attached in the constructor and
 * detached in Unbind. Write and Read save and restore the cards under the key "cards".
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

[DiagramInfo("Ronda")]
public class OfflineBoardViewModel : ViewModel

{
    public OfflineBoardViewModel()
    {
        _cardsProperty = new ModelCollection<OfflineCardViewModel>(this, "cards");
        // Subscribing here means every later add or remove runs cardsCollectionChanged, including
        // those made by the cards setter and by Read.
        _cardsProperty.CollectionChangedWith += cardsCollectionChanged;
    }

    public OfflineBoardViewModel(OfflineBoardControllerBase controller) : this()
    {
        Controller = controller;
    }

    /// <summary>
    /// Old items are cleared before new ones are set, so a card removed and re-added in the same
    /// change ends up pointing at this board.
    /// </summary>
    void cardsCollectionChanged(ModelCollectionChangeEventWith<OfflineCardViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentOfflineBoard = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentOfflineBoard = this;
        }
    }

    #region Wire Commands
    protected override void WireCommands(Controller controller)
    {
        var concreteController = controller as OfflineBoardControllerBase;
        // The controller must be an OfflineBoardControllerBase; the command passes this board as
        // sender and a card as argument to the controller's AddCard.
        this.AddCard = new CommandWithSenderAndArgument<OfflineBoardViewModel, OfflineCardViewModel>(this,concreteController.AddCard);
    }
    #endregion
    #region Unbind
    public override void Unbind()
    {
        base.Unbind();

        // Detaching the handler stops the collection from calling back into this view model once
        // it is unbound.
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
        list.Add(new ViewModelCommandInfo("AddCard", this.AddCard));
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
            // Clearing first raises removal for the old cards, setting their board reference to
            // null, before AddRange gives the new cards this board.
            _cardsProperty.Clear();
            _cardsProperty.AddRange(value);
        }
    }
    // Commands Properties
    
    public virtual ICommand AddCard
    {
        get
        {
            return _AddCard;
        }
        set
        {
            _AddCard = value;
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
    
    private ICommand _AddCard;
    private RondaOfflineGameManagerViewModel _ParentRondaOfflineGameManager;

    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeArray("cards", cards);
    }

    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // The stored array becomes a list and goes through the setter, so each restored card gets
        // this board as its parent.
        cards = stream.DeserializeObjectArray<OfflineCardViewModel>("cards").ToList();
    }
}
