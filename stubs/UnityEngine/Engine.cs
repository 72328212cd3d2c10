// Stand-in for the Unity engine (UnityEngine): the player loop. It calls the scripts' messages by
// name like the engine does (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy, OnApplicationQuit), runs coroutines on game time, destroys objects at the end of the
// frame and loads scenes through builders that the host registers. EngineHost is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The calls a host (the start program or a test) uses to drive the engine.</summary>
    public static class EngineHost
    {
        /// <summary>Errors thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Registers the code that creates a scene's objects, run when the scene loads.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        /// <summary>Registers an asset for Resources.Load; a GameObject becomes a prefab, out of the scene.</summary>
        public static void RegisterAsset(string name, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) { go.asset = true; Engine.RemoveRoot(go); }
            Engine.assets[name] = asset;
        }

        /// <summary>Loads a scene at once: destroys the objects not kept, then builds and wakes the new ones.</summary>
        public static void LoadScene(string name) { Engine.LoadLevel(name, false); }

        /// <summary>Creates objects with their messages held back, then wakes them in hierarchy order, as a scene load does.</summary>
        public static void Build(Action build) { Engine.Build(build); }

        /// <summary>Runs one frame of the given length in game time.</summary>
        public static void RunFrame(float deltaTime = 0.02f) { Engine.RunFrame(deltaTime); }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Engine.RunFrame(deltaTime);
        }

        /// <summary>Holds a key down (true) or releases it; a key going down counts as pressed for the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Engine.held.Add(key)) Engine.pressed.Add(key);
            if (!down) Engine.held.Remove(key);
        }

        /// <summary>Sends OnApplicationQuit to every awake script.</summary>
        public static void Quit()
        {
            foreach (var c in Engine.AllComponents().Where(c => c.awoken)) Engine.Call(c, "OnApplicationQuit");
        }

        /// <summary>Destroys every object and forgets scenes, assets, time, keys and preferences.</summary>
        public static void Reset()
        {
            foreach (var root in Engine.roots.ToList()) Engine.DestroyNow(root);
            Engine.roots.Clear(); Engine.coroutines.Clear(); Engine.pendingDestroy.Clear(); Engine.pendingLoads.Clear();
            Engine.scenes.Clear(); Engine.assets.Clear(); Engine.held.Clear(); Engine.pressed.Clear();
            Engine.time = 0; Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
            Errors.Clear();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double time;
        static int building;

        internal static IEnumerable<GameObject> Roots { get { return roots.Where(r => !r.destroyed).ToList(); } }

        internal static void AddRoot(GameObject go) { if (!go.asset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        // ---------------------------------------------------------------- lifecycle

        internal static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (var root in Roots) RefreshTree(root);
        }

        internal static void Refresh(GameObject go)
        {
            if (building == 0 && go != null && !go.destroyed) RefreshTree(go);
        }

        static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var c in go.components.ToList())
            {
                if (c.destroyed || !(c is Behaviour)) continue;
                if (active && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                bool enable = go.activeInHierarchy && ((Behaviour)c).enabled && !c.destroyed;
                if (enable && !c.enabledState) { c.enabledState = true; Call(c, "OnEnable"); }
                else if (!enable && c.enabledState) { c.enabledState = false; Call(c, "OnDisable"); }
                if (!go.activeInHierarchy) StopCoroutines(c as MonoBehaviour, null);
            }
            foreach (var child in go.transform.children.ToList()) RefreshTree(child.gameObject);
        }

        internal static IEnumerable<Component> AllComponents()
        {
            var list = new List<Component>();
            foreach (var root in Roots) Collect(root, list);
            return list;
        }
        static void Collect(GameObject go, List<Component> list)
        {
            if (go.destroyed) return;
            list.AddRange(go.components.Where(c => !c.destroyed));
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, list);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
            methods[key] = found;
            return found;
        }

        internal static void Call(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message);
            if (m == null || m.GetParameters().Length != 0) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException, c.GetType().Name + "." + message); }
        }

        internal static void LogException(Exception e, string where)
        {
            string text = e.GetType().Name + " in " + where + ": " + e.Message + "\n" + e.StackTrace;
            EngineHost.Errors.Add(text);
            Console.WriteLine(text);
        }

        // ---------------------------------------------------------------- frames

        internal static void RunFrame(float dt)
        {
            time += dt;
            Time.time = (float)time; Time.deltaTime = dt; Time.frameCount++;
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, with the frame's own delta, unlike
            // Unity, which runs it zero or more times per frame on a fixed time step.
            CallAll("FixedUpdate");
            RunStarts();
            CallAll("Update");
            StepCoroutines();
            CallAll("LateUpdate");
            ProcessDestroys();
            ProcessLoads();
        }

        static void RunStarts()
        {
            foreach (var c in AllComponents())
                if (c.enabledState && !c.started) { c.started = true; Call(c, "Start"); }
        }

        static void CallAll(string message)
        {
            foreach (var c in AllComponents())
                if (c.enabledState && c.started && !c.destroyed) Call(c, message);
        }

        // ---------------------------------------------------------------- destruction and scenes

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || pendingDestroy.Contains(obj)) return;
            pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
                return;
            }
            var comp = obj as Component;
            // Destroying a Transform destroys its whole GameObject in this stub, unlike Unity,
            // which refuses to destroy a Transform and logs an error.
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            DestroyComponent(comp);
            comp.gameObject.components.Remove(comp);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enabledState) { c.enabledState = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            StopCoroutines(c as MonoBehaviour, null);
            c.destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // For a child object this marks its root persistent, so the whole hierarchy survives
            // loads, unlike Unity, which applies DontDestroyOnLoad only to root objects and warns
            // for a child.
            go.Root.persistent = true;
        }

        internal static void QueueLoad(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

        static void ProcessLoads()
        {
            while (pendingLoads.Count > 0)
            {
                var load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                LoadLevel(load.Key, load.Value);
            }
        }

        internal static void LoadLevel(string name, bool additive)
        {
            if (!additive)
                foreach (var root in roots.ToList()) if (!root.persistent) DestroyNow(root);
            Action build;
            // A non-additive load has already destroyed the non-persistent roots above before this
            // check, unlike Unity, which reports an error for a scene it cannot load and keeps the
            // current one.
            if (!scenes.TryGetValue(name, out build)) { Debug.Log("Scene '" + name + "' has no builder: nothing to load."); return; }
            Build(build);
        }

        // ---------------------------------------------------------------- cloning

        internal static Object Instantiate(Object original)
        {
            var comp = original as Component;
            var source = comp != null ? comp.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            });
            return comp != null ? map[comp] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Every copy keeps the source's name here, unlike Unity, which appends "(Clone)" to
            // the name of the instantiated root.
            var go = new GameObject(source.name);
            map[source] = go; map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            if (!source.activeSelf) go.SetActive(false);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.parent = go.transform;
            return go;
        }

        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            // Fields of any access that are not marked NonSerialized are copied here, so private
            // fields Unity would not serialize carry over, and a field holding a plain class
            // instance keeps the same reference; Unity's Instantiate leaves unserialized fields at
            // their initial values and gives a serializable class field its own copy.
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in CopiedFields(from.GetType()))
            {
                var value = f.GetValue(from);
                var obj = value as Object;
                var list = value as IList;
                if (!ReferenceEquals(obj, null) && map.ContainsKey(obj)) value = map[obj];
                else if (list != null && !(value is Array) && value.GetType().IsGenericType)
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) { var o = item as Object; copy.Add(!ReferenceEquals(o, null) && map.ContainsKey(o) ? map[o] : item); }
                    value = copy;
                }
                f.SetValue(to, value);
            }
        }

        // Public fields start as the engine's serializer leaves them: strings empty, lists and arrays empty.
        internal static void InitSerializedFields(Component c)
        {
            // Only public fields are filled here, and a null field of a serializable class type
            // stays null, whereas Unity also fills private fields marked SerializeField and
            // creates an instance for a serializable class field.
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = name };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && (name == null || c.method == name)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e, "coroutine of " + c.owner.GetType().Name); c.done = true; return; }
                if (!moved) { c.stack.Pop(); continue; }
                var yielded = top.Current;
                var nested = yielded as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                c.wait = yielded;
                c.frame = Time.frameCount;
                var seconds = yielded as WaitForSeconds;
                if (seconds != null) c.resumeAt = time + seconds.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.frame) return false;
            if (c.wait is WaitForSeconds) return time >= c.resumeAt - 1e-4;
            if (c.wait is WWW) return ((WWW)c.wait).isDone;
            if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
            return true;
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (!Ready(c)) continue;
                Step(c);
                if (c.done) coroutines.Remove(c);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
