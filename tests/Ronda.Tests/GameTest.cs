using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Util;
using System.Threading;
using SmartFoxServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine and game-server stand-in on 127.0.0.1 for each test, and the
/// engine's part that a scene file would do (the objects each scene holds).
/// </summary>
public abstract partial class GameTest : IDisposable
{
    public const string Host = "127.0.0.1";
    protected readonly SFSServer server;
    protected readonly WebServices.RankingServices ranking;
    protected readonly List<Request> requests = new List<Request>();
    static readonly List<RemotePlayer> others = new List<RemotePlayer>();

    protected GameTest()
    {
        EngineHost.Reset();
        SmartFoxConnection.Connection = null;
        SFSManagerController.smartFox = null;
        server = new SFSServer(Host, 9933);
        server.Start();
        ranking = new WebServices.RankingServices(server, 9934);
        ranking.Start();
        SFSManagerController.HOST = ranking.Host;
        server.RoomExtensionHandler = (user, room, cmd, data) => { lock (requests) requests.Add(new Request { User = user, Cmd = cmd, Data = data }); };
    }

    public virtual void Dispose()
    {
        var errors = EngineHost.Errors.ToArray();
        if (SFSManagerController.smartFox != null) SFSManagerController.smartFox.Disconnect();
        foreach (var other in others) other.Sfs.Disconnect();
        others.Clear();
        EngineHost.Reset();
        ranking.Dispose();
        server.Dispose();
        Assert.Empty(errors);
    }

    /// <summary>Runs frames until the condition holds; network replies take real time, so each frame waits a little.</summary>
    protected static void RunUntil(Func<bool> condition, double seconds = 10)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "condition not met in " + seconds + " s");
            EngineHost.RunFrame();
            foreach (var other in others.ToList()) other.Sfs.ProcessEvents();
            Thread.Sleep(2);
        }
    }

    static RoomSettings TableSettings(string name, int players, string password = null)
    {
        var settings = new RoomSettings(name) { GroupId = "games", IsGame = true, MaxUsers = (short)players, Password = password };
        settings.Variables.Add(new SFSRoomVariable("creator", "Ali"));
        settings.Variables.Add(new SFSRoomVariable("isComplexe", false));
        settings.Variables.Add(new SFSRoomVariable("pointsToWin", 21));
        settings.Variables.Add(new SFSRoomVariable("gameStarted", false));
        return settings;
    }

    /// <summary>Ali creates a table and sits at it; waits until the game client's room list shows him there.</summary>
    protected RemotePlayer CreateTable(string name, int players, string password = null)
    {
        var ali = OtherPlayer("Ali");
        ali.Sfs.Send(new CreateRoomRequest(TableSettings(name, players, password), true));
        RunUntil(() => SFSManagerController.smartFox.RoomList.Any(r => r.Name == name && r.UserCount == 1));
        return ali;
    }

    /// <summary>A request that a client sent to a room's extension: the test plays the game server's part.</summary>
    protected class Request
    {
        public ServerUser User;
        public string Cmd;
        public SFSObject Data;
    }

    /// <summary>Waits for the next request of that command from that player, and takes it.</summary>
    protected Request Expect(string cmd, string from)
    {
        Request found = null;
        RunUntil(() => { lock (requests) found = requests.FirstOrDefault(r => r.Cmd == cmd && r.User.Name == from); return found != null; });
        lock (requests) requests.Remove(found);
        return found;
    }

    protected int Requests(string cmd) { lock (requests) return requests.Count(r => r.Cmd == cmd); }

    /// <summary>An extension response to a player of their room, its data given as key, value pairs.</summary>
    protected void Reply(string to, string cmd, params object[] data)
    {
        var obj = new SFSObject();
        for (int i = 0; i < data.Length; i += 2)
        {
            var key = (string)data[i];
            switch (data[i + 1])
            {
                case int v: obj.PutInt(key, v); break;
                case bool v: obj.PutBool(key, v); break;
                case string v: obj.PutUtfString(key, v); break;
                case int[] v: obj.PutIntArray(key, v); break;
                case string[] v: obj.PutUtfStringArray(key, v); break;
            }
        }
        var user = server.Users.Single(u => u.Name == to);
        server.SendExtensionResponse(user, cmd, obj, user.Room);
    }

    /// <summary>Another player, on a client of their own, that the test drives.</summary>
    protected class RemotePlayer
    {
        public readonly SmartFox Sfs = new SmartFox(false);
        public readonly List<BaseEvent> Events = new List<BaseEvent>();

        public RemotePlayer()
        {
            foreach (var type in new[] { SFSEvent.CONNECTION, SFSEvent.LOGIN, SFSEvent.ROOM_JOIN, SFSEvent.EXTENSION_RESPONSE, SFSEvent.PUBLIC_MESSAGE })
                Sfs.AddEventListener(type, Events.Add);
        }

        public int Count(string type) { return Events.Count(e => e.Type == type); }
    }

    /// <summary>Connects another player with an account of their own and logs them in to the game zone.</summary>
    protected RemotePlayer OtherPlayer(string name)
    {
        if (server.GetAccount(name) == null) server.AddAccount(name, "pw");
        var player = new RemotePlayer();
        others.Add(player);
        player.Sfs.Connect(Host, 9933);
        RunUntil(() => player.Count(SFSEvent.CONNECTION) > 0);
        player.Sfs.Send(new LoginRequest(name, PasswordUtil.MD5Password("pw"), "Ronda2015"));
        RunUntil(() => player.Count(SFSEvent.LOGIN) > 0);
        return player;
    }

    /// <summary>Points the scene's SFSManagerController at this machine before the views wake.</summary>
    protected class PointToLocalServer : MonoBehaviour
    {
        void Awake()
        {
            GameManager.Container.Resolve<SFSManagerController>().serverName = Host;
        }
    }
}
