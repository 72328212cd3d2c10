/*
 * Binds a player view model through the PlayerController without any property bindings;
 * DistributeView only adds inspector slots for a UI GameObject and the round manager view.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;

public class DistributeViewViewBase : PlayerViewBase
{
    public DistributeViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<PlayerController>());
    }
    public override void Bind()
    {
        base.Bind();
    }
    protected override void Apply ()
    {
        base.Apply();
        Player.Dirty = false;
    }
}
public class DistributeView : DistributeViewViewBase {

    public GameObject ui;
    public RondaManagerView gameManager;
}
