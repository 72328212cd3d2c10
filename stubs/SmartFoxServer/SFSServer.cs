// Stand-in for the SmartFoxServer 2X game server: a plain in-process server on a real TcpListener,
// speaking the JSON-line protocol of the Sfs2X stand-in. It keeps zones ("SignUp": guest logins and
// the "$SignUp.Submit" command storing accounts; "Ronda2015": login against the stored accounts with
// the MD5 password), users with their avatar variable, rooms (create, join with password check,
// leave, the enter/exit/count/add/remove/variable events), public messages and logout. It plays no
// card game: room-level extension requests go to the host's RoomExtensionHandler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace SmartFoxServer
{
    public class SFSServer : IDisposable
    {
        public const string SignUpZone = "SignUp";
        public const string GameZone = "Ronda2015";
        public const string SignUpCommand = "$SignUp.Submit";

        private readonly object _gate = new object();
        private readonly List<ServerAccount> _accounts = new List<ServerAccount>();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly List<ServerUser> _users = new List<ServerUser>();
        private readonly List<ServerRoom> _rooms = new List<ServerRoom>();
        private TcpListener _listener;
        private int _lastUserId;
        private int _lastRoomId;

        public SFSServer(string host = "127.0.0.1", int port = 9933)
        {
            Host = host;
            Port = port;
        }

        public string Host { get; private set; }

        /// <summary>The listening port (the one chosen by the system after Start when 0 was given).</summary>
        public int Port { get; private set; }

        /// <summary>Gets every extension request sent to a room by a user in that room:
        /// (sender, room, cmd, params). Runs on a server thread holding the server lock; it may
        /// call back into the server (SendExtensionResponse, SetRoomVariable...) but must not block.</summary>
        public Action<ServerUser, ServerRoom, string, SFSObject> RoomExtensionHandler { get; set; }

        // ---------------------------------------------------------------- host API

        public void Start()
        {
            lock (_gate)
            {
                if (_listener != null)
                    return;
                TcpListener listener = new TcpListener(IPAddress.Parse(Host), Port);
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                _listener = listener;
                Task.Run(() => Accept(listener));
            }
        }

        /// <summary>Stops listening and closes every connection; users and rooms are cleared,
        /// accounts are kept (Start may be called again).</summary>
        public void Stop()
        {
            lock (_gate)
            {
                if (_listener == null)
                    return;
                _listener.Stop();
                _listener = null;
                foreach (Session s in _sessions)
                    s.Close();
                _sessions.Clear();
                _users.Clear();
                _rooms.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Stores an account (plain password). Throws if the name exists (case-insensitive).</summary>
        public ServerAccount AddAccount(string name, string password, int avatar = 0, int points = 0)
        {
            lock (_gate)
            {
                if (FindAccount(name) != null)
                    throw new ArgumentException("Account " + name + " already exists");
                ServerAccount account = new ServerAccount(name, password, "", avatar, points);
                _accounts.Add(account);
                return account;
            }
        }

        public List<ServerAccount> Accounts
        {
            get { lock (_gate) return _accounts.ToList(); }
        }

        public ServerAccount GetAccount(string name)
        {
            lock (_gate) return FindAccount(name);
        }

        public List<ServerRoom> Rooms
        {
            get { lock (_gate) return _rooms.ToList(); }
        }

        public ServerRoom GetRoom(string name)
        {
            lock (_gate) return _rooms.FirstOrDefault(r => r.Name == name);
        }

        /// <summary>The logged-in users.</summary>
        public List<ServerUser> Users
        {
            get { lock (_gate) return _users.ToList(); }
        }

        /// <summary>Sets a room variable (int, bool or string; null removes it) and sends
        /// ROOM_VARIABLES_UPDATE to every user of the room's zone.</summary>
        public void SetRoomVariable(ServerRoom room, string name, object value)
        {
            lock (_gate)
            {
                JsonObject vars = SFSWire.EncodeMap(new Dictionary<string, object> { { name, value } });
                if (value == null)
                    room.VariableMap.Remove(name);
                else
                    room.VariableMap[name] = value;
                if (_rooms.Contains(room))
                    ToZone(room.Zone, Event(SFSEvent.ROOM_VARIABLES_UPDATE, "room", room.Id, "vars", vars));
            }
        }

        /// <summary>Sends EXTENSION_RESPONSE {cmd, params, sourceRoom} to a logged-in user.</summary>
        public void SendExtensionResponse(ServerUser to, string cmd, SFSObject data, ServerRoom room = null)
        {
            lock (_gate)
            {
                if (!_users.Contains(to))
                    return;
                to.Session.Send(Event(SFSEvent.EXTENSION_RESPONSE, "cmd", cmd,
                    "params", data == null ? new JsonObject() : data.ToJson(), "room", room == null ? null : (JsonNode)room.Id));
            }
        }

        /// <summary>Closes the user's connection (the client gets CONNECTION_LOST); the user leaves its room.</summary>
        public void DropConnection(ServerUser user)
        {
            lock (_gate)
                Drop(user.Session);
        }

        // ---------------------------------------------------------------- connections

        private async Task Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(tcp);
                lock (_gate)
                {
                    if (_listener != listener)
                    {
                        session.Close();
                        return;
                    }
                    _sessions.Add(session);
                }
                new Thread(() => Read(session)) { IsBackground = true, Name = "SFSServer session" }.Start();
            }
        }

        private void Read(Session session)
        {
            try
            {
                string line;
                while ((line = session.Reader.ReadLine()) != null)
                {
                    JsonNode msg;
                    try
                    {
                        msg = JsonNode.Parse(line);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    lock (_gate)
                    {
                        if (!_sessions.Contains(session))
                            break;
                        try
                        {
                            Handle(session, msg);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("[SFSServer] Error handling " + line + ": " + e);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (_gate)
                Drop(session);
        }

        private void Drop(Session session)
        {
            session.Close();
            if (!_sessions.Remove(session))
                return;
            if (session.User != null)
                RemoveUser(session.User);
        }

        // ---------------------------------------------------------------- requests (under the lock)

        private void Handle(Session session, JsonNode msg)
        {
            string request = (string)msg["r"];
            ServerUser user = session.User;
            if (request == "login")
            {
                Login(session, (string)msg["user"] ?? "", (string)msg["pass"] ?? "", (string)msg["zone"]);
                return;
            }
            if (request == "logout")
            {
                string zone = user == null ? null : user.Zone;
                if (user != null)
                    RemoveUser(user);
                session.Send(Event(SFSEvent.LOGOUT, "zone", zone));
                return;
            }
            if (user == null)
                return; // not logged in: the request is dropped
            switch (request)
            {
                case "create":
                    CreateRoom(user, msg);
                    break;
                case "join":
                    JoinRequest(user, msg["room"], (string)msg["pass"]);
                    break;
                case "leave":
                    if (user.Room != null && (msg["room"] == null || (int)msg["room"] == user.Room.Id))
                        LeaveRoom(user, true);
                    break;
                case "pubmsg":
                    if (user.Room != null && msg["room"] != null && (int)msg["room"] == user.Room.Id)
                    {
                        JsonObject sender = user.ToJson();
                        foreach (ServerUser u in user.Room.UserList)
                            u.Session.Send(Event(SFSEvent.PUBLIC_MESSAGE, "message", (string)msg["message"], "sender", sender.DeepClone(), "room", user.Room.Id));
                    }
                    break;
                case "ext":
                    Extension(user, (string)msg["cmd"], SFSObject.FromJson(msg["params"]), msg["room"]);
                    break;
            }
        }

        private void Login(Session session, string name, string pass, string zone)
        {
            string userName;
            int avatar = 0;
            if (zone == SignUpZone)
            {
                userName = name.Length == 0 ? "Guest_" + (_lastUserId + 1) : name;
            }
            else if (zone == GameZone)
            {
                ServerAccount account = name.Length == 0 ? null : FindAccount(name);
                if (account == null)
                {
                    Error(session, SFSEvent.LOGIN_ERROR, 2, name);
                    return;
                }
                if (pass != PasswordUtil.MD5Password(account.Password))
                {
                    Error(session, SFSEvent.LOGIN_ERROR, 3, name);
                    return;
                }
                userName = account.Name;
                avatar = account.Avatar;
            }
            else
            {
                Error(session, SFSEvent.LOGIN_ERROR, 1, zone ?? "");
                return;
            }
            if (_users.Any(u => u != session.User && u.Zone == zone && string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase)))
            {
                Error(session, SFSEvent.LOGIN_ERROR, 6, userName, zone);
                return;
            }
            if (session.User != null)
                RemoveUser(session.User); // a login while logged in ends the old session silently
            ServerUser user = new ServerUser(++_lastUserId, userName, zone, avatar, session);
            session.User = user;
            _users.Add(user);
            JsonArray rooms = new JsonArray(_rooms.Where(r => r.Zone == zone).Select(r => (JsonNode)r.ToJson()).ToArray());
            session.Send(Event(SFSEvent.LOGIN, "zone", zone, "user", user.ToJson(), "rooms", rooms));
        }

        /// <summary>Removes a logged-in user: it leaves its room (exit events to the others only).</summary>
        private void RemoveUser(ServerUser user)
        {
            _users.Remove(user);
            if (user.Session.User == user)
                user.Session.User = null;
            LeaveRoom(user, false);
        }

        private void CreateRoom(ServerUser user, JsonNode msg)
        {
            string name = (string)msg["name"] ?? "";
            if (_rooms.Any(r => r.Zone == user.Zone && r.Name == name))
            {
                Error(user.Session, SFSEvent.ROOM_CREATION_ERROR, 12, name);
                return;
            }
            ServerRoom room = new ServerRoom(_gate, ++_lastRoomId, user.Zone, name, (string)msg["group"] ?? "default",
                (bool)msg["isGame"], Math.Max(1, (int)msg["maxUsers"]), (string)msg["password"]);
            foreach (KeyValuePair<string, object> kv in SFSWire.DecodeMap(msg["vars"]))
                if (kv.Value != null)
                    room.VariableMap[kv.Key] = kv.Value;
            _rooms.Add(room);
            ToZone(room.Zone, Event(SFSEvent.ROOM_ADD, "room", room.ToJson()));
            if ((bool)msg["autoJoin"])
                JoinRoom(user, room);
        }

        private void JoinRequest(ServerUser user, JsonNode id, string pass)
        {
            ServerRoom room = id == null ? null
                : id.GetValueKind() == System.Text.Json.JsonValueKind.Number
                    ? _rooms.FirstOrDefault(r => r.Zone == user.Zone && r.Id == (int)id)
                    : _rooms.FirstOrDefault(r => r.Zone == user.Zone && r.Name == (string)id);
            if (room == null)
                Error(user.Session, SFSEvent.ROOM_JOIN_ERROR, 22, id == null ? "" : id.ToString());
            else if (user.Room == room)
                Error(user.Session, SFSEvent.ROOM_JOIN_ERROR, 19, user.Name, room.Name);
            else if (!string.IsNullOrEmpty(room.Password) && pass != room.Password)
                Error(user.Session, SFSEvent.ROOM_JOIN_ERROR, 21, room.Name);
            else if (room.UserList.Count >= room.MaxUsers)
                Error(user.Session, SFSEvent.ROOM_JOIN_ERROR, 20, room.Name);
            else
                JoinRoom(user, room);
        }

        private void JoinRoom(ServerUser user, ServerRoom room)
        {
            LeaveRoom(user, true);
            int playerId = 0;
            if (room.IsGame)
                for (playerId = 1; room.UserList.Any(u => u.PlayerId == playerId); playerId++)
                {
                }
            user.PlayerId = playerId;
            user.Room = room;
            room.UserList.Add(user);
            user.Session.Send(Event(SFSEvent.ROOM_JOIN, "room", room.ToJson()));
            foreach (ServerUser other in room.UserList.Where(u => u != user))
                other.Session.Send(Event(SFSEvent.USER_ENTER_ROOM, "user", user.ToJson(), "room", room.Id));
            ToZone(room.Zone, Event(SFSEvent.USER_COUNT_CHANGE, "room", room.Id, "uCount", room.UserList.Count));
        }

        /// <summary>USER_EXIT_ROOM to everyone in the room (the leaver too if tellLeaver), count
        /// change to the zone, and an empty game room is removed.</summary>
        private void LeaveRoom(ServerUser user, bool tellLeaver)
        {
            ServerRoom room = user.Room;
            if (room == null)
                return;
            JsonObject exit = Event(SFSEvent.USER_EXIT_ROOM, "user", user.ToJson(), "room", room.Id);
            foreach (ServerUser u in room.UserList)
                if (u != user || tellLeaver)
                    u.Session.Send(exit);
            room.UserList.Remove(user);
            user.Room = null;
            ToZone(room.Zone, Event(SFSEvent.USER_COUNT_CHANGE, "room", room.Id, "uCount", room.UserList.Count));
            user.PlayerId = 0;
            // Only an emptied game room is removed here, and a regular room stays even after it
            // empties and its creator has gone, unlike SmartFoxServer 2X, whose default removal
            // mode also removes a user-created regular room once it is empty and its creator has
            // left the zone.
            if (room.IsGame && room.UserList.Count == 0 && _rooms.Remove(room))
                ToZone(room.Zone, Event(SFSEvent.ROOM_REMOVE, "room", room.Id));
        }

        private void Extension(ServerUser user, string cmd, SFSObject data, JsonNode roomId)
        {
            if (roomId == null)
            {
                if (user.Zone == SignUpZone && cmd == SignUpCommand)
                    SignUp(user, data);
                return; // other zone commands are ignored
            }
            if (user.Room == null || user.Room.Id != (int)roomId || RoomExtensionHandler == null)
                return;
            try
            {
                RoomExtensionHandler(user, user.Room, cmd, data);
            }
            catch (Exception e)
            {
                Console.WriteLine("[SFSServer] RoomExtensionHandler failed on " + cmd + ": " + e);
            }
        }

        private void SignUp(ServerUser user, SFSObject data)
        {
            string name = data.GetUtfString("username") ?? "";
            SFSObject reply = new SFSObject();
            if (name.Length == 0)
            {
                reply.PutUtfString("errorMessage", "Le pseudo est obligatoire.");
            }
            else if (FindAccount(name) != null)
            {
                reply.PutUtfString("errorMessage", "Le pseudo " + name + " est déjà pris, veuillez en choisir un autre.");
            }
            else
            {
                _accounts.Add(new ServerAccount(name, data.GetUtfString("password") ?? "", data.GetUtfString("email") ?? "", data.GetInt("avatar"), 0));
                reply.PutBool("success", true);
            }
            SendExtensionResponse(user, SignUpCommand, reply);
        }

        // ---------------------------------------------------------------- helpers

        private ServerAccount FindAccount(string name)
        {
            return _accounts.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private void ToZone(string zone, JsonObject msg)
        {
            foreach (ServerUser u in _users)
                if (u.Zone == zone)
                    u.Session.Send(msg);
        }

        private static void Error(Session session, string type, int code, params string[] args)
        {
            session.Send(Event(type, "code", code, "args", new JsonArray(args.Select(a => (JsonNode)a).ToArray())));
        }

        /// <summary>{"e": type, key1: value1, ...}</summary>
        private static JsonObject Event(string type, params object[] pairs)
        {
            JsonObject msg = new JsonObject { ["e"] = type };
            for (int i = 0; i < pairs.Length; i += 2)
            {
                object v = pairs[i + 1];
                msg[(string)pairs[i]] = v == null ? null : v is JsonNode ? (JsonNode)v : v is int ? (JsonNode)(int)v : (JsonNode)(string)v;
            }
            return msg;
        }
    }
}
