// Stand-in for UnityEngine.Transform and RectTransform: local position/rotation/scale composed through parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal void CopyLocalFrom(Transform t)
        {
            _localPosition = t._localPosition;
            _localRotation = t._localRotation;
            _localScale = t._localScale;
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Transform parent
        {
            get { return gameObject.parentObject == null ? null : gameObject.parentObject.transform; }
        }

        /// <summary>World position: the parent's position plus the parent's rotation and scale applied to the local position.</summary>
        public Vector3 position
        {
            get { var p = parent; return p == null ? _localPosition : p.PointToWorld(_localPosition); }
            set { var p = parent; _localPosition = p == null ? value : p.PointToLocal(value); }
        }

        public Quaternion rotation
        {
            get { var p = parent; return p == null ? _localRotation : p.rotation * _localRotation; }
            set { var p = parent; _localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { var p = parent; return p == null ? _localScale : Vector3.Scale(p.lossyScale, _localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 PointToWorld(Vector3 local)
        {
            return position + rotation * Vector3.Scale(lossyScale, local);
        }

        internal Vector3 PointToLocal(Vector3 world)
        {
            var v = Quaternion.Inverse(rotation) * (world - position);
            var s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public IEnumerator GetEnumerator()
        {
            foreach (var ch in new List<GameObject>(gameObject.children)) yield return ch.transform;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Moves the object under parent (null: a root), keeping its world position, rotation and scale unless told not to.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var go = gameObject;
            var newParent = parent == null ? null : parent.gameObject;
            if (newParent == go.parentObject) return;
            for (var g = newParent; g != null; g = g.parentObject) if (g == go) return;

            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool before = go.activeInHierarchy;

            if (go.parentObject != null) go.parentObject.children.Remove(go);
            else EngineLoop.roots.Remove(go);
            go.parentObject = newParent;
            if (newParent != null) newParent.children.Add(go);
            else EngineLoop.roots.Add(go);

            if (worldPositionStays)
            {
                rotation = wr;
                if (newParent == null) _localScale = ws;
                else
                {
                    var ps = parent.lossyScale;
                    _localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
                position = wp;
            }

            bool after = go.activeInHierarchy;
            if (before != after)
            {
                if (after) EngineLoop.Activate(go);
                else EngineLoop.Deactivate(go);
            }
        }

        /// <summary>Moves in the object's own space: the translation is turned by the object's rotation.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>Turns the object by angle degrees about axis through point (position and rotation).</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>
    /// A Transform for UI objects. Get one with new GameObject(name, typeof(RectTransform)) or
    /// AddComponent&lt;RectTransform&gt;() (it takes the Transform's place, keeping its values).
    /// anchoredPosition is the local x and y (anchors and pivot in the middle).
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }
    }
}
