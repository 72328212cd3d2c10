// Stand-in for HOTween (Holoville.HOTween), the tween library: the tween settings built fluently
// (properties and their end values, ease, delay, update callback), the ease types, the callback
// delegate (Holoville.HOTween.Core) and the plug-in namespace, which the scripts import only.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInQuad, EaseOutQuad }

    public class TweenParms
    {
        internal readonly List<PropData> props = new List<PropData>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal TweenDelegate.TweenCallback onUpdate;

        /// <summary>Tweens the public field or property to endValue (a float, an int or a Vector3).</summary>
        public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }

        /// <summary>As Prop(propName, endValue); relative, the end value is added to the start value.</summary>
        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(new PropData { name = propName, endValue = endValue, isRelative = isRelative });
            return this;
        }

        /// <summary>The ease; EaseOutQuad unless set, as in the library.</summary>
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }

        /// <summary>Seconds of game time to wait before the tween starts.</summary>
        public TweenParms Delay(float delay) { this.delay = delay; return this; }

        /// <summary>Called each frame after the tween has set its values.</summary>
        public TweenParms OnUpdate(TweenDelegate.TweenCallback function) { onUpdate = function; return this; }

        internal class PropData
        {
            internal string name;
            internal object endValue;
            internal bool isRelative;
        }
    }
}

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins { }
