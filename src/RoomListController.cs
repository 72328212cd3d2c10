/*
 * Rebuilds the displayed room list from the SmartFox client's current rooms. Only visible game
 * rooms whose gameStarted variable is false are kept, and each one's name, creator, point target,
 * player counts and access type go into a new RoomViewModel.
 */
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using UnityEngine;

public class RoomListController : RoomListControllerBase
{

	public override void InitializeRoomList(RoomListViewModel roomList)
	{
        SetupRoomList();
	}

    public void SetupRoomList()
    {
        // The list is cleared first, so each refresh replaces the old entries rather than
        // appending to them.
        RoomList.rooms.Clear();
        List<Room> list = SFSManagerController.smartFox.RoomList;
        List<string> noDoubleRoom = new List<string>();
        foreach (Room m in list)
        {

            if(m.IsGame)
            Debug.Log("gameStarted = " + m.GetVariable("gameStarted").GetBoolValue());

            // Non-game rooms are skipped before gameStarted is read, so only game rooms need that
            // variable.
            if (!m.IsGame || m.IsHidden || m.GetVariable("gameStarted").GetBoolValue())
            {
                continue;
            }
            noDoubleRoom.Add(m.Name);
            RoomViewModel room = new RoomViewModel(RoomController);
            room.roomName = m.Name;
            room.creatorName = m.GetVariable("creator").GetStringValue();
            room.points = m.GetVariable("pointsToWin").GetIntValue();
            room.nbPlayers = m.UserCount;
            room.nbPlayersMax = m.MaxUsers;
            // Password protection sets both the localized type label and isPrivate, which
            // RoomController.Join uses to choose how to join.
            if(m.IsPasswordProtected)
            {
                room.type = Localization.Get("RoomPrivate");
                room.isPrivate = true;
            }
            else
            {
                room.type = Localization.Get("RoomPublic");
                room.isPrivate = false;
            }
            RoomList.rooms.Add(room);
        }
    }

    public override void GetAllRooms()
    {
        base.GetAllRooms();
        SetupRoomList();
    }
}
