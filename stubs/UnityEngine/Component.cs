// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the parts attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;
        // lifetime bookkeeping for the message dispatch (EngineLoop)
        internal bool awoken;
        internal bool enabledNotified;
        internal bool started;
        internal Action updateCall, lateUpdateCall;

        public GameObject gameObject
        {
            get { return gameObjectRef; }
            internal set { gameObjectRef = value; }
        }

        public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }

        internal virtual bool IsEnabledForMessages { get { return true; } }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        /// <summary>Turning a behaviour off sends OnDisable and stops its Update; on again sends OnEnable.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                // On a destroyed or detached behaviour the setter only stores the flag and sends
                // no OnEnable or OnDisable, whereas Unity throws when a destroyed object's
                // property is set.
                if (destroyed || gameObject == null) return;
                if (value) EngineLoop.ActivateAdded(this);
                else EngineLoop.DisableComponent(this, false);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; } }

        internal override bool IsEnabledForMessages { get { return _enabled; } }
    }
}
