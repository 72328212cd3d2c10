/*
 * Mirrors one OfflinePlayer view model onto this view. Bind links five scalar properties (name,
 * points, the two bool flags and avatar index) to empty virtual callbacks for subclasses to
 * override. It also links two card collections, the hand in cards and won cards in cardsWin, to
 * add and remove handlers. Each binding is gated by its own _Bind flag, set in the inspector.
 * Removing a card from either collection also destroys that card's game object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
public class OfflinePlayerViewViewBase : OfflinePlayerViewBase {
    
    /// <summary>
    /// Views for the cards in the player's hand, kept in the order the binding added them.
    /// </summary>
    [HideInInspector()]
    public System.Collections.Generic.List<OfflineCardViewBase> _cardsList;
    
    [UFGroup("cards")]
    [HideInInspector()]
    public bool _cardsSceneFirst;
    
    /// <summary>
    /// Parent transform for hand card views; it is used only when not null.
    /// </summary>
    [UFGroup("cards")]
    [HideInInspector()]
    public Transform _cardsContainer;
    
    /// <summary>
    /// Views for the cards the player has won, kept separately from the hand list.
    /// </summary>
    [HideInInspector()]
    public System.Collections.Generic.List<OfflineCardViewBase> _cardsWinList;
    
    /// <summary>
    /// When set, Bind switches the cardsWin binding to ViewFirst before attaching its handlers.
    /// </summary>
    [UFGroup("cardsWin")]
    [HideInInspector()]
    public bool _cardsWinSceneFirst;
    
    /// <summary>
    /// Parent transform for won card views; null leaves them unparented by the binding.
    /// </summary>
    [UFGroup("cardsWin")]
    [HideInInspector()]
    public Transform _cardsWinContainer;
    
    /// <summary>
    /// Each _Bind flag below gates one binding in Bind; clearing one means its callback is never
    /// wired, and the matching view-model changes are ignored.
    /// </summary>
    [HideInInspector()]
    [UFRequireInstanceMethod("playerNameChanged")]
    [UFToggleGroup("playerName")]
    public bool _BindplayerName = true;
    
    [UFRequireInstanceMethod("pointsChanged")]
    [HideInInspector()]
    [UFToggleGroup("points")]
    public bool _Bindpoints = true;
    
    [UFRequireInstanceMethod("hasRondaChanged")]
    [HideInInspector()]
    [UFToggleGroup("hasRonda")]
    public bool _BindhasRonda = true;
    
    [HideInInspector()]
    [UFToggleGroup("hasTringa")]
    [UFRequireInstanceMethod("hasTringaChanged")]
    public bool _BindhasTringa = true;
    
    [UFRequireInstanceMethod("avatarIndexChanged")]
    [UFToggleGroup("avatarIndex")]
    [HideInInspector()]
    public bool _BindavatarIndex = true;
    
    [UFToggleGroup("cards")]
    [HideInInspector()]
    public bool _Bindcards = true;
    
    [UFToggleGroup("cardsWin")]
    [HideInInspector()]
    public bool _BindcardsWin = true;
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<OfflinePlayerController>());
    }
    
    /// <summary>
    /// The scalar callbacks below do nothing here; subclasses override them to react to view-model
    /// changes.
    /// </summary>
    public virtual void playerNameChanged(string value) {
    }
    
    public virtual void pointsChanged(int value) {
    }
    
    public virtual void hasRondaChanged(bool value) {
    }
    
    public virtual void hasTringaChanged(bool value) {
    }
    
    public virtual void avatarIndexChanged(int value) {
    }
    
    public virtual void cardsAdded(OfflineCardViewBase item) {
        this._cardsList.Add(item);
    }
    
    /// <summary>
    /// Removal takes the view out of _cardsList first and then destroys its game object, so a
    /// removed hand card does not linger in the scene.
    /// </summary>
    public virtual void cardsRemoved(OfflineCardViewBase item) {
        this._cardsList.Remove(item);
        if (((item != null) 
                    && (item.gameObject != null))) {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }
    
    public virtual void cardsWinAdded(OfflineCardViewBase item) {
        this._cardsWinList.Add(item);
    }
    
    /// <summary>
    /// Same removal rule as cardsRemoved, applied to the won-cards list; a null item is removed
    /// from the list but not destroyed.
    /// </summary>
    public virtual void cardsWinRemoved(OfflineCardViewBase item) {
        this._cardsWinList.Remove(item);
        if (((item != null) 
                    && (item.gameObject != null))) {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }
    
    /// <summary>
    /// base.Bind runs first so inherited bindings exist before this class adds its own. Each
    /// property binding pairs a lambda that reads the current OfflinePlayer property with the
    /// delegate to call on change.
    /// </summary>
    public override void Bind() {
        base.Bind();
        if ((this._BindplayerName == true)) {
            this.ViewBindings.BindProperty<string>(this, (() => this.OfflinePlayer._playerNameProperty), new System.Action<string>(this.playerNameChanged));
        }
        if ((this._Bindpoints == true)) {
            this.ViewBindings.BindProperty<int>(this, (() => this.OfflinePlayer._pointsProperty), new System.Action<int>(this.pointsChanged));
        }
        if ((this._BindhasRonda == true)) {
            this.ViewBindings.BindProperty<bool>(this, (() => this.OfflinePlayer._hasRondaProperty), new System.Action<bool>(this.hasRondaChanged));
        }
        if ((this._BindhasTringa == true)) {
            this.ViewBindings.BindProperty<bool>(this, (() => this.OfflinePlayer._hasTringaProperty), new System.Action<bool>(this.hasTringaChanged));
        }
        if ((this._BindavatarIndex == true)) {
            this.ViewBindings.BindProperty<int>(this, (() => this.OfflinePlayer._avatarIndexProperty), new System.Action<int>(this.avatarIndexChanged));
        }
        if ((this._Bindcards == true)) {
            // The hand binding is configured in order: parent, then ViewFirst, then handlers, so
            // the settings are in place before any add or remove is reported.
            ModelViewModelCollectionBinding _c1 = this.ViewBindings.BindToViewCollection<OfflineCardViewModel>(this, (() => this.OfflinePlayer._cardsProperty));
            if ((this._cardsContainer == null)) {
            }
            else {
                _c1.SetParent(this._cardsContainer);
            }
            if ((this._cardsSceneFirst == true)) {
                _c1.ViewFirst();
            }
            // The as cast passes null for any view that is not an OfflineCardViewBase, so
            // cardsAdded can add a null entry.
            _c1.SetAddHandler(((item) => {
                        this.cardsAdded((item as OfflineCardViewBase));
                    }));
            _c1.SetRemoveHandler(((item) => {
                        this.cardsRemoved((item as OfflineCardViewBase));
                    }));
        }
        if ((this._BindcardsWin == true)) {
            // The won-cards binding uses its own container and ViewFirst flag but the same
            // cast-and-forward pattern.
            ModelViewModelCollectionBinding _c2 = this.ViewBindings.BindToViewCollection<OfflineCardViewModel>(this, (() => this.OfflinePlayer._cardsWinProperty));
            if ((this._cardsWinContainer == null)) {
            }
            else {
                _c2.SetParent(this._cardsWinContainer);
            }
            if ((this._cardsWinSceneFirst == true)) {
                _c2.ViewFirst();
            }
            _c2.SetAddHandler(((item) => {
                        this.cardsWinAdded((item as OfflineCardViewBase));
                    }));
            _c2.SetRemoveHandler(((item) => {
                        this.cardsWinRemoved((item as OfflineCardViewBase));
                    }));
        }
    }
    
    protected override void Apply() {
        base.Apply();
        // Apply clears Dirty on the OfflinePlayer view model after the base Apply.
        this.OfflinePlayer.Dirty = false;
    }
}
