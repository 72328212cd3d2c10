/*
 * Joins a lobby room through the lobby manager: a private room with its password, a public room by
 * name only.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class RoomController : RoomControllerBase
{
	public override void InitializeRoom(RoomViewModel room)
	{
	}

    public override void Join(RoomViewModel room)
    {
        base.Join(room);
        // A private room with an empty password is not joined.
        if (room.isPrivate && room.password != string.Empty)
        {
            RoomListController.LobbyManagerController.JoinPrivateGameRoom(room.roomName, room.password);
        }
        else if (!room.isPrivate)
        {
            RoomListController.LobbyManagerController.JoinGameRoom(room.roomName);
        }
    }
}
