/*
 * Binds the game manager's state property to the overridable stateChanged hook when _Bindstate is
 * set, taking the model from the resolved RondaGameManagerController.
 */
using UnityEngine;

public class EndRoundViewViewBase : RondaGameManagerViewBase
{
	
	
	[UFToggleGroup("state")]
	[HideInInspector]
	[UFRequireInstanceMethod("stateChanged")]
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
		// Marks the model clean once the base has applied it.
		RondaGameManager.Dirty = false;
	}
	
}
