/*
 * Binds a player model's name, avatar index, mail and rank properties to empty virtual hooks that
 * a profile view overrides, each gated by its _Bind toggle. The model comes from the resolved
 * PlayerController.
 */
using UnityEngine;

public class ProfileViewViewBase : PlayerViewBase
{
	
	
	[UFToggleGroup("playerName")]
	[HideInInspector]
	[UFRequireInstanceMethod("playerNameChanged")]
	public bool _BindplayerName = true;
	
	[HideInInspector]
	[UFRequireInstanceMethod("avatarIndexChanged")]
	[UFToggleGroup("avatarIndex")]
	public bool _BindavatarIndex = true;
	
	[UFToggleGroup("mail")]
	[UFRequireInstanceMethod("mailChanged")]
	[HideInInspector]
	public bool _Bindmail = true;
	
	[HideInInspector]
	[UFRequireInstanceMethod("rankChanged")]
	[UFToggleGroup("rank")]
	public bool _Bindrank = true;
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<PlayerController>(null, false));
	}
	
	public virtual void playerNameChanged(string value) {
		
	}
	
	public virtual void avatarIndexChanged(int value) {
		
	}
	
	public virtual void mailChanged(string value) {
		
	}
	
	public virtual void rankChanged(string value) {
		
	}
	
	/// <summary>
	/// Each binding is added only when its toggle is true, so a false toggle leaves its hook
	/// uncalled by this binding.
	/// </summary>
	public override void Bind()
	{
		base.Bind();
		if(_BindplayerName){
			this.BindProperty(() => this.Player._playerNameProperty, playerNameChanged);
		}
		if(_BindavatarIndex){
			this.BindProperty(() => this.Player._avatarIndexProperty, avatarIndexChanged);
		}
		if(_Bindmail){
			this.BindProperty(() => this.Player._mailProperty, mailChanged);
		}
		if(_Bindrank){
			this.BindProperty(() => this.Player._rankProperty, rankChanged);
		}
	}
	protected override void Apply()
	{
		base.Apply();
		// Clears the player's dirty flag once the base apply has run.
		this.Player.Dirty = false;
	}
	
}
