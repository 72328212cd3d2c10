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
        var errors = EngineHost.Errors.ToArray();
        if (SFSManagerController.smartFox != null) SFSManagerController.smartFox.Disconnect();
        EngineHost.Reset();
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
            Thread.Sleep(2);
        }
    }

    /// <summary>A child object holding a component, as the scene files place widgets under their views.</summary>
    protected static T Add<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>An NGUI input with its label.</summary>
    protected static UIInput Input(Component parent, string name)
    {
        var input = Add<UIInput>(parent, name);
        input.label = Add<UILabel>(input, "Label");
        return input;
    }

    /// <summary>The objects of the login scene that the tests act on.</summary>
    protected class LoginScene
    {
        public LoginSceneView Main;
        public LoginScreenView Login;
        public SignUpScreenView SignUp;
        public UIInput SignUpName, SignUpEmail;
        public AvatarView[] Avatars;
    }

    /// <summary>The first scene: the GameManager starting with LoginSceneManager, and the scene's views.</summary>
    protected static LoginScene BuildLoginScene()
    {
        var scene = new LoginScene();
        var manager = new GameObject("LoginSceneManager").AddComponent<LoginSceneManager>();
        manager._EnterLobbyTransition._Scenes = new[] { "Lobby" };
        new GameObject("GameManager").AddComponent<GameManager>()._Start = manager;
        new GameObject("LocalServer").AddComponent<PointToLocalServer>();
        var sfsManager = new GameObject("SFSManager").AddComponent<SFSManagerView>();
        scene.Main = new GameObject("Main").AddComponent<LoginSceneView>();
        scene.Main._sfsManager = sfsManager;
        scene.Main._screensSceneFirst = true;

        scene.Login = Add<LoginScreenView>(scene.Main, "LoginScreen");
        scene.Login._active = true;
        scene.Login.username = Input(scene.Login, "Username");
        scene.Login.password = Input(scene.Login, "Password");
        scene.Login.errorLabel = Add<UILabel>(scene.Login, "Error");

        scene.SignUp = Add<SignUpScreenView>(scene.Main, "SignUpScreen");
        scene.SignUpName = Input(scene.SignUp, "Username");
        scene.SignUp.username = scene.SignUpName.label;
        scene.SignUpEmail = Input(scene.SignUp, "Email");
        scene.SignUp.email = scene.SignUpEmail.label;
        scene.SignUp.pass = Input(scene.SignUp, "Password");
        scene.SignUp.pass2 = Input(scene.SignUp, "Password2");
        scene.SignUp.news = Add<UIToggle>(scene.SignUp, "News");
        scene.SignUp.rules = Add<UIToggle>(scene.SignUp, "Rules");
        scene.SignUp.errorLabel = Add<UILabel>(scene.SignUp, "Error");
        var avatars = Add<AvatarsListView>(scene.SignUp, "Avatars");
        scene.SignUp._avatarsList = avatars;
        scene.Avatars = new AvatarView[4];
        for (int i = 0; i < 4; i++)
        {
            scene.Avatars[i] = Add<AvatarView>(avatars, "Avatar" + i);
            scene.Avatars[i]._index = i;
            scene.Avatars[i].selected = new GameObject("Selected");
            scene.Avatars[i].selected.transform.parent = scene.Avatars[i].transform;
        }
        return scene;
    }

    /// <summary>Loads the login scene and waits until the client is a guest in zone "SignUp".</summary>
    protected LoginScene StartGame()
    {
        LoginScene scene = null;
        EngineHost.RegisterScene("Login", () => scene = BuildLoginScene());
        EngineHost.RegisterScene("Lobby", () => new GameObject("LobbySceneManager").AddComponent<LobbySceneManager>());
        EngineHost.LoadScene("Login");
        RunUntil(() => SFSManagerController.smartFox.CurrentZone == "SignUp");
        return scene;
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
