// Stand-in for the SmartFoxServer 2X client API (Sfs2X): events (BaseEvent, SFSEvent and its
// constants), the listener delegate, and the empty namespaces the game imports without using them.
using System.Collections;
using System.Text;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, Hashtable args = null)
        {
            Type = type;
            Params = args ?? new Hashtable();
        }

        public string Type { get; private set; }

        /// <summary>Event arguments: Params["k"] is null for a missing key.</summary>
        public Hashtable Params { get; private set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[Event: " + Type);
            foreach (DictionaryEntry e in Params)
                sb.Append(", " + e.Key + "=" + e.Value);
            return sb.Append("]").ToString();
        }
    }

    public class SFSEvent : BaseEvent
    {
        // The same strings name the events on the wire (stubs/SmartFoxServer).
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string ROOM_ADD = "roomAdd";
        public const string ROOM_REMOVE = "roomRemove";
        public const string ROOM_CREATION_ERROR = "roomCreationError";
        public const string USER_ENTER_ROOM = "userEnterRoom";
        public const string USER_EXIT_ROOM = "userExitRoom";
        public const string USER_COUNT_CHANGE = "userCountChange";
        public const string ROOM_VARIABLES_UPDATE = "roomVariablesUpdate";
        public const string PUBLIC_MESSAGE = "publicMessage";
        public const string EXTENSION_RESPONSE = "extensionResponse";

        public SFSEvent(string type, Hashtable args = null) : base(type, args)
        {
        }
    }
}

// Imported by the game (SFSManagerView.cs) but nothing from it is used.
namespace Sfs2X.Exceptions
{
}
