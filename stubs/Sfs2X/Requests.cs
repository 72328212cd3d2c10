// Stand-in for the SmartFoxServer 2X client API (Sfs2X): the request classes the game sends, with
// RoomSettings/RoomEvents/RoomExtension. Each request turns itself into one JSON message for the
// server stand-in (stubs/SmartFoxServer), key "r" naming the request.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Requests
{
    public abstract class BaseRequest
    {
        internal abstract JsonObject ToMessage(SmartFox sfs);

        internal static JsonNode RoomId(Room room)
        {
            return room == null ? null : (JsonNode)room.Id;
        }

        internal static JsonObject Encode(ISFSObject parameters)
        {
            return parameters == null ? new JsonObject() : ((SFSObject)parameters).ToJson();
        }
    }

    public class LoginRequest : BaseRequest
    {
        private readonly string _userName, _password, _zoneName;

        public LoginRequest(string userName, string password = "", string zoneName = null)
        {
            _userName = userName;
            _password = password;
            _zoneName = zoneName;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            return new JsonObject { ["r"] = "login", ["user"] = _userName ?? "", ["pass"] = _password ?? "", ["zone"] = _zoneName };
        }
    }

    public class LogoutRequest : BaseRequest
    {
        internal override JsonObject ToMessage(SmartFox sfs)
        {
            return new JsonObject { ["r"] = "logout" };
        }
    }

    /// <summary>
    /// Join a room by name (string) or id (int). A user is in at most one room on the server
    /// stand-in: joining always leaves the current room, so roomIdToLeave changes nothing, and
    /// there are no spectators (asSpectator is ignored).
    /// </summary>
    public class JoinRoomRequest : BaseRequest
    {
        private readonly object _id;
        private readonly string _pass;

        public JoinRoomRequest(object id, string pass = null, int? roomIdToLeave = null, bool asSpectator = false)
        {
            _id = id;
            _pass = pass;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            JsonNode room = _id is int ? (JsonNode)(int)_id : (JsonNode)(_id + string.Empty);
            return new JsonObject { ["r"] = "join", ["room"] = room, ["pass"] = _pass };
        }
    }

    /// <summary>Leaves the given room, by default the last joined room.</summary>
    public class LeaveRoomRequest : BaseRequest
    {
        private readonly Room _room;

        public LeaveRoomRequest(Room room = null)
        {
            _room = room;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            return new JsonObject { ["r"] = "leave", ["room"] = RoomId(_room ?? sfs.LastJoinedRoom) };
        }
    }

    /// <summary>Creates a room; with autoJoin the creator joins it (leaving its current room).</summary>
    public class CreateRoomRequest : BaseRequest
    {
        private readonly RoomSettings _settings;
        private readonly bool _autoJoin;

        public CreateRoomRequest(RoomSettings settings, bool autoJoin = false, Room roomToLeave = null)
        {
            _settings = settings;
            _autoJoin = autoJoin;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            List<KeyValuePair<string, object>> vars = new List<KeyValuePair<string, object>>();
            foreach (SFSRoomVariable v in _settings.Variables)
                vars.Add(new KeyValuePair<string, object>(v.Name, v.Value));
            return new JsonObject
            {
                ["r"] = "create",
                ["name"] = _settings.Name,
                ["group"] = _settings.GroupId,
                ["isGame"] = _settings.IsGame,
                ["maxUsers"] = (int)_settings.MaxUsers,
                ["password"] = _settings.Password,
                ["vars"] = SFSWire.EncodeMap(vars),
                ["autoJoin"] = _autoJoin,
            };
        }
    }

    /// <summary>A command to a room extension (room given) or to the zone extension (room null).
    /// useUDP is ignored.</summary>
    public class ExtensionRequest : BaseRequest
    {
        private readonly string _cmd;
        private readonly ISFSObject _params;
        private readonly Room _room;

        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room = null, bool useUDP = false)
        {
            _cmd = extCmd;
            _params = parameters;
            _room = room;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            return new JsonObject { ["r"] = "ext", ["cmd"] = _cmd, ["params"] = Encode(_params), ["room"] = RoomId(_room) };
        }
    }

    /// <summary>A chat message to everyone in the room (by default the last joined room),
    /// sender included. The extra parameters are not sent.</summary>
    public class PublicMessageRequest : BaseRequest
    {
        private readonly string _message;
        private readonly Room _room;

        public PublicMessageRequest(string message, ISFSObject parameters = null, Room targetRoom = null)
        {
            _message = message;
            _room = targetRoom;
        }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            return new JsonObject { ["r"] = "pubmsg", ["message"] = _message, ["room"] = RoomId(_room ?? sfs.LastJoinedRoom) };
        }
    }

    /// <summary>Room settings. Events, MaxSpectators and Extension are accepted and not sent: the
    /// server stand-in always sends the enter/exit/count events and routes every room-level
    /// extension request to its host's handler.</summary>
    public class RoomSettings
    {
        public RoomSettings(string name)
        {
            Name = name;
            GroupId = "default";
            MaxUsers = 10;
            Variables = new List<SFSRoomVariable>();
            Events = new RoomEvents();
        }

        public string Name { get; set; }
        public string GroupId { get; set; }
        public bool IsGame { get; set; }
        public short MaxUsers { get; set; }
        public short MaxSpectators { get; set; }
        public string Password { get; set; }
        public List<SFSRoomVariable> Variables { get; set; }
        public RoomEvents Events { get; set; }
        public RoomExtension Extension { get; set; }
    }

    public class RoomEvents
    {
        public bool AllowUserEnter { get; set; }
        public bool AllowUserExit { get; set; }
        public bool AllowUserCountChange { get; set; }
    }

    public class RoomExtension
    {
        public RoomExtension(string id, string className)
        {
            Id = id;
            ClassName = className;
        }

        public string Id { get; private set; }
        public string ClassName { get; private set; }
    }
}
