using System;
using System.Diagnostics;
using System.Threading;
using SmartFoxServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine and game-server stand-in on 127.0.0.1 for each test, and the
/// engine's part that a scene file would do (the objects each scene holds).
/// </summary>
public abstract class GameTest : IDisposable
{
    public const string Host = "127.0.0.1";
    protected readonly SFSServer server;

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
        if (SFSManagerController.smartFox != null) SFSManagerController.smartFox.Disconnect();
        EngineHost.Reset();
        server.Dispose();
    }

    /// <summary>Runs frames until the condition holds; network replies take real time, so each frame waits a little.</summary>
    protected static void RunUntil(Func<bool> condition, double seconds = 10)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "condition not met in " + seconds + " s");
            EngineHost.RunFrame();
            Thread.Sleep(2);
        }
    }

    /// <summary>The first scene: the GameManager starting with LoginSceneManager, and the scene's views.</summary>
    protected static LoginSceneView BuildLoginScene()
    {
        var manager = new GameObject("LoginSceneManager").AddComponent<LoginSceneManager>();
        new GameObject("GameManager").AddComponent<GameManager>()._Start = manager;
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();
        var loginScene = new GameObject("Main").AddComponent<LoginSceneView>();
        loginScene._sfsManager = sfsManager;
        return loginScene;
    }

    /// <summary>Points the scene's SFSManagerController at this machine before the views wake.</summary>
    class PointToLocalServer : MonoBehaviour
    {
        void Awake()
        {
            GameManager.Container.Resolve<SFSManagerController>().serverName = Host;
        }
    }
}
