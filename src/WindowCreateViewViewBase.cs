/*
 * Supplies the WindowCreate model from the resolved WindowCreateController and clears its dirty
 * flag after each apply; it adds no bindings of its own.
 */
using UnityEngine;

public class WindowCreateViewViewBase : WindowCreateViewBase
{
	
	
	public override ViewModel CreateModel() {
		return RequestViewModel(GameManager.Container.Resolve<WindowCreateController>(null, false));
	}
	
	public override void Bind()
	{
		base.Bind();
	}
	protected override void Apply()
	{
		base.Apply();
		WindowCreate.Dirty = false;
	}
	
}
