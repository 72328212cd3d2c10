// Stand-in for the SmartFoxServer 2X client API (Sfs2X): the SmartFox client. It talks to the
// server stand-in (stubs/SmartFoxServer) over a real TCP connection, one JSON object a line; a
// reader thread queues what arrives, and ProcessEvents() applies it to the client state (MySelf,
// CurrentZone, RoomList, LastJoinedRoom) and dispatches the events on the caller's thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly bool _debug;
        private readonly object _sync = new object();
        private readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        private readonly Dictionary<string, List<EventListenerDelegate>> _listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly List<KeyValuePair<LogLevel, EventListenerDelegate>> _logListeners = new List<KeyValuePair<LogLevel, EventListenerDelegate>>();
        private Link _link;

        /// <summary>With debug, DEBUG log events report every request and server message.</summary>
        public SmartFox(bool debug = false)
        {
            _debug = debug;
            RoomList = new List<Room>();
        }

        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }
        public List<Room> RoomList { get; private set; }
        public string CurrentZone { get; private set; }

        // ---------------------------------------------------------------- connection

        /// <summary>Opens the TCP connection on a background task; CONNECTION {success, error} is queued.</summary>
        public void Connect(string host, int port)
        {
            Link link = new Link();
            lock (_sync)
            {
                if (_link != null)
                {
                    Log(LogLevel.WARN, "Connect ignored: already connected or connecting");
                    return;
                }
                _link = link;
            }
            Task.Run(() => Open(link, host, port));
        }

        /// <summary>Closes the connection; CONNECTION_LOST {error = "manual"} is queued.</summary>
        public void Disconnect()
        {
            Link link;
            lock (_sync)
            {
                link = _link;
                _link = null;
            }
            if (link == null)
                return;
            link.Close();
            Enqueue(() => Lost("manual"));
        }

        /// <summary>Sends a request; dropped when not connected.</summary>
        public void Send(BaseRequest request)
        {
            Link link = _link;
            if (link == null || !link.IsOpen)
            {
                Log(LogLevel.INFO, "Request dropped, not connected: " + request.GetType().Name);
                return;
            }
            // Each request goes out as one line of JSON text, unlike the real Sfs2X client, which
            // speaks SmartFoxServer's own binary protocol.
            string line = request.ToMessage(this).ToJsonString();
            if (_debug)
                Log(LogLevel.DEBUG, "Send " + line);
            link.Write(line);
        }

        private void Open(Link link, string host, int port)
        {
            try
            {
                link.Open(host, port);
                lock (_sync)
                    if (_link != link)
                    {
                        link.Close();
                        return;
                    }
            }
            catch (Exception e)
            {
                link.Close();
                lock (_sync)
                {
                    if (_link != link)
                        return;
                    _link = null;
                }
                Log(LogLevel.INFO, "Connection to " + host + ":" + port + " failed: " + e.Message);
                Enqueue(() => Dispatch(new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", false }, { "error", e.Message } })));
                return;
            }
            Log(LogLevel.INFO, "Connected to " + host + ":" + port);
            Enqueue(() => Dispatch(new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", true } })));
            Thread reader = new Thread(() => Read(link)) { IsBackground = true, Name = "Sfs2X reader" };
            reader.Start();
        }

        private void Read(Link link)
        {
            string error = "Connection closed by the server";
            try
            {
                string line;
                while ((line = link.Reader.ReadLine()) != null)
                {
                    JsonNode msg = JsonNode.Parse(line);
                    if (_debug)
                        Log(LogLevel.DEBUG, "Received " + line);
                    Enqueue(() => Receive(msg));
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            lock (_sync)
            {
                if (_link != link)
                    return;
                _link = null;
            }
            link.Close();
            Log(LogLevel.INFO, "Connection lost: " + error);
            Enqueue(() => Lost(error));
        }

        private void Lost(string error)
        {
            ClearSession();
            Dispatch(new SFSEvent(SFSEvent.CONNECTION_LOST, new Hashtable { { "error", error } }));
        }

        // ---------------------------------------------------------------- listeners and dispatch

        /// <summary>Adding the same delegate twice for a type is ignored.</summary>
        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (_listeners)
            {
                List<EventListenerDelegate> list;
                if (!_listeners.TryGetValue(eventType, out list))
                    _listeners[eventType] = list = new List<EventListenerDelegate>();
                if (!list.Contains(listener))
                    list.Add(listener);
            }
        }

        /// <summary>Removes by delegate equality; an unknown listener is a no-op.</summary>
        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (_listeners)
            {
                List<EventListenerDelegate> list;
                if (_listeners.TryGetValue(eventType, out list))
                    list.Remove(listener);
            }
        }

        /// <summary>Removes every event listener and every log listener.</summary>
        public void RemoveAllEventListeners()
        {
            lock (_listeners)
            {
                _listeners.Clear();
                _logListeners.Clear();
            }
        }

        /// <summary>The listener gets log events {message} of this level and above.</summary>
        public void AddLogListener(LogLevel logLevel, EventListenerDelegate eventListener)
        {
            lock (_listeners)
            {
                if (!_logListeners.Any(l => l.Key == logLevel && l.Value == eventListener))
                    _logListeners.Add(new KeyValuePair<LogLevel, EventListenerDelegate>(logLevel, eventListener));
            }
        }

        /// <summary>Applies and dispatches the events queued so far, on the caller's thread.</summary>
        /// <summary>Dispatches the queued events; a listener's exception does not stop the others and is
        /// thrown to the caller once all are dispatched.</summary>
        public void ProcessEvents()
        {
            int count = _queue.Count;
            Action item;
            _failures = new List<Exception>();
            for (int i = 0; i < count && _queue.TryDequeue(out item); i++)
                item();
            if (_failures.Count > 0)
                throw new AggregateException("Exception in an Sfs2X listener", _failures);
        }

        private void Enqueue(Action item)
        {
            _queue.Enqueue(item);
        }

        private void Dispatch(BaseEvent evt)
        {
            EventListenerDelegate[] snapshot;
            lock (_listeners)
            {
                List<EventListenerDelegate> list;
                if (!_listeners.TryGetValue(evt.Type, out list))
                    return;
                snapshot = list.ToArray();
            }
            Call(snapshot, evt);
        }

        private void Log(LogLevel level, string message)
        {
            if (level == LogLevel.DEBUG && !_debug)
                return;
            Enqueue(() =>
            {
                EventListenerDelegate[] snapshot;
                lock (_listeners)
                    snapshot = _logListeners.Where(l => l.Key <= level).Select(l => l.Value).ToArray();
                Call(snapshot, new BaseEvent(level.ToString(), new Hashtable { { "message", message } }));
            });
        }

        [ThreadStatic] private static List<Exception> _failures;

        private static void Call(EventListenerDelegate[] listeners, BaseEvent evt)
        {
            foreach (EventListenerDelegate listener in listeners)
            {
                try
                {
                    listener(evt);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[Sfs2X] Exception in a " + evt.Type + " listener: " + e);
                    if (_failures != null) _failures.Add(e);
                }
            }
        }

        // ---------------------------------------------------------------- server messages

        private void Receive(JsonNode msg)
        {
            string type = (string)msg["e"];
            Hashtable args = new Hashtable();
            switch (type)
            {
                case SFSEvent.LOGIN:
                    CurrentZone = (string)msg["zone"];
                    MySelf = User.FromJson(msg["user"]);
                    LastJoinedRoom = null;
                    RoomList.Clear();
                    foreach (JsonNode d in msg["rooms"].AsArray())
                        UpdateRoom(d);
                    args["user"] = MySelf;
                    args["zone"] = CurrentZone;
                    // The login data is always an empty object in this stub, whereas the real
                    // LOGIN event carries whatever custom data the server side returns.
                    args["data"] = new SFSObject();
                    break;
                case SFSEvent.LOGIN_ERROR:
                case SFSEvent.ROOM_JOIN_ERROR:
                case SFSEvent.ROOM_CREATION_ERROR:
                    int code = (int)msg["code"];
                    object[] values = msg["args"].AsArray().Select(a => (object)(string)a).ToArray();
                    args["errorCode"] = (short)code;
                    args["errorMessage"] = SFSErrorCodes.GetErrorMessage(code, values);
                    break;
                case SFSEvent.LOGOUT:
                    ClearSession();
                    args["zoneName"] = (string)msg["zone"];
                    break;
                case SFSEvent.ROOM_ADD:
                    args["room"] = UpdateRoom(msg["room"]);
                    break;
                case SFSEvent.ROOM_REMOVE:
                    Room removed = FindRoom(msg["room"]);
                    RoomList.Remove(removed);
                    if (LastJoinedRoom == removed)
                        LastJoinedRoom = null;
                    args["room"] = removed;
                    break;
                case SFSEvent.ROOM_JOIN:
                    Room joined = UpdateRoom(msg["room"]);
                    foreach (JsonNode u in msg["room"]["users"].AsArray())
                        if (MySelf != null && (int)u["id"] == MySelf.Id)
                            MySelf.PlayerId = (int)u["playerId"];
                    LastJoinedRoom = joined;
                    args["room"] = joined;
                    break;
                case SFSEvent.USER_ENTER_ROOM:
                    args["user"] = User.FromJson(msg["user"]);
                    args["room"] = FindRoom(msg["room"]);
                    break;
                case SFSEvent.USER_EXIT_ROOM:
                    User user = User.FromJson(msg["user"]);
                    Room left = FindRoom(msg["room"]);
                    if (MySelf != null && user.Id == MySelf.Id && LastJoinedRoom != null && LastJoinedRoom.Id == (int)msg["room"])
                    {
                        LastJoinedRoom = null;
                        MySelf.PlayerId = 0;
                    }
                    args["user"] = user;
                    args["room"] = left;
                    break;
                case SFSEvent.USER_COUNT_CHANGE:
                    Room counted = FindRoom(msg["room"]);
                    if (counted != null)
                        counted.UserCount = (int)msg["uCount"];
                    args["room"] = counted;
                    args["uCount"] = (int)msg["uCount"];
                    // The spectator count is fixed at 0 here, since this stub has no spectators;
                    // the real client reports the room's actual spectator count.
                    args["sCount"] = 0;
                    break;
                case SFSEvent.ROOM_VARIABLES_UPDATE:
                    Room changed = FindRoom(msg["room"]);
                    args["room"] = changed;
                    args["changedVars"] = changed == null ? new List<string>() : changed.SetVariables(msg["vars"]);
                    break;
                case SFSEvent.PUBLIC_MESSAGE:
                    args["message"] = (string)msg["message"];
                    args["sender"] = User.FromJson(msg["sender"]);
                    args["room"] = FindRoom(msg["room"]);
                    break;
                case SFSEvent.EXTENSION_RESPONSE:
                    args["cmd"] = (string)msg["cmd"];
                    args["params"] = SFSObject.FromJson(msg["params"]);
                    if (msg["room"] != null)
                        args["sourceRoom"] = (int)msg["room"];
                    break;
                default:
                    return;
            }
            Dispatch(new SFSEvent(type, args));
        }

        private Room FindRoom(JsonNode id)
        {
            if (id == null)
                return null;
            int roomId = (int)id;
            Room room = RoomList.FirstOrDefault(r => r.Id == roomId);
            if (room == null && LastJoinedRoom != null && LastJoinedRoom.Id == roomId)
                room = LastJoinedRoom;
            return room;
        }

        private Room UpdateRoom(JsonNode d)
        {
            Room room = FindRoom(d["id"]);
            if (room == null)
            {
                room = new Room((int)d["id"]);
                RoomList.Add(room);
            }
            room.Update(d);
            return room;
        }

        private void ClearSession()
        {
            MySelf = null;
            CurrentZone = null;
            LastJoinedRoom = null;
            RoomList.Clear();
        }

        public override string ToString()
        {
            Link link = _link;
            return "[SmartFox: connected=" + (link != null && link.IsOpen)
                + ", zone=" + (CurrentZone ?? "none")
                + ", user=" + (MySelf == null ? "none" : MySelf.Name)
                + ", lastJoinedRoom=" + (LastJoinedRoom == null ? "none" : LastJoinedRoom.Name) + "]";
        }

        /// <summary>One TCP connection: a line writer and a line reader.</summary>
        private sealed class Link
        {
            private TcpClient _tcp;
            private StreamWriter _writer;

            public StreamReader Reader { get; private set; }
            public bool IsOpen { get; private set; }

            public void Open(string host, int port)
            {
                _tcp = new TcpClient { NoDelay = true };
                _tcp.Connect(host, port);
                NetworkStream stream = _tcp.GetStream();
                _writer = new StreamWriter(stream, new UTF8Encoding(false));
                Reader = new StreamReader(stream, new UTF8Encoding(false));
                IsOpen = true;
            }

            public void Write(string line)
            {
                lock (this)
                {
                    try
                    {
                        _writer.Write(line + "\n");
                        _writer.Flush();
                    }
                    catch (Exception)
                    {
                        // The reader thread reports the loss.
                    }
                }
            }

            public void Close()
            {
                IsOpen = false;
                try
                {
                    if (_tcp != null)
                        _tcp.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
