// Stand-in for the SmartFoxServer 2X client API (Sfs2X): the client-side entities Room and User and
// the variables (UserVariable, SFSRoomVariable), filled from the server stand-in's JSON descriptions.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public class Room
    {
        private readonly Dictionary<string, SFSRoomVariable> _variables = new Dictionary<string, SFSRoomVariable>();

        internal Room(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string GroupId { get; private set; }
        public bool IsGame { get; private set; }
        public bool IsHidden { get; private set; }
        public bool IsPasswordProtected { get; private set; }
        public int MaxUsers { get; private set; }
        public int UserCount { get; internal set; }

        /// <summary>The room variable of that name, or null.</summary>
        public SFSRoomVariable GetVariable(string name)
        {
            SFSRoomVariable v;
            return _variables.TryGetValue(name, out v) ? v : null;
        }

        /// <summary>Reads a room description: id, name, group, isGame, isHidden, isPasswordProtected,
        /// maxUsers, userCount, vars (the users are read by the caller).</summary>
        internal void Update(JsonNode d)
        {
            Name = (string)d["name"];
            GroupId = (string)d["group"];
            IsGame = (bool)d["isGame"];
            IsHidden = (bool)d["isHidden"];
            IsPasswordProtected = (bool)d["isPasswordProtected"];
            MaxUsers = (int)d["maxUsers"];
            UserCount = (int)d["userCount"];
            _variables.Clear();
            SetVariables(d["vars"]);
        }

        internal List<string> SetVariables(JsonNode vars)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, object> kv in SFSWire.DecodeMap(vars))
            {
                if (kv.Value == null)
                    _variables.Remove(kv.Key);
                else
                    _variables[kv.Key] = new SFSRoomVariable(kv.Key, kv.Value);
                names.Add(kv.Key);
            }
            return names;
        }

        public override string ToString()
        {
            return "[Room: " + Name + ", Id: " + Id + ", GroupId: " + GroupId + "]";
        }
    }

    public class User
    {
        private readonly Dictionary<string, UserVariable> _variables = new Dictionary<string, UserVariable>();

        internal User(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }

        /// <summary>The player id in the (game) room the user is in, 1..MaxUsers; 0 outside game rooms.</summary>
        public int PlayerId { get; internal set; }

        /// <summary>The user variable of that name, or null.</summary>
        public UserVariable GetVariable(string name)
        {
            UserVariable v;
            return _variables.TryGetValue(name, out v) ? v : null;
        }

        /// <summary>Reads a user description: id, name, playerId, vars.</summary>
        internal static User FromJson(JsonNode d)
        {
            User user = new User((int)d["id"], (string)d["name"]);
            user.PlayerId = (int)d["playerId"];
            foreach (KeyValuePair<string, object> kv in SFSWire.DecodeMap(d["vars"]))
                user._variables[kv.Key] = new UserVariable(kv.Key, kv.Value);
            return user;
        }

        public override string ToString()
        {
            return "[User: " + Name + ", Id: " + Id + "]";
        }
    }
}

namespace Sfs2X.Entities.Variables
{
    public class UserVariable
    {
        public UserVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public int GetIntValue() { return (int)Value; }
        public bool GetBoolValue() { return (bool)Value; }
        public string GetStringValue() { return (string)Value; }

        public override string ToString()
        {
            return "[Var: " + Name + "=" + Value + "]";
        }
    }

    /// <summary>A room variable; it is a UserVariable so that the game's casts work.</summary>
    public class SFSRoomVariable : UserVariable
    {
        public SFSRoomVariable(string name, object value) : base(name, value)
        {
        }

        /// <summary>Accepted for the game's call; the server stand-in does not enforce it.</summary>
        public bool IsPrivate { get; set; }
    }
}
