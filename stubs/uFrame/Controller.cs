// Stand-in for the uFrame MVVM framework: controllers and the per-scene container. A controller
// initializes each view model once, raises game events on the active scene manager and runs its
// coroutines on the GameManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Invert.Core
{
    public abstract class Controller
    {
        public GameContainer Container { get; set; }
        public SceneContext Context { get; set; }

        public virtual ViewModel CreateEmpty() { return null; }
        public virtual void Initialize(ViewModel viewModel) { }

        protected ViewModel Create()
        {
            var vm = CreateEmpty();
            vm.Controller = this;
            InitializeOnce(vm);
            return vm;
        }

        internal void InitializeOnce(ViewModel vm)
        {
            if (vm.initialized) return;
            vm.initialized = true;
            Initialize(vm);
        }

        /// <summary>Calls the active scene manager's public method of that name, if it has one.</summary>
        protected void GameEvent(string name)
        {
            var sceneManager = global::GameManager.ActiveSceneManager;
            if (sceneManager == null) return;
            var method = sceneManager.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (method != null) method.Invoke(sceneManager, null);
        }

        public void ExecuteCommand(ICommand command, object argument = null)
        {
            if (command != null) command.Execute(argument);
        }

        protected UnityEngine.Coroutine StartCoroutine(IEnumerator routine)
        {
            return global::GameManager.Instance.StartCoroutine(routine);
        }

        protected static void Destroy(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }
}

namespace Invert.Data
{
    public interface ISerializerStream
    {
        void SerializeObject(string name, ViewModel value);
        void SerializeBool(string name, bool value);
        void SerializeInt(string name, int value);
        void SerializeString(string name, string value);
        void SerializeArray<T>(string name, IEnumerable<T> items);
        T DeserializeObject<T>(string name) where T : ViewModel;
        bool DeserializeBool(string name);
        int DeserializeInt(string name);
        string DeserializeString(string name);
        IEnumerable<T> DeserializeObjectArray<T>(string name);
    }
}

/// <summary>A scene's container: instances registered by type (and optional name), and [Inject] properties filled from them.</summary>
public class GameContainer
{
    readonly Dictionary<string, object> _instances = new Dictionary<string, object>();

    static string Key(Type type, string name) { return type.FullName + "|" + name; }

    /// <summary>The instance registered for exactly that type and name, or null.</summary>
    public T Resolve<T>(string name = null, bool requireInstance = false) where T : class
    {
        return Resolve(typeof(T), name) as T;
    }

    internal object Resolve(Type type, string name)
    {
        object instance;
        return _instances.TryGetValue(Key(type, name), out instance) ? instance : null;
    }

    public void RegisterInstance<T>(T instance, bool injectNow = true) where T : class
    {
        RegisterInstance(typeof(T), instance, null);
        if (injectNow) Inject(instance);
    }

    internal void RegisterInstance(Type type, object instance, string name) { _instances[Key(type, name)] = instance; }

    public void InjectAll()
    {
        foreach (var instance in _instances.Values.Distinct().ToList()) Inject(instance);
    }

    public void Inject(object obj)
    {
        if (obj == null) return;
        foreach (var property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!property.IsDefined(typeof(InjectAttribute), true) || !property.CanWrite) continue;
            var value = Resolve(property.PropertyType, null);
            if (value != null) property.SetValue(obj, value);
        }
    }
}

/// <summary>The scene context handed to controllers with their container.</summary>
public class SceneContext { }
