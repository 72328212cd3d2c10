/*
 * Creates the lobby manager view model from the resolved LobbyManagerController and clears its
 * dirty flag after applying; LobbyManagerView adds no behaviour of its own.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;

public class LobbyManagerViewViewBase : LobbyManagerViewBase
{
    public LobbyManagerViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LobbyManagerController>());
    }
    public override void Bind()
    {
        base.Bind();
    }
    protected override void Apply()
    {
        base.Apply();
        LobbyManager.Dirty = false;
    }
}
public class LobbyManagerView : LobbyManagerViewViewBase
{
}
