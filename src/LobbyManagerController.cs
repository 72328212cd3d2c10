/*
 * Drives the lobby through the SmartFoxServer client shared on SFSManagerController.
 * Initialization copies the local user's name and avatar variable into the view model and
 * subscribes to room-join and room-added events. Joining and creating rooms is passed to
 * SFSManagerController. When a room is joined, the join handler picks the two-, three- or
 * four-player transition from the room's capacity. Logout waits for the server's LOGOUT event
 * before it removes the lobby listeners and runs the base logout.
 */
using UnityEngine;
using Sfs2X.Requests;
using Invert.MVVM;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;

public class LobbyManagerController : LobbyManagerControllerBase
{
    public override void InitializeLobbyManager(LobbyManagerViewModel lobbyManager)
    {
        // Registered once here and removed after the first join or a logout, so a later join is only
        // routed if this is registered again.
        SFSManagerController.smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnUserEnterRoom);
        SFSManagerController.smartFox.AddEventListener(SFSEvent.ROOM_ADD, SFSManagerController.OnRoomAdded);

       
        LobbyManager.user.username = SFSManagerController.smartFox.MySelf.Name;
        // Reads the index from the logged-in user's "avatar" variable, so that variable has to
        // exist on the user.
        LobbyManager.user.avatarIndex = SFSManagerController.smartFox.MySelf.GetVariable("avatar").GetIntValue();

    }

    public override void Logout()
    {
        // The listener is added before the request is sent, so the reply reaches OnLogout.
        SFSManagerController.smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
        SFSManagerController.smartFox.Send(new LogoutRequest());
    }

    public void OnLogout(BaseEvent evt)
    {
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGOUT, OnLogout);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN, OnUserEnterRoom);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.ROOM_ADD, SFSManagerController.OnRoomAdded);
        // The base logout runs only once the server has reported the logout.
        base.Logout();
    }

    public void JoinPrivateGameRoom(string roomName, string password)
    {
        SFSManagerController.JoinPrivateRoom(roomName, password);
    }

    public override void UpdateRoomList()
    {
        base.UpdateRoomList();
        RoomListController.SetupRoomList();
    }

    public override void JoinGameRoom(string roomName)
    {
        SFSManagerController.JoinRoom(roomName);
        // The server join is sent first; entering the room by its capacity happens later in
        // OnUserEnterRoom, when the join event arrives.
        base.JoinGameRoom(roomName);
    }

    public override void JoinGameRoom4P(string roomName)
    {
        SFSManagerController.JoinRoom(roomName);
        base.JoinGameRoom4P(roomName);
    }

    public override void CreateGameRoom()
    {
        base.CreateGameRoom();
        string password = string.Empty;
        // Public rooms are created with an empty password.
        if (LobbyManager.createWindow.isPrivate)
        {
            password = LobbyManager.createWindow.password;
        }

        SFSManagerController.CreateGameRoom(LobbyManager.createWindow.gameName, 
                                            LobbyManager.createWindow.nbPlayers, 
                                            LobbyManager.createWindow.isComplex, 
                                            LobbyManager.createWindow.pointsToWin,
                                            password);
    }




    public void OnUserEnterRoom(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];

        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN, OnUserEnterRoom);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.ROOM_ADD, SFSManagerController.OnRoomAdded);

        // A room of any other capacity still has its listeners removed, but no room transition
        // runs.
        if (room.MaxUsers == 2)
        {
            EnterRoom();
        } 
        else if (room.MaxUsers == 3) 
        {
            EnterRoom3P();
        }
        else if (room.MaxUsers == 4) 
        {
            EnterRoom4P();
        }

    }


}
