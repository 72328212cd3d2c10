/*
 * Binds the game manager's state property to the overridable stateChanged hook when _Bindstate is
 * set, with the model taken from the resolved RondaGameManagerController.
 */
using UnityEngine;

public class EndGameViewViewBase : RondaGameManagerViewBase
{
	
	
	[HideInInspector]
	[UFRequireInstanceMethod("stateChanged")]
	[UFToggleGroup("state")]
	public bool _Bindstate = true;
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<RondaGameManagerController>(null, false));
	}
	
	public virtual void stateChanged(GameState value) {
		
	}
	
	public override void Bind()
	{
		base.Bind();
		if(_Bindstate){
			this.BindProperty(() => RondaManager._stateProperty, stateChanged);
		}
	}
	protected override void Apply()
	{
		base.Apply();
		// Clears the dirty flag after the base has applied the model.
		RondaGameManager.Dirty = false;
	}
	
}
