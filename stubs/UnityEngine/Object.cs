// Stand-in for UnityEngine.Object: names, Unity's null comparison for destroyed objects, Instantiate and Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool destroyed;

        public Object() { }

        public string name
        {
            get { return this is Component c ? (c.gameObject == null ? null : c.gameObject._name) : _name; }
        }

        // Unity's comparison: a destroyed object equals null.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (other as Object);
        }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Marks the object for destruction at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        { return (T)Cloner.Instantiate(original, null, true, position, rotation); }
    }
}
