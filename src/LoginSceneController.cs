/*
 * Manages the login scene's screen list. Initialization empties the list and resolves the shared
 * SFS manager view model from the container. ShowWindow deactivates every screen in the list and
 * then activates the chosen one. The generic overload looks up the first screen of the requested
 * type and throws if none is in the list.
 */
using System;
using System.Linq;
using Invert.MVVM;

public class LoginSceneController : LoginSceneControllerBase
{
    public override void InitializeLoginScene(LoginSceneViewModel loginScene)
    {
        loginScene.screens.Clear();
        loginScene.sfsManager = GameManager.Container.Resolve<SFSManagerViewModel>("sfsManager");
    }


    public void ShowWindow(MenuScreenViewModel screen)
    {
        foreach (var s in LoginScene.screens)
        {
            s.active = false;
        }

        screen.active = true;
    }

    public void ShowWindow<TMenuScreen>() where TMenuScreen : MenuScreenViewModel
    {
        var screen = LoginScene.screens.OfType<TMenuScreen>().FirstOrDefault();


        if (screen != null)
        {
            ShowWindow(screen);
        }
        else
        {
            throw new Exception("Ploblem finding menu screen");
        }
    }

    public override void EnterLobby()
    {
        base.EnterLobby();
    }
}
