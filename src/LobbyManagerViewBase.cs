/*
 * Base view that binds the lobby's view model to Unity objects. CreateModel asks the global
 * container for the lobby controller and requests a view model from it. InitializeViewModel then
 * links the child views chosen in the inspector to that model. Each Execute method forwards a UI
 * action to the matching command on the view model.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class LobbyManagerViewBase : ViewBase
{
    /// <summary>
    /// These inspector references are read only in InitializeViewModel, and each must point to a
    /// view whose view model has the type cast to there.
    /// </summary>
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _sfsManager;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _roomList;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _createWindow;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _user;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _leaderboard;



    public override string DefaultIdentifier
    {
        get { return "LobbyManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(LobbyManagerViewModel); }
    }

    /// <summary>
    /// Reports a single-instance view model, unlike the room and login-screen views, which return
    /// true.
    /// </summary>
    public override bool IsMultiInstance
    {
        get { return false; }
    }

    /// <summary>
    /// Typed wrapper over ViewModelObject; the getter throws InvalidCastException if a view model
    /// of another type was assigned, and passes null through.
    /// </summary>
    public LobbyManagerViewModel LobbyManager
    {
        get { return (LobbyManagerViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LobbyManagerController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {

        var lobbyManager = (LobbyManagerViewModel)viewModel;

        // A missing reference gives null, and so does a view whose view model has another type,
        // because the as cast yields null instead of throwing.
        lobbyManager.sfsManager = _sfsManager == null ? null : _sfsManager.ViewModelObject as global::SFSManagerViewModel;
        lobbyManager.roomList = _roomList == null ? null : _roomList.ViewModelObject as global::RoomListViewModel;
        lobbyManager.createWindow = _createWindow == null ? null : _createWindow.ViewModelObject as global::WindowCreateViewModel;
        lobbyManager.user = _user == null ? null : _user.ViewModelObject as global::UserViewModel;
        lobbyManager.leaderboard = _leaderboard == null ? null : _leaderboard.ViewModelObject as global::LeaderboardViewModel;

    }

    public virtual void ExecuteLogout ()
    {
        this.ExecuteCommand(LobbyManager.Logout);
    }

    public virtual void ExecuteUpdateRoomList ()
    {
        this.ExecuteCommand(LobbyManager.UpdateRoomList);
    }

    /// <summary>
    /// The room string is passed to the command unchanged; the 4P variant below does the same for
    /// JoinGameRoom4P.
    /// </summary>
    public virtual void ExecuteJoinGameRoom (String arg)
    {
        this.ExecuteCommand(LobbyManager.JoinGameRoom, arg);
    }

    public virtual void ExecuteEnterRoom ()
    {
        this.ExecuteCommand(LobbyManager.EnterRoom);
    }

    public virtual void ExecuteCreateGameRoom ()
    {
        this.ExecuteCommand(LobbyManager.CreateGameRoom);
    }

    public virtual void ExecuteJoinGameRoom4P (String arg)
    {
        this.ExecuteCommand(LobbyManager.JoinGameRoom4P, arg);
    }

    public virtual void ExecuteEnterRoom4P ()
    {
        this.ExecuteCommand(LobbyManager.EnterRoom4P);
    }

    public virtual void ExecuteEnterRoom3P ()
    {
        this.ExecuteCommand(LobbyManager.EnterRoom3P);
    }
}
