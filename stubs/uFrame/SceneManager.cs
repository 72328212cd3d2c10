// Stand-in for the uFrame MVVM framework: the GameManager and the scene managers. The GameManager
// persists across scenes; each scene's manager gets a fresh container, registers its controllers
// and view models in Setup, then runs Load and OnLoaded. A transition loads the scenes and sets up
// the new scene's manager when it wakes.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void UpdateProgressDelegate(string message, float progress);

public class SceneManager : MonoBehaviour
{
    [NonSerialized] readonly Dictionary<string, ViewModel> _viewModels = new Dictionary<string, ViewModel>();

    public GameContainer Container { get; internal set; }
    public SceneContext Context { get; internal set; }

    protected virtual void Awake()
    {
        GameManager.SceneManagerAwake(this);
    }

    public virtual void Setup() { }

    public virtual IEnumerator Load(UpdateProgressDelegate progress)
    {
        yield break;
    }

    public virtual void OnLoaded() { }

    /// <summary>Creates the scene's shared view model under an identifier; a view that asks for it initializes it.</summary>
    protected T SetupViewModel<T>(Controller controller, string identifier) where T : ViewModel
    {
        var vm = (T)controller.CreateEmpty();
        vm.Identifier = identifier;
        vm.Controller = controller;
        _viewModels[identifier] = vm;
        return vm;
    }

    internal ViewModel FindViewModel(string identifier)
    {
        ViewModel vm;
        return _viewModels.TryGetValue(identifier, out vm) ? vm : null;
    }

    internal void RegisterViewModel(string identifier, ViewModel vm) { _viewModels[identifier] = vm; }
}

public class GameManager : MonoBehaviour
{
    /// <summary>The first scene's manager, set up when the GameManager wakes.</summary>
    public SceneManager _Start;

    static Type _pendingType;
    static Action<SceneManager> _pendingSetup;

    public static GameManager Instance { get; private set; }
    public static SceneManager ActiveSceneManager { get; private set; }
    public static GameContainer Container { get { return ActiveSceneManager == null ? null : ActiveSceneManager.Container; } }

    void Awake()
    {
        if (Instance != null && Instance != this) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        if (_Start != null && ActiveSceneManager == null) SetupScene(_Start);
    }

    void OnDestroy()
    {
        if (Instance != this) return;
        Instance = null;
        ActiveSceneManager = null;
        _pendingType = null;
        _pendingSetup = null;
    }

    /// <summary>Loads the scenes (the first one replaces the current scene); the new scene's T is set up with the given settings.</summary>
    public static void TransitionLevel<T>(Action<T> setup, string[] scenes) where T : SceneManager
    {
        if (scenes == null || scenes.Length == 0) { Debug.Log("TransitionLevel<" + typeof(T).Name + ">: no scene to load."); return; }
        _pendingType = typeof(T);
        _pendingSetup = sceneManager => setup((T)sceneManager);
        Application.LoadLevel(scenes[0]);
        for (int i = 1; i < scenes.Length; i++) Application.LoadLevelAdditive(scenes[i]);
    }

    internal static void SceneManagerAwake(SceneManager sceneManager)
    {
        if (Instance == null || ActiveSceneManager == sceneManager) return;
        if (_pendingType != null && _pendingType.IsInstanceOfType(sceneManager))
        {
            var setup = _pendingSetup;
            _pendingType = null;
            _pendingSetup = null;
            setup(sceneManager);
            Instance.SetupScene(sceneManager);
        }
        else if (sceneManager == Instance._Start)
        {
            Instance.SetupScene(sceneManager);
        }
    }

    void SetupScene(SceneManager sceneManager)
    {
        ActiveSceneManager = sceneManager;
        sceneManager.Container = new GameContainer();
        sceneManager.Context = new SceneContext();
        sceneManager.Setup();
        StartCoroutine(LoadScene(sceneManager));
    }

    IEnumerator LoadScene(SceneManager sceneManager)
    {
        yield return sceneManager.Load((message, progress) => { });
        sceneManager.OnLoaded();
    }
}
