// The start: does the engine's part and no more. It starts the game-server stand-in on this
// machine, points the client there, creates the login scene's objects (the GameManager with
// LoginSceneManager as the start scene, SFSManagerView and LoginSceneView), runs frames while the
// game's log prints, and stops once the client is a guest in zone "SignUp" (or after 10 s).
using System;
using System.Diagnostics;
using System.Threading;
using SmartFoxServer;
using UnityEngine;

public static class Program
{
    const string Host = "127.0.0.1";

    public static int Main()
    {
        using (var server = new SFSServer(Host, 9933))
        {
            server.Start();
            Console.WriteLine("Game-server stand-in listening on " + Host + ":" + server.Port);

            EngineHost.RegisterScene("Login", BuildLoginScene);
            EngineHost.LoadScene("Login");
            Console.WriteLine("Login scene set up by " + GameManager.ActiveSceneManager.GetType().Name);

            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 10 && !IsGuestInSignUp())
            {
                EngineHost.RunFrame();
                Thread.Sleep(10);
            }
            bool ok = IsGuestInSignUp();
            Console.WriteLine(ok
                ? "Connected to " + Host + " and logged in as " + SFSManagerController.smartFox.MySelf.Name + " in zone " + SFSManagerController.smartFox.CurrentZone
                : "Not logged in to zone SignUp after 10 s");
            EngineHost.Quit();
            return ok ? 0 : 1;
        }
    }

    static bool IsGuestInSignUp()
    {
        return SFSManagerController.smartFox != null && SFSManagerController.smartFox.CurrentZone == "SignUp";
    }

    static void BuildLoginScene()
    {
        var manager = new GameObject("LoginSceneManager").AddComponent<LoginSceneManager>();
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager._Start = manager;
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();
        var loginScene = new GameObject("Main").AddComponent<LoginSceneView>();
        loginScene._sfsManager = sfsManager;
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
