/*
 * Binds a player model's points, cardsWin and avatarIndex properties to overridable hooks, each
 * only when its _Bind toggle is true.
 */
using UnityEngine;

public class PlayerEndRoundInfoViewBase : PlayerViewBase
{
	
	
	[HideInInspector]
	[UFToggleGroup("points")]
	[UFRequireInstanceMethod("pointsChanged")]
	public bool _Bindpoints = true;
	
	[HideInInspector]
	[UFRequireInstanceMethod("cardsWinChanged")]
	[UFToggleGroup("cardsWin")]
	public bool _BindcardsWin = true;
	
	[HideInInspector]
	[UFRequireInstanceMethod("avatarIndexChanged")]
	[UFToggleGroup("avatarIndex")]
	public bool _BindavatarIndex = true;
	
	/// <summary>
	/// Resolves the PlayerController from the container and requests the view model through it.
	/// </summary>
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<PlayerController>(null, false));
	}
	
	public virtual void pointsChanged(int value) {
		
	}
	
	public virtual void cardsWinChanged(int value) {
		
	}
	
	public virtual void avatarIndexChanged(int value) {
		
	}
	
	/// <summary>
	/// The toggles are read when Bind runs, so they must be set before binding.
	/// </summary>
	public override void Bind()
	{
		base.Bind();
		if(_Bindpoints){
			this.BindProperty(() => this.Player._pointsProperty, pointsChanged);
		}
		if(_BindcardsWin){
			this.BindProperty(() => this.Player._cardsWinProperty, cardsWinChanged);
		}
		if(_BindavatarIndex){
			this.BindProperty(() => this.Player._avatarIndexProperty, avatarIndexChanged);
		}
	}
	protected override void Apply()
	{
		base.Apply();
		// Marks the player model clean after the base apply.
		this.Player.Dirty = false;
	}
	
}
