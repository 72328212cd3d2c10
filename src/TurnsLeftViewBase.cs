/*
 * Binds the game manager's turnsLeft property to the overridable turnsLeftChanged hook when
 * _BindturnsLeft is set, using the resolved RondaGameManagerController as the model.
 */
using UnityEngine;

public class TurnsLeftViewBase : RondaGameManagerViewBase
{
	
	
	[HideInInspector]
	[UFRequireInstanceMethod("turnsLeftChanged")]
	[UFToggleGroup("turnsLeft")]
	public bool _BindturnsLeft = true;
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<RondaGameManagerController>(null, false));
	}
	
	public virtual void turnsLeftChanged(int value) {
		
	}
	
	public override void Bind()
	{
		base.Bind();
		if(_BindturnsLeft){
			this.BindProperty(() => RondaGameManager._turnsLeftProperty, turnsLeftChanged);
		}
	}
	protected override void Apply()
	{
		base.Apply();
		// Clears the dirty flag after the base apply has run.
		RondaGameManager.Dirty = false;
	}
	
}
