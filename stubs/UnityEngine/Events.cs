// Stand-in for UnityEngine.Events: UnityAction and UnityEvent (listeners invoked in order).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneRemapped(Dictionary<object, object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }

        /// <summary>For Instantiate: the same listeners, those bound to a copied object re-bound to its copy.</summary>
        internal override UnityEventBase CloneRemapped(Dictionary<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners)
            {
                if (l.Target != null && !l.Method.IsStatic && map.TryGetValue(l.Target, out var target))
                    copy.listeners.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, l.Method));
                else
                    copy.listeners.Add(l);
            }
            return copy;
        }
    }
}
