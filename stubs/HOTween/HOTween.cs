// Stand-in for HOTween (Holoville.HOTween), the tween library: HOTween.To / Kill and the Tweener.
// Tweens run on game time. As in the real library, HOTween is also the component that drives them:
// a hidden "HOTween" object kept across scene loads, re-created when it has been destroyed, whose
// Update advances every tween by Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTween : MonoBehaviour
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static HOTween driver;

        /// <summary>Tweens the target's fields or properties named in the parms to their end values over duration seconds.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (driver == null)
            {
                var go = new GameObject("HOTween");
                DontDestroyOnLoad(go);
                driver = go.AddComponent<HOTween>();
            }
            var tweener = new Tweener(target, duration, parms);
            tweens.Add(tweener);
            return tweener;
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static void Kill(object target)
        {
            // In this stub Kill returns nothing, whereas the library's HOTween.Kill(target)
            // returns the number of tweens it killed.
            foreach (var tweener in tweens)
                if (ReferenceEquals(tweener.target, target)) tweener.killed = true;
            tweens.RemoveAll(t => t.killed);
        }

        void Update()
        {
            foreach (var tweener in tweens.ToArray())
            {
                if (tweener.killed) continue;
                var unityTarget = tweener.target as UnityEngine.Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null) { tweens.Remove(tweener); continue; }
                if (!tweener.Advance(Time.deltaTime)) continue;
                if (tweener.complete) tweens.Remove(tweener);
                if (tweener.onUpdate != null) tweener.onUpdate();
            }
        }
    }

    public class Tweener
    {
        const double Epsilon = 1e-4;

        internal readonly object target;
        internal readonly TweenDelegate.TweenCallback onUpdate;
        internal bool killed, complete;
        readonly float duration, delay;
        readonly EaseType ease;
        readonly List<Animated> animated = new List<Animated>();
        double elapsed;
        bool started;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            delay = parms.delay;
            ease = parms.ease;
            onUpdate = parms.onUpdate;
            foreach (var prop in parms.props)
            {
                var member = Animated.Find(target, prop.name);
                if (member == null) Debug.Log("HOTween: " + target.GetType().Name + " has no public float, int or Vector3 field or property '" + prop.name + "'.");
                else animated.Add(new Animated { member = member, end = prop.endValue, isRelative = prop.isRelative });
            }
        }

        // Moves the tween on by dt; false while it is still waiting for its delay.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - Epsilon) return false;
            if (!started)
            {
                started = true;
                foreach (var a in animated) a.Start(target);
            }
            double t = elapsed - delay;
            complete = t >= duration - Epsilon;
            float eased = complete ? 1f : Ease((float)(t / duration));
            foreach (var a in animated) a.Apply(target, eased, complete);
            return true;
        }

        float Ease(float t)
        {
            switch (ease)
            {
                case EaseType.EaseInQuad: return t * t;
                case EaseType.EaseOutQuad: return -t * (t - 2f);
                default: return t;
            }
        }

        // One field or property of the target, with its start and end values.
        class Animated
        {
            internal MemberInfo member;
            internal object end;
            internal bool isRelative;
            object start, to;

            internal static MemberInfo Find(object target, string name)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                MemberInfo member = target.GetType().GetField(name, flags);
                if (member == null)
                {
                    var property = target.GetType().GetProperty(name, flags);
                    if (property != null && property.CanRead && property.CanWrite) member = property;
                }
                return member != null && IsTweenable(TypeOf(member)) ? member : null;
            }

            /// <summary>
            /// Only float, int and Vector3 members can be tweened in this stub; the library's
            /// plug-ins also tween types such as Color, Vector2, Quaternion, Rect and string, which
            /// here make Find return null, so the constructor logs them as missing and skips them.
            /// </summary>
            static bool IsTweenable(Type type) { return type == typeof(float) || type == typeof(int) || type == typeof(Vector3); }
            static Type TypeOf(MemberInfo m) { return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType; }

            internal void Start(object target)
            {
                start = Get(target);
                Type type = TypeOf(member);
                if (type == typeof(Vector3))
                {
                    Vector3 e = (Vector3)end, s = (Vector3)start;
                    to = isRelative ? new Vector3(s.x + e.x, s.y + e.y, s.z + e.z) : e;
                }
                else if (type == typeof(int)) to = (isRelative ? (int)start : 0) + Convert.ToInt32(end);
                else to = (isRelative ? (float)start : 0f) + Convert.ToSingle(end);
            }

            internal void Apply(object target, float k, bool atEnd)
            {
                if (atEnd) { Set(target, to); return; }
                Type type = TypeOf(member);
                if (type == typeof(Vector3))
                {
                    Vector3 s = (Vector3)start, e = (Vector3)to;
                    Set(target, new Vector3(s.x + (e.x - s.x) * k, s.y + (e.y - s.y) * k, s.z + (e.z - s.z) * k));
                }
                else if (type == typeof(int)) Set(target, (int)Math.Round((int)start + ((int)to - (int)start) * (double)k));
                else Set(target, (float)start + ((float)to - (float)start) * k);
            }

            object Get(object target)
            {
                return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
            }

            void Set(object target, object value)
            {
                if (member is FieldInfo) ((FieldInfo)member).SetValue(target, value);
                else ((PropertyInfo)member).SetValue(target, value);
            }
        }
    }
}
