// Stand-in for UnityEngine.GameObject: components, tag, active state and the parent/child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parentObject;
        internal bool isAsset;          // registered with Resources: outside every scene, never active
        bool _activeSelf = true;
        Transform _transform;

        /// <summary>
        /// Any string is accepted as a tag here. In Unity, assigning a tag that is not defined in
        /// the project's tag list throws.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>A new root object of the current scene, with a Transform.</summary>
        public GameObject(string name) : this(name, true) { }

        /// <summary>
        /// A new root object with the given components. Pass typeof(RectTransform) to give it a
        /// RectTransform instead of a Transform (AddComponent&lt;RectTransform&gt;() does the same).
        /// </summary>
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool addToScene)
        {
            _name = name;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            if (addToScene) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return _transform; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var g = this; g != null; g = g.parentObject)
                {
                    if (!g._activeSelf || g.destroyed || g.isAsset) return false;
                }
                return true;
            }
        }

        internal void SetActiveSelfRaw(bool value) { _activeSelf = value; }

        public void SetActive(bool value)
        {
            if (destroyed || _activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            bool after = activeInHierarchy;
            if (before == after) return;
            if (after) EngineLoop.Activate(this);
            else EngineLoop.Deactivate(this);
        }

        // ---- components ----
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (var ch in g.children) Collect(ch, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            if (type == typeof(RectTransform))
            {
                if (_transform is RectTransform existing) return existing;
                var rt = new RectTransform();
                rt.CopyLocalFrom(_transform);
                rt.gameObject = this;
                _transform.destroyed = true;
                components[components.IndexOf(_transform)] = rt;
                _transform = rt;
                return rt;
            }
            // Components named by a RequireComponent attribute are not added here. Unity adds them
            // along with this component.
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            EngineLoop.ActivateAdded(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            EngineLoop.Register(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            t.gameObject = this;
            components[components.IndexOf(_transform)] = t;
            _transform = t;
        }
    }
}
