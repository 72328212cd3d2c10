// Stand-in for the SmartFoxServer 2X game server (in-process, no card game): the server-side
// entities. ServerAccount is a stored account, ServerUser a logged-in user, ServerRoom a room.
// Their state changes only under the SFSServer lock; the getters hand out copies.
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace SmartFoxServer
{
    public class ServerAccount
    {
        internal ServerAccount(string name, string password, string email, int avatar, int points)
        {
            Name = name;
            Password = password;
            Email = email;
            Avatar = avatar;
            Points = points;
        }

        public string Name { get; private set; }

        /// <summary>The plain password; a login sends MD5Password of it.</summary>
        public string Password { get; private set; }
        public string Email { get; private set; }
        public int Avatar { get; private set; }

        /// <summary>Ranking points, set only by the host; they order the ranking services.</summary>
        public int Points { get; set; }

        public override string ToString()
        {
            return "[Account: " + Name + ", points " + Points + "]";
        }
    }

    public class ServerUser
    {
        internal ServerUser(int id, string name, string zone, int avatar, Session session)
        {
            Id = id;
            Name = name;
            Zone = zone;
            Avatar = avatar;
            Session = session;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Zone { get; private set; }

        /// <summary>The user variable "avatar" (the account's avatar, 0 for guests).</summary>
        public int Avatar { get; private set; }

        /// <summary>1..MaxUsers in a game room, else 0.</summary>
        public int PlayerId { get; internal set; }

        /// <summary>The room the user is in (at most one), or null.</summary>
        public ServerRoom Room { get; internal set; }

        internal Session Session { get; private set; }

        internal JsonObject ToJson()
        {
            return new JsonObject
            {
                ["id"] = Id,
                ["name"] = Name,
                ["playerId"] = PlayerId,
                ["vars"] = SFSWire.EncodeMap(new Dictionary<string, object> { { "avatar", Avatar } }),
            };
        }

        public override string ToString()
        {
            return "[ServerUser: " + Name + ", Id " + Id + ", zone " + Zone + ", PlayerId " + PlayerId + "]";
        }
    }

    public class ServerRoom
    {
        private readonly object _gate;
        internal readonly List<ServerUser> UserList = new List<ServerUser>();
        internal readonly Dictionary<string, object> VariableMap = new Dictionary<string, object>();

        internal ServerRoom(object gate, int id, string zone, string name, string groupId, bool isGame, int maxUsers, string password)
        {
            _gate = gate;
            Id = id;
            Zone = zone;
            Name = name;
            GroupId = groupId;
            IsGame = isGame;
            MaxUsers = maxUsers;
            Password = password;
        }

        public int Id { get; private set; }
        public string Zone { get; private set; }
        public string Name { get; private set; }
        public string GroupId { get; private set; }
        public bool IsGame { get; private set; }
        public int MaxUsers { get; private set; }

        /// <summary>The plain room password; null or empty for a public room.</summary>
        public string Password { get; private set; }

        /// <summary>A copy of the users in the room, in joining order.</summary>
        public List<ServerUser> Users
        {
            get { lock (_gate) return UserList.ToList(); }
        }

        /// <summary>A copy of the room variables (int, bool or string values).</summary>
        public Dictionary<string, object> Variables
        {
            get { lock (_gate) return new Dictionary<string, object>(VariableMap); }
        }

        public object GetVariable(string name)
        {
            lock (_gate)
            {
                object v;
                return VariableMap.TryGetValue(name, out v) ? v : null;
            }
        }

        internal JsonObject ToJson()
        {
            return new JsonObject
            {
                ["id"] = Id,
                ["name"] = Name,
                ["group"] = GroupId,
                ["isGame"] = IsGame,
                ["isHidden"] = false,
                ["isPasswordProtected"] = !string.IsNullOrEmpty(Password),
                ["maxUsers"] = MaxUsers,
                ["userCount"] = UserList.Count,
                ["vars"] = SFSWire.EncodeMap(VariableMap),
                ["users"] = new JsonArray(UserList.Select(u => (JsonNode)u.ToJson()).ToArray()),
            };
        }

        public override string ToString()
        {
            return "[ServerRoom: " + Name + ", Id " + Id + ", users " + UserList.Count + "/" + MaxUsers + "]";
        }
    }

    /// <summary>One client connection: JSON lines in and out.</summary>
    internal sealed class Session
    {
        private readonly TcpClient _tcp;
        private readonly StreamWriter _writer;

        public Session(TcpClient tcp)
        {
            _tcp = tcp;
            _tcp.NoDelay = true;
            NetworkStream stream = tcp.GetStream();
            _writer = new StreamWriter(stream, new UTF8Encoding(false));
            Reader = new StreamReader(stream, new UTF8Encoding(false));
        }

        public StreamReader Reader { get; private set; }

        /// <summary>The logged-in user of this connection, or null.</summary>
        public ServerUser User { get; set; }

        public void Send(JsonObject msg)
        {
            string line = msg.ToJsonString();
            lock (this)
            {
                try
                {
                    _writer.Write(line + "\n");
                    _writer.Flush();
                }
                catch (System.Exception)
                {
                    // A closed connection: its reader thread cleans up.
                }
            }
        }

        public void Close()
        {
            try
            {
                _tcp.Close();
            }
            catch (System.Exception)
            {
            }
        }
    }
}
