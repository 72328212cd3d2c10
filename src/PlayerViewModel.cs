/*
 * Holds one player's state in the Ronda game as a uFrame view model: name, id, points, card
 * counts, flags, profile details and the hand of cards, each kept in a named backing field created
 * in the constructor and reached through a public property. WireCommands binds the PlayCard and
 * UpdateRank commands to a PlayerControllerBase, and FillProperties and FillCommands list the
 * members for the framework. Write and Read store and restore the same members under matching
 * string keys. Parent links are kept in step: setting Profile points it back at this player, and a
 * handler on the card collection sets or clears ParentPlayer on cards as they enter or leave it,
 * until Unbind detaches that handler.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.MVVM.Services;
using uFrame.IOC;
using Invert.Data;


[DiagramInfo("Ronda")]
public class PlayerViewModel : ViewModel
{
    /// <summary>
    /// The backing fields are readonly, so each is created exactly once in the constructor; the
    /// wrapper properties below only read or replace the value held inside, never the field itself.
    /// </summary>
    public readonly P<string> _playerNameProperty;
    public readonly P<int> _playerIDProperty;
    public readonly P<int> _pointsProperty;
    public readonly P<int> _totalCardsProperty;
    public readonly P<int> _cardsWinProperty;
    public readonly P<ProfileViewModel> _ProfileProperty;
    public readonly P<bool> _isConnectedProperty;
    public readonly P<bool> _hasRondaProperty;
    public readonly P<bool> _hasTringaProperty;
    public readonly P<int> _avatarIndexProperty;
    public readonly P<string> _mailProperty;
    public readonly P<string> _rankProperty;
    public readonly P<string> _firstnameProperty;
    public readonly P<string> _lastnameProperty;
    public readonly P<string> _birthdateProperty;
    public readonly P<int> _civProperty;
    public readonly P<int> _facebookaccountProperty;
    public readonly P<bool> _isPlayingProperty;
    /// <summary>
    /// The player's hand; its change event, subscribed in the constructor, keeps each card's
    /// ParentPlayer pointing at the player whose collection holds it.
    /// </summary>
    public readonly ModelCollection<CardViewModel> _cardsProperty;
    /// <summary>
    /// Command fields stay null until WireCommands assigns them.
    /// </summary>
    private ICommand _PlayCard;
    private ICommand _UpdateRank;
    /// <summary>
    /// Parent references are plain fields: they are not listed in FillProperties and not written by
    /// Write, so a Read leaves them as they were.
    /// </summary>
    private RondaGameManagerViewModel _ParentRondaGameManager;
    private CardViewModel _ParentCard;
    private Ronda4PGameManagerViewModel _ParentRonda4PGameManager;

    /// <summary>
    /// Every backing field must exist before any property accessor runs, which is why the
    /// controller overload chains here first.
    /// </summary>
    public PlayerViewModel() : 
            base() {
        // Each name string passed here is the same key used for that member in Write and Read.
        this._playerNameProperty = new P<string>(this, "playerName");
        this._playerIDProperty = new P<int>(this, "playerID");
        this._pointsProperty = new P<int>(this, "points");
        this._totalCardsProperty = new P<int>(this, "totalCards");
        this._cardsWinProperty = new P<int>(this, "cardsWin");
        this._ProfileProperty = new P<ProfileViewModel>(this, "Profile");
        this._isConnectedProperty = new P<bool>(this, "isConnected");
        this._hasRondaProperty = new P<bool>(this, "hasRonda");
        this._hasTringaProperty = new P<bool>(this, "hasTringa");
        this._avatarIndexProperty = new P<int>(this, "avatarIndex");
        this._mailProperty = new P<string>(this, "mail");
        this._rankProperty = new P<string>(this, "rank");
        this._firstnameProperty = new P<string>(this, "firstname");
        this._lastnameProperty = new P<string>(this, "lastname");
        this._birthdateProperty = new P<string>(this, "birthdate");
        this._civProperty = new P<int>(this, "civ");
        this._facebookaccountProperty = new P<int>(this, "facebookaccount");
        this._isPlayingProperty = new P<bool>(this, "isPlaying");
        this._cardsProperty = new ModelCollection<CardViewModel>(this, "cards");
        // Because of this subscription, every change to the hand, including those made by the
        // cards setter and by Read, passes through cardsCollectionChanged; Unbind removes it.
        this._cardsProperty.CollectionChangedWith += this.cardsCollectionChanged;
    }

    /// <summary>
    /// Runs the default constructor first, so the properties and the card handler are in place
    /// before Controller is assigned.
    /// </summary>
    public PlayerViewModel(PlayerControllerBase controller) : 
            this() {
        this.Controller = controller;
    }

    public virtual string playerName {
        get {
            return this._playerNameProperty.Value;
        }
        set {
            this._playerNameProperty.Value = value;
        }
    }

    public virtual int playerID {
        get {
            return this._playerIDProperty.Value;
        }
        set {
            this._playerIDProperty.Value = value;
        }
    }

    public virtual int points {
        get {
            return this._pointsProperty.Value;
        }
        set {
            this._pointsProperty.Value = value;
        }
    }

    public virtual int totalCards {
        get {
            return this._totalCardsProperty.Value;
        }
        set {
            this._totalCardsProperty.Value = value;
        }
    }

    public virtual int cardsWin {
        get {
            return this._cardsWinProperty.Value;
        }
        set {
            this._cardsWinProperty.Value = value;
        }
    }

    /// <summary>
    /// Only a non-null profile gets its ParentPlayer pointed back at this player; assigning null
    /// just clears the stored value.
    /// </summary>
    public virtual ProfileViewModel Profile {
        get {
            return this._ProfileProperty.Value;
        }
        set {
            this._ProfileProperty.Value = value;
            if ((value != null)) {
                value.ParentPlayer = this;
            }
        }
    }

    public virtual bool isConnected {
        get {
            return this._isConnectedProperty.Value;
        }
        set {
            this._isConnectedProperty.Value = value;
        }
    }

    public virtual bool hasRonda {
        get {
            return this._hasRondaProperty.Value;
        }
        set {
            this._hasRondaProperty.Value = value;
        }
    }

    public virtual bool hasTringa {
        get {
            return this._hasTringaProperty.Value;
        }
        set {
            this._hasTringaProperty.Value = value;
        }
    }

    public virtual int avatarIndex {
        get {
            return this._avatarIndexProperty.Value;
        }
        set {
            this._avatarIndexProperty.Value = value;
        }
    }

    public virtual string mail {
        get {
            return this._mailProperty.Value;
        }
        set {
            this._mailProperty.Value = value;
        }
    }

    public virtual string rank {
        get {
            return this._rankProperty.Value;
        }
        set {
            this._rankProperty.Value = value;
        }
    }

    public virtual string firstname {
        get {
            return this._firstnameProperty.Value;
        }
        set {
            this._firstnameProperty.Value = value;
        }
    }

    public virtual string lastname {
        get {
            return this._lastnameProperty.Value;
        }
        set {
            this._lastnameProperty.Value = value;
        }
    }

    public virtual string birthdate {
        get {
            return this._birthdateProperty.Value;
        }
        set {
            this._birthdateProperty.Value = value;
        }
    }

    public virtual int civ {
        get {
            return this._civProperty.Value;
        }
        set {
            this._civProperty.Value = value;
        }
    }

    public virtual int facebookaccount {
        get {
            return this._facebookaccountProperty.Value;
        }
        set {
            this._facebookaccountProperty.Value = value;
        }
    }

    /// <summary>
    /// A property on a view model
    /// </summary>
    public virtual bool isPlaying {
        get {
            return this._isPlayingProperty.Value;
        }
        set {
            this._isPlayingProperty.Value = value;
        }
    }

    /// <summary>
    /// The getter hands out the live collection, so callers adding or removing cards through it
    /// still go through the change handler.
    /// </summary>
    public virtual System.Collections.Generic.ICollection<CardViewModel> cards {
        get {
            return this._cardsProperty;
        }
        // The setter empties and refills the existing collection instead of swapping the object,
        // so the handler wired in the constructor stays attached; assigning a list of 3 cards
        // leaves exactly those 3, each with ParentPlayer set to this player.
        set {
            this._cardsProperty.Clear();
            this._cardsProperty.AddRange(value);
        }
    }

    /// <summary>
    /// A command on a view model
    /// </summary>
    public virtual ICommand PlayCard {
        get {
            return this._PlayCard;
        }
        set {
            this._PlayCard = value;
        }
    }

    /// <summary>
    /// A command on a view model
    /// </summary>
    public virtual ICommand UpdateRank {
        get {
            return this._UpdateRank;
        }
        set {
            this._UpdateRank = value;
        }
    }

    public virtual RondaGameManagerViewModel ParentRondaGameManager {
        get {
            return this._ParentRondaGameManager;
        }
        set {
            this._ParentRondaGameManager = value;
        }
    }

    public virtual CardViewModel ParentCard {
        get {
            return this._ParentCard;
        }
        set {
            this._ParentCard = value;
        }
    }

    public virtual Ronda4PGameManagerViewModel ParentRonda4PGameManager {
        get {
            return this._ParentRonda4PGameManager;
        }
        set {
            this._ParentRonda4PGameManager = value;
        }
    }

    /// <summary>
    /// The controller must be a PlayerControllerBase; with any other type the cast yields null and
    /// reading its command methods throws.
    /// </summary>
    protected override void WireCommands(Controller controller) {
        var controllerTyped = (controller as PlayerControllerBase);
        // PlayCard passes both the sending player and the chosen CardViewModel to the controller,
        // while UpdateRank below passes only the sender.
        this.PlayCard = new CommandWithSenderAndArgument<PlayerViewModel, CardViewModel>(this, controllerTyped.PlayCard);
        this.UpdateRank = new CommandWithSender<PlayerViewModel>(this, controllerTyped.UpdateRank);
    }

    /// <summary>
    /// Detaching the handler here pairs with the subscription in the constructor, so an unbound
    /// player no longer rewrites ParentPlayer on cards.
    /// </summary>
    public override void Unbind() {
        base.Unbind();
        this._cardsProperty.CollectionChangedWith -= this.cardsCollectionChanged;
    }

    /// <summary>
    /// Entries are added in declaration order after the base class's own; Profile and cards, the
    /// two members holding other view models, are the only ones given extra flags.
    /// </summary>
    protected override void FillProperties(List<ViewModelPropertyInfo> list) {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(this._playerNameProperty));
        list.Add(new ViewModelPropertyInfo(this._playerIDProperty));
        list.Add(new ViewModelPropertyInfo(this._pointsProperty));
        list.Add(new ViewModelPropertyInfo(this._totalCardsProperty));
        list.Add(new ViewModelPropertyInfo(this._cardsWinProperty));
        list.Add(new ViewModelPropertyInfo(this._ProfileProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(this._isConnectedProperty));
        list.Add(new ViewModelPropertyInfo(this._hasRondaProperty));
        list.Add(new ViewModelPropertyInfo(this._hasTringaProperty));
        list.Add(new ViewModelPropertyInfo(this._avatarIndexProperty));
        list.Add(new ViewModelPropertyInfo(this._mailProperty));
        list.Add(new ViewModelPropertyInfo(this._rankProperty));
        list.Add(new ViewModelPropertyInfo(this._firstnameProperty));
        list.Add(new ViewModelPropertyInfo(this._lastnameProperty));
        list.Add(new ViewModelPropertyInfo(this._birthdateProperty));
        list.Add(new ViewModelPropertyInfo(this._civProperty));
        list.Add(new ViewModelPropertyInfo(this._facebookaccountProperty));
        list.Add(new ViewModelPropertyInfo(this._isPlayingProperty));
        list.Add(new ViewModelPropertyInfo(this._cardsProperty, true, true, false));
    }

    /// <summary>
    /// Reads the command fields as they are at call time, so if WireCommands has not run yet both
    /// entries carry null commands.
    /// </summary>
    protected override void FillCommands(List<ViewModelCommandInfo> list) {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo("PlayCard", this.PlayCard));
        list.Add(new ViewModelCommandInfo("UpdateRank", this.UpdateRank));
    }

    /// <summary>
    /// Old items are handled before new ones, so in a replacement that removes card A and adds card
    /// B, A ends with ParentPlayer null and B with this player; a card listed in both ends attached
    /// to this player.
    /// </summary>
    private void cardsCollectionChanged(ModelCollectionChangeEventWith<CardViewModel> args) {
        foreach (var item in args.OldItemsOfT) {
            item.ParentPlayer = null;
        }
        foreach (var item in args.NewItemsOfT) {
            item.ParentPlayer = this;
        }
    }
    
    /// <summary>
    /// Keys match the names given to the backing fields; Profile is written as a nested object and
    /// cards as an array, after whatever the base class writes.
    /// </summary>
    public override void Write(ISerializerStream stream) {
        base.Write(stream);
        stream.SerializeString("playerName", this.playerName);
        stream.SerializeInt("playerID", this.playerID);
        stream.SerializeInt("points", this.points);
        stream.SerializeInt("totalCards", this.totalCards);
        stream.SerializeInt("cardsWin", this.cardsWin);
        stream.SerializeObject("Profile", this.Profile);
        stream.SerializeBool("isConnected", this.isConnected);
        stream.SerializeBool("hasRonda", this.hasRonda);
        stream.SerializeBool("hasTringa", this.hasTringa);
        stream.SerializeInt("avatarIndex", this.avatarIndex);
        stream.SerializeString("mail", this.mail);
        stream.SerializeString("rank", this.rank);
        stream.SerializeString("firstname", this.firstname);
        stream.SerializeString("lastname", this.lastname);
        stream.SerializeString("birthdate", this.birthdate);
        stream.SerializeInt("civ", this.civ);
        stream.SerializeInt("facebookaccount", this.facebookaccount);
        stream.SerializeBool("isPlaying", this.isPlaying);
        stream.SerializeArray("cards", this.cards);
    }
   
    /// <summary>
    /// Must read the same keys Write uses; every value goes through the public setters, so Profile
    /// regains its back-reference and the cards setter replaces the hand through the change
    /// handler.
    /// </summary>
    public override void Read(ISerializerStream stream) {
        base.Read(stream);
        this.playerName = stream.DeserializeString("playerName");
        this.playerID = stream.DeserializeInt("playerID");
        this.points = stream.DeserializeInt("points");
        this.totalCards = stream.DeserializeInt("totalCards");
        this.cardsWin = stream.DeserializeInt("cardsWin");
        this.Profile = stream.DeserializeObject<ProfileViewModel>("Profile");
        this.isConnected = stream.DeserializeBool("isConnected");
        this.hasRonda = stream.DeserializeBool("hasRonda");
        this.hasTringa = stream.DeserializeBool("hasTringa");
        this.avatarIndex = stream.DeserializeInt("avatarIndex");
        this.mail = stream.DeserializeString("mail");
        this.rank = stream.DeserializeString("rank");
        this.firstname = stream.DeserializeString("firstname");
        this.lastname = stream.DeserializeString("lastname");
        this.birthdate = stream.DeserializeString("birthdate");
        this.civ = stream.DeserializeInt("civ");
        this.facebookaccount = stream.DeserializeInt("facebookaccount");
        this.isPlaying = stream.DeserializeBool("isPlaying");
        // The deserialized array is turned into a list and handed to the cards setter, which
        // clears the current hand and adds these cards, firing the handler for both steps.
        this.cards = stream.DeserializeObjectArray<CardViewModel>("cards").ToList();
    }}
