using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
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
    protected WebServices.RankingServices ranking;
    static readonly List<RemotePlayer> others = new List<RemotePlayer>();

    protected GameTest()
    {
        EngineHost.Reset();
        SmartFoxConnection.Connection = null;
        SFSManagerController.smartFox = null;
        server = new SFSServer(Host, 9933);
        server.Start();
    }

    public virtual void Dispose()
    {
        var errors = EngineHost.Errors.ToArray();
        if (SFSManagerController.smartFox != null) SFSManagerController.smartFox.Disconnect();
        foreach (var other in others) other.Sfs.Disconnect();
        others.Clear();
        EngineHost.Reset();
        if (ranking != null) ranking.Dispose();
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

    /// <summary>Starts the ranking services stand-in and points the client's HOST at it.</summary>
    protected void StartRankingServices()
    {
        ranking = new WebServices.RankingServices(server, 9934);
        ranking.Start();
        SFSManagerController.HOST = ranking.Host;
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
