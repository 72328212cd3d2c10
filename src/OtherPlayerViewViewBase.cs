/*
 * Binds a player model's points, totalCards, cardsWin and avatarIndex properties to overridable
 * hooks, and its cards collection to child views, each gated by its _Bind toggle. The model comes
 * from the resolved PlayerController, and Apply clears the player's dirty flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherPlayerViewViewBase : PlayerViewBase
{
	
	/// <summary>
	/// Collects every card view that the collection binding reports as added, in the order they
	/// were added.
	/// </summary>
	[HideInInspector]
	public List<CardViewBase> _cardsList;
	
	/// <summary>
	/// When set, the binding calls ViewFirst on the cards collection.
	/// </summary>
	[HideInInspector]
	[UFGroup("cards")]
	public bool _cardsSceneFirst;
	
	/// <summary>
	/// Parent for the created card views; if left null, no parent is set.
	/// </summary>
	[HideInInspector]
	[UFGroup("cards")]
	public Transform _cardsContainer;
	
	[HideInInspector]
	[UFToggleGroup("points")]
	[UFRequireInstanceMethod("pointsChanged")]
	public bool _Bindpoints = true;
	
	[HideInInspector]
	[UFToggleGroup("totalCards")]
	[UFRequireInstanceMethod("totalCardsChanged")]
	public bool _BindtotalCards = true;
	
	[HideInInspector]
	[UFToggleGroup("cardsWin")]
	[UFRequireInstanceMethod("cardsWinChanged")]
	public bool _BindcardsWin = true;
	
	[HideInInspector]
	[UFToggleGroup("avatarIndex")]
	[UFRequireInstanceMethod("avatarIndexChanged")]
	public bool _BindavatarIndex = true;
	
	[HideInInspector]
	[UFToggleGroup("cards")]
	public bool _Bindcards = true;
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<PlayerController>(null, false));
	}
	
	public virtual void pointsChanged(int value) {
		
	}
	
	public virtual void totalCardsChanged(int value) {
		
	}
	
	public virtual void cardsWinChanged(int value) {
		
	}
	
	public virtual void avatarIndexChanged(int value) {
		
	}
	
	/// <summary>
	/// Overrides must call this base method to keep _cardsList in step with the binding.
	/// </summary>
	public virtual void cardsAdded(CardViewBase item) {
		_cardsList.Add(item);
	}
	
	public override void Bind()
	{
		base.Bind();
		if(_Bindpoints){
			this.BindProperty(() => this.Player._pointsProperty, pointsChanged);
		}
		if(_BindtotalCards){
			this.BindProperty(() => this.Player._totalCardsProperty, totalCardsChanged);
		}
		if(_BindcardsWin){
			this.BindProperty(() => this.Player._cardsWinProperty, cardsWinChanged);
		}
		if(_BindavatarIndex){
			this.BindProperty(() => this.Player._avatarIndexProperty, avatarIndexChanged);
		}
		if(_Bindcards){
			var binding = this.BindToViewCollection(() => this.Player._cardsProperty, false);
			if (_cardsContainer == null) {
			} else {
				binding.SetParent(_cardsContainer);
			}
			
			if (_cardsSceneFirst) {
				binding.ViewFirst();
			}
			// The item is cast with as, so a view that is not a CardViewBase reaches cardsAdded as
			// null.
			binding.SetAddHandler(item => cardsAdded(item as CardViewBase));
		}
	}
	protected override void Apply()
	{
		base.Apply();
		this.Player.Dirty = false;
	}
	
}
