/*
 * Keeps the board's card views in step with the OfflineBoard view model's cards collection. Bind
 * attaches a collection binding whose add and remove handlers route each card view to cardsAdded
 * and cardsRemoved, which subclasses override. Both handlers call base first, so _cardsList stays
 * current and removed views are destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
public class OfflineBoardViewViewBase : OfflineBoardViewBase {
    
    /// <summary>
    /// Holds the card views currently shown for the board, in the order the binding reported them.
    /// </summary>
    [HideInInspector()]
    public System.Collections.Generic.List<OfflineCardViewBase> _cardsList;
    
    [HideInInspector()]
    [UFGroup("cards")]
    public bool _cardsSceneFirst;
    
    /// <summary>
    /// When assigned, card views created by the binding are parented here; when null, no parent is
    /// set.
    /// </summary>
    [HideInInspector()]
    [UFGroup("cards")]
    public Transform _cardsContainer;
    
    /// <summary>
    /// When false, Bind skips the cards binding entirely, and no add or remove handler ever fires.
    /// </summary>
    [HideInInspector()]
    [UFToggleGroup("cards")]
    public bool _Bindcards = true;
    
    /// <summary>
    /// Creates a new model for this view to use, note that it also registers the model with the
    /// uFrameContainer...  The controller will use this instance as its model as well!
    /// </summary>
    public override ViewModel CreateModel() {
        return this.RequestViewModel(this.GameManager.Container.Resolve<OfflineBoardController>());
    }
    
    public virtual void cardsAdded(OfflineCardViewBase item) {
        this._cardsList.Add(item);
    }
    
    /// <summary>
    /// Destroy runs only when item and its game object are non-null. A view that fails the
    /// OfflineCardViewBase cast arrives here as null.
    /// </summary>
    public virtual void cardsRemoved(OfflineCardViewBase item) {
        this._cardsList.Remove(item);
        if (((item != null) 
                    && (item.gameObject != null))) {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }
    
    public override void Bind() {
        base.Bind();
        if ((this._Bindcards == true)) {
            // The lambda gives the binding the cards collection of whichever view model is current
            // when the binding reads it.
            ModelViewModelCollectionBinding _c1 = this.ViewBindings.BindToViewCollection<OfflineCardViewModel>(this, (() => this.OfflineBoard._cardsProperty));
            if ((this._cardsContainer == null)) {
            }
            else {
                _c1.SetParent(this._cardsContainer);
            }
            if ((this._cardsSceneFirst == true)) {
                _c1.ViewFirst();
            }
            _c1.SetAddHandler(((item) => {
                        this.cardsAdded((item as OfflineCardViewBase));
                    }));
            _c1.SetRemoveHandler(((item) => {
                        this.cardsRemoved((item as OfflineCardViewBase));
                    }));
        }
    }
    
    protected override void Apply() {
        base.Apply();
        // Apply clears the view model's Dirty flag after the base has applied its state.
        this.OfflineBoard.Dirty = false;
    }
}
