/*
 * Base view that binds the login scene's view model to Unity objects. CreateModel resolves the
 * login scene controller from the global container and requests a view model from it.
 * InitializeViewModel then links the inspector's child views to that model, and each Execute
 * method forwards a button action to a command on it.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class LoginSceneViewBase : ViewBase
{
    /// <summary>
    /// Read only when the view model is initialized; assigning it later does not update the model.
    /// </summary>
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _currentScreen;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _sfsManager;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _createWindow;



    public override string DefaultIdentifier
    {
        get { return "LoginScene"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(LoginSceneViewModel); }
    }

    public override bool IsMultiInstance
    {
        get { return false; }
    }

    public LoginSceneViewModel LoginScene
    {
        get { return (LoginSceneViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        // Resolving through GameManager.Container reaches the controller the scene manager
        // registered during Setup.
        return RequestViewModel(GameManager.Container.Resolve<LoginSceneController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {

        var loginScene = (LoginSceneViewModel)viewModel;

        // A null reference or a view model of another type gives null, because the as cast does
        // not throw.
        loginScene.currentScreen = _currentScreen == null ? null : _currentScreen.ViewModelObject as global::MenuScreenViewModel;
        loginScene.sfsManager = _sfsManager == null ? null : _sfsManager.ViewModelObject as global::SFSManagerViewModel;
        loginScene.createWindow = _createWindow == null ? null : _createWindow.ViewModelObject as global::WindowCreateViewModel;

    }

    public virtual void ExecuteEnterLobby ()
    {
        this.ExecuteCommand(LoginScene.EnterLobby);
    }

    public virtual void ExecutePlayOffline ()
    {
        // The plain offline command and its 2P, 3P and 4P variants are separate commands on the
        // view model; this view only picks which one to run.
        this.ExecuteCommand(LoginScene.PlayOffline);
    }

    public virtual void ExecutePlayOffline2P ()
    {
        this.ExecuteCommand(LoginScene.PlayOffline2P);
    }

    public virtual void ExecutePlayOffline3P ()
    {
        this.ExecuteCommand(LoginScene.PlayOffline3P);
    }

    public virtual void ExecutePlayOffline4P ()
    {
        this.ExecuteCommand(LoginScene.PlayOffline4P);
    }
}
