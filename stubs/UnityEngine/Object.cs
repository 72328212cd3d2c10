// Stand-in for the Unity engine (UnityEngine): the object model. A plain engine that really runs the
// game's scripts: game objects with a transform tree, components, the active flag and deferred
// destruction. The lifecycle, frames and coroutines are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class Component : Object
    {
        [NonSerialized] internal bool awoken, enabledState, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        /// <summary>
        /// When no AudioSource is attached, this adds one and returns it, unlike Unity, whose audio
        /// property gives null then.
        /// </summary>
        public AudioSource audio { get { return GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = Engine.FindMethod(GetType(), methodName);
            if (method == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            var args = method.GetParameters().Length == 1 ? new[] { value } : new object[0];
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, args), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _activeSelf = true;
        internal bool asset, persistent;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.AddRoot(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _activeSelf && (transform.parent == null ? !Root.asset : transform.parent.gameObject.activeInHierarchy); }
        }
        internal GameObject Root { get { var t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }
        internal void Attach(Component c)
        {
            Engine.InitSerializedFields(c);
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            result.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, result);
        }

        /// <summary>
        /// Each object's name is compared whole, so a path such as "a/b" finds nothing here, unlike
        /// Unity, whose GameObject.Find walks a path given with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var root in Engine.Roots)
            {
                var found = FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }
        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (var child in go.transform.children)
            {
                var found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return _parent; }
            // Local position, scale and angles stay as they were, so the world placement moves
            // with the new parent, unlike Unity, which adjusts the local values to keep the world
            // placement.
            set
            {
                if (_parent == value) return;
                if (_parent != null) _parent.children.Remove(this); else Engine.RemoveRoot(gameObject);
                _parent = value;
                if (_parent != null) _parent.children.Add(this); else Engine.AddRoot(gameObject);
                Engine.Refresh(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // Finds a direct child by name; a path "a/b" walks down.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        // The old API turns by an angle in radians around a local axis.
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            // The turn is only added to the stored Euler angles, with no wrapping, unlike Unity,
            // which composes a quaternion rotation and reports angles in 0 to 360.
            float degrees = angle * Mathf.Rad2Deg;
            localEulerAngles = new Vector3(localEulerAngles.x + axis.x * degrees, localEulerAngles.y + axis.y * degrees, localEulerAngles.z + axis.z * degrees);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
