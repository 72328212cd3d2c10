/*
 * Holds one player's state for the offline game: flags and scores as observable properties, the
 * hand and the won cards as two collections, and PlayCard and UpdateCards commands that forward to
 * the controller. Both collections set each card's ParentOfflinePlayer to this player when it is
 * added and to null when it is removed. CheckForRondaTringa scans the active cards in the hand for
 * equal values and records pairs and triples in the hasRonda, hasRonda2 and hasTringa flags and
 * their value properties. Each scan starts from the reset done by removeRondaTringa. Write and
 * Read persist every property and both collections under matching keys.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

[DiagramInfo("Ronda")]
public class OfflinePlayerViewModel : ViewModel

{
    public OfflinePlayerViewModel()
    {
        // Each public property below reads and writes the Value of one of these P fields, so
        // changes go through the P object and not through a plain field.
        _isAIProperty = new P<bool>(this, "isAI");
        _playerNameProperty = new P<string>(this, "playerName");
        _pointsProperty = new P<int>(this, "points");
        _pointsFromRondaTringaProperty = new P<int>(this, "pointsFromRondaTringa");
        _hasRondaProperty = new P<bool>(this, "hasRonda");
        _hasRonda2Property = new P<bool>(this, "hasRonda2");
        _hasTringaProperty = new P<bool>(this, "hasTringa");
        _rondaValueProperty = new P<int>(this, "rondaValue");
        _ronda2ValueProperty = new P<int>(this, "ronda2Value");
        _tringaValueProperty = new P<int>(this, "tringaValue");
        _avatarIndexProperty = new P<int>(this, "avatarIndex");
        _cardsProperty = new ModelCollection<OfflineCardViewModel>(this, "cards");
        // The hand and the won cards each get their own handler; both handlers are subscribed here
        // and removed in Unbind.
        _cardsProperty.CollectionChangedWith += cardsCollectionChanged;
        _cardsWinProperty = new ModelCollection<OfflineCardViewModel>(this, "cardsWin");
        _cardsWinProperty.CollectionChangedWith += cardsWinCollectionChanged;
    }

    public OfflinePlayerViewModel(OfflinePlayerControllerBase controller) : this()
    {
        Controller = controller;
    }

    void cardsCollectionChanged(ModelCollectionChangeEventWith<OfflineCardViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentOfflinePlayer = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentOfflinePlayer = this;
        }
    }

    /// <summary>
    /// This handler writes the same ParentOfflinePlayer field as the hand's handler. When a card
    /// moves from cards to cardsWin, removing it from cards after adding it to cardsWin leaves its
    /// parent null, while removing it first keeps this player.
    /// </summary>
    void cardsWinCollectionChanged(ModelCollectionChangeEventWith<OfflineCardViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentOfflinePlayer = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentOfflinePlayer = this;
        }
    }

    #region Wire Commands
    protected override void WireCommands(Controller controller)
    {
        var concreteController = controller as OfflinePlayerControllerBase;
        // The controller must be an OfflinePlayerControllerBase. PlayCard passes this player and a
        // card to the controller, while UpdateCards passes only this player.
        this.PlayCard = new CommandWithSenderAndArgument<OfflinePlayerViewModel, OfflineCardViewModel>(this,concreteController.PlayCard);
        this.UpdateCards = new CommandWithSender<OfflinePlayerViewModel>(this,concreteController.UpdateCards);
    }
    #endregion
    #region Unbind
    public override void Unbind()
    {
        base.Unbind();

        _cardsProperty.CollectionChangedWith -= cardsCollectionChanged;
        // Both handlers must be detached, or either collection would keep calling into this view
        // model after it is unbound.
        _cardsWinProperty.CollectionChangedWith -= cardsWinCollectionChanged;
    }
    #endregion
    #region Binding List
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(_isAIProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_playerNameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_pointsProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_pointsFromRondaTringaProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_hasRondaProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_hasRonda2Property, false, false, false));
        list.Add(new ViewModelPropertyInfo(_hasTringaProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_rondaValueProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_ronda2ValueProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_tringaValueProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_avatarIndexProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_cardsProperty, true, true, false));
        list.Add(new ViewModelPropertyInfo(_cardsWinProperty, true, true, false));
    }
    #endregion
    #region Commands List
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("PlayCard", this.PlayCard));
        list.Add(new ViewModelCommandInfo("UpdateCards", this.UpdateCards));
    }
    #endregion

    // Value type properties

    public virtual bool isAI
    {
        get
        {
            return _isAIProperty.Value;
        }
        set
        {
            _isAIProperty.Value = value;
        }
    }
    public virtual string playerName
    {
        get
        {
            return _playerNameProperty.Value;
        }
        set
        {
            _playerNameProperty.Value = value;
        }
    }
    public virtual int points
    {
        get
        {
            return _pointsProperty.Value;
        }
        set
        {
            _pointsProperty.Value = value;
        }
    }
    public virtual int pointsFromRondaTringa
    {
        get
        {
            return _pointsFromRondaTringaProperty.Value;
        }
        set
        {
            _pointsFromRondaTringaProperty.Value = value;
        }
    }
    public virtual bool hasRonda
    {
        get
        {
            return _hasRondaProperty.Value;
        }
        set
        {
            _hasRondaProperty.Value = value;
        }
    }
    public virtual bool hasRonda2
    {
        get
        {
            return _hasRonda2Property.Value;
        }
        set
        {
            _hasRonda2Property.Value = value;
        }
    }
    public virtual bool hasTringa
    {
        get
        {
            return _hasTringaProperty.Value;
        }
        set
        {
            _hasTringaProperty.Value = value;
        }
    }
    public virtual int rondaValue
    {
        get
        {
            return _rondaValueProperty.Value;
        }
        set
        {
            _rondaValueProperty.Value = value;
        }
    }
    public virtual int ronda2Value
    {
        get
        {
            return _ronda2ValueProperty.Value;
        }
        set
        {
            _ronda2ValueProperty.Value = value;
        }
    }
    public virtual int tringaValue
    {
        get
        {
            return _tringaValueProperty.Value;
        }
        set
        {
            _tringaValueProperty.Value = value;
        }
    }
    public virtual int avatarIndex
    {
        get
        {
            return _avatarIndexProperty.Value;
        }
        set
        {
            _avatarIndexProperty.Value = value;
        }
    }
    
    // Collection Properties
    
    public virtual ICollection<OfflineCardViewModel> cards
    {
        get
        {
            return _cardsProperty;
        }
        set
        {
            // Clearing first sets the old cards' parent to null through the handler, and AddRange
            // then points the new cards at this player.
            _cardsProperty.Clear();
            _cardsProperty.AddRange(value);
        }
    }
    public virtual ICollection<OfflineCardViewModel> cardsWin
    {
        get
        {
            return _cardsWinProperty;
        }
        set
        {
            _cardsWinProperty.Clear();
            _cardsWinProperty.AddRange(value);
        }
    }
    // Commands Properties
    
    public virtual ICommand PlayCard
    {
        get
        {
            return _PlayCard;
        }
        set
        {
            _PlayCard = value;
        }
    }
    public virtual ICommand UpdateCards
    {
        get
        {
            return _UpdateCards;
        }
        set
        {
            _UpdateCards = value;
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
    
    public readonly P<bool> _isAIProperty;
    public readonly P<string> _playerNameProperty;
    public readonly P<int> _pointsProperty;
    public readonly P<int> _pointsFromRondaTringaProperty;
    public readonly P<bool> _hasRondaProperty;
    public readonly P<bool> _hasRonda2Property;
    public readonly P<bool> _hasTringaProperty;
    public readonly P<int> _rondaValueProperty;
    public readonly P<int> _ronda2ValueProperty;
    public readonly P<int> _tringaValueProperty;
    public readonly P<int> _avatarIndexProperty;
    
    public readonly ModelCollection<OfflineCardViewModel> _cardsProperty;
    public readonly ModelCollection<OfflineCardViewModel> _cardsWinProperty;
    
    private ICommand _PlayCard;
    private ICommand _UpdateCards;
    private RondaOfflineGameManagerViewModel _ParentRondaOfflineGameManager;

    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeBool("isAI", isAI);
        stream.SerializeString("playerName", playerName);
        stream.SerializeInt("points", points);
        stream.SerializeInt("pointsFromRondaTringa", pointsFromRondaTringa);
        stream.SerializeBool("hasRonda", hasRonda);
        stream.SerializeBool("hasRonda2", hasRonda2);
        stream.SerializeBool("hasTringa", hasTringa);
        stream.SerializeInt("rondaValue", rondaValue);
        stream.SerializeInt("ronda2Value", ronda2Value);
        stream.SerializeInt("tringaValue", tringaValue);
        stream.SerializeInt("avatarIndex", avatarIndex);
        stream.SerializeArray("cards", cards);
        stream.SerializeArray("cardsWin", cardsWin);
    }

    public override void Read(ISerializerStream stream)
    {
        // Values are read under the same keys and in the same order that Write uses.
        base.Read(stream);
        isAI = stream.DeserializeBool("isAI");
        playerName = stream.DeserializeString("playerName");
        points = stream.DeserializeInt("points");
        pointsFromRondaTringa = stream.DeserializeInt("pointsFromRondaTringa");
        hasRonda = stream.DeserializeBool("hasRonda");
        hasRonda2 = stream.DeserializeBool("hasRonda2");
        hasTringa = stream.DeserializeBool("hasTringa");
        rondaValue = stream.DeserializeInt("rondaValue");
        ronda2Value = stream.DeserializeInt("ronda2Value");
        tringaValue = stream.DeserializeInt("tringaValue");
        avatarIndex = stream.DeserializeInt("avatarIndex");
        // The lists go through the collection setters, so the restored cards get this player as
        // their parent.
        cards = stream.DeserializeObjectArray<OfflineCardViewModel>("cards").ToList();
        cardsWin = stream.DeserializeObjectArray<OfflineCardViewModel>("cardsWin").ToList();
    }
		/// <summary>
		/// Counts only the cards in the hand whose isActive is true; for a hand of three with one
		/// inactive card it returns 2.
		/// </summary>
		public int GetTotalCards()
	{
		int total = 0;
		for( int i = 0; i < cards.Count;i++)
			if(cards.ElementAt(i).isActive)
				total++;
		return total;
	}

	/// <summary>
	/// Recomputes the pair and triple state for the hand from scratch, comparing only cards whose
	/// isActive is true.
	/// </summary>
	public void CheckForRondaTringa() 
	{
		// Resetting first keeps flags from an earlier hand from surviving: every flag starts false
		// and every value starts at -1.
		removeRondaTringa ();
		// repeatedIndex counts card i plus each other active card with the same value, so it is 2
		// for a pair and 3 for a triple. pairValue remembers the first pair's value, so the second
		// card of that pair is not taken for a second pair.
		int repeatedIndex = 1;
		int pairValue = -1;
		for(int i = 0; i < cards.Count; i++)
		{
			for (int j = 0; j < cards.Count; j++)
			{
				// Card i is compared with every other index, so each pair is found twice, once
				// from each of its cards.
				if(j!=i && cards.ElementAt(i).isActive && cards.ElementAt(j).isActive && cards.ElementAt(j).value ==  cards.ElementAt(i).value)
				{
					// Until a pair is recorded the matching value is taken as it is; after that
					// rondaValue only rises, so with pairs of 3 and 5 it ends at 5.
					if(!hasRonda)
						rondaValue = cards.ElementAt(i).value;
					else if( cards.ElementAt(i).value > rondaValue)
						rondaValue = cards.ElementAt(i).value;
					// A second match for the same card i means three cards share this value, so
					// tringaValue takes it.
					if( repeatedIndex == 2 )
						tringaValue = cards.ElementAt(i).value;
					
					repeatedIndex ++;
				}
				}
			// For values 3, 3, 5, card 0 finds one match, so hasRonda becomes true with pairValue
			// 3. Card 1 also finds one match, but its value equals pairValue, so no second pair is
			// recorded. Card 2 finds no match.
			if(repeatedIndex == 2 && !hasRonda)
			{
				hasRonda = true;
				pairValue = cards.ElementAt(i).value;
				tringaValue = -1;
			}
			else if(repeatedIndex == 2 && cards.ElementAt(i).value != pairValue)
			{
				// This is reached for a pair whose value differs from the first, as with 3, 3, 5,
				// 5 when card 2 is scanned; only the flag is set here.
				hasRonda2 = true;
				tringaValue = -1;
			}
			// For 3, 3, 3, each card finds two matches, so hasTringa is set and rondaValue goes
			// back to -1 although the scan set it. That leaves tringaValue 3 as the only recorded
			// value.
			if( repeatedIndex == 3 ){
				hasTringa = true;
				rondaValue = -1;
				ronda2Value = -1;
			}
			// The count restarts for the next card i.
			repeatedIndex = 1;
			}
	}

		/// <summary>
		/// CheckForRondaTringa calls this first; -1 marks each value as absent.
		/// </summary>
		public void removeRondaTringa() 
	{
		hasRonda = false;
		hasTringa = false;
		hasRonda2 = false;
		rondaValue = -1;
		ronda2Value = -1;
		tringaValue = -1;
		}
}
