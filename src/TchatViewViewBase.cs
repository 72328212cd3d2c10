/*
 * Binds the chat model's text and its three section flags to overridable hooks, each gated by its
 * _Bind toggle, with the model from the resolved TchatController. Apply clears the model's dirty
 * flag.
 */
using UnityEngine;

public class TchatViewViewBase : TchatViewBase
{
	
	
	[UFRequireInstanceMethod("textChanged")]
	[HideInInspector]
	[UFToggleGroup("text")]
	public bool _Bindtext = true;
	
	[UFToggleGroup("showInfo")]
	[UFRequireInstanceMethod("showInfoChanged")]
	[HideInInspector]
	public bool _BindshowInfo = true;
	
	[HideInInspector]
	[UFToggleGroup("showGame")]
	[UFRequireInstanceMethod("showGameChanged")]
	public bool _BindshowGame = true;
	
	[UFToggleGroup("showTchat")]
	[UFRequireInstanceMethod("showTchatChanged")]
	[HideInInspector]
	public bool _BindshowTchat = true;
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<TchatController>(null, false));
	}
	
	public virtual void textChanged(string value) {
		
	}
	
	public virtual void showInfoChanged(bool value) {
		
	}
	
	public virtual void showGameChanged(bool value) {
		
	}
	
	public virtual void showTchatChanged(bool value) {
		
	}
	
	/// <summary>
	/// Each binding is added only when its toggle is true; the hooks are empty here and do work
	/// only in subclasses such as TchatView.
	/// </summary>
	public override void Bind()
	{
		base.Bind();
		if(_Bindtext){
			this.BindProperty(() => this.Tchat._textProperty, textChanged);
		}
		if(_BindshowInfo){
			this.BindProperty(() => this.Tchat._showInfoProperty, showInfoChanged);
		}
		if(_BindshowGame){
			this.BindProperty(() => this.Tchat._showGameProperty, showGameChanged);
		}
		if(_BindshowTchat){
			this.BindProperty(() => this.Tchat._showTchatProperty, showTchatChanged);
		}
	}
	protected override void Apply()
	{
		base.Apply();
		// Marks the chat model clean after the base apply.
		this.Tchat.Dirty = false;
	}
	
}
