// Stand-in for Unity's Object.Instantiate copying: the whole hierarchy, serialized fields, references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies a hierarchy as Unity does: each component is a new instance (field initialisers run)
    /// and receives the original's serialized fields: public or [SerializeField] fields of the
    /// game's classes (all fields of the stand-ins' own classes), walking base classes. Values,
    /// strings, engine objects, arrays, List&lt;&gt;, UnityEvents and [Serializable] classes are copied;
    /// other references (dictionaries, delegates, plain classes) keep the new instance's value.
    /// Arrays and lists become new collections; any reference to an object or component inside
    /// the original hierarchy points at the copy's counterpart.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly StandIns = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and components can be copied here, and any other Object throws
            // NotSupportedException. Unity's Instantiate also copies other objects, such as
            // ScriptableObjects.
            if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name + " is not supported by the stand-in.");

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Vector3 worldPos = src.transform.position;
            Quaternion worldRot = src.transform.rotation;
            var copy = CloneTree(src, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            copy._name = src._name + "(Clone)";

            if (parent != null)
            {
                copy.parentObject = parent.gameObject;
                parent.gameObject.children.Add(copy);
            }
            else
            {
                EngineLoop.roots.Add(copy);
            }
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            else if (parent == null)
            {
                copy.transform.position = worldPos;
                copy.transform.rotation = worldRot;
            }
            EngineLoop.Activate(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src._name, false);
            dst.tag = src.tag;
            dst.SetActiveSelfRaw(src.activeSelf);
            map[src] = dst;
            if (src.transform is RectTransform)
            {
                dst.ReplaceTransform(new RectTransform());
            }
            dst.transform.CopyLocalFrom(src.transform);
            map[src.transform] = dst.transform;

            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc)._enabled = b._enabled;
                dst.AttachComponent(nc);
                map[c] = nc;
            }
            foreach (var ch in src.children)
            {
                if (ch.destroyed) continue;
                var cc = CloneTree(ch, map);
                cc.parentObject = dst;
                dst.children.Add(cc);
            }
            return dst;
        }

        static bool IsEngineBookkeeping(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsEngineBookkeeping(t)) continue;
                bool standIn = t.Assembly == StandIns;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (TryCopy(f.GetValue(src), map, depth, out var v)) f.SetValue(dst, v);
                }
            }
        }

        /// <summary>The copy of a serialized value, or false when Unity would not serialize it.</summary>
        static bool TryCopy(object value, Dictionary<object, object> map, int depth, out object result)
        {
            result = value;
            if (value == null) return true;
            var vt = value.GetType();
            // Every struct value is copied here. Unity copies a field of a custom struct type only
            // when that type is marked [Serializable].
            if (vt.IsValueType || value is string) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out var m)) result = m;
                return true;
            }
            if (value is Delegate) return false;
            if (value is UnityEventBase ev)
            {
                result = ev.CloneRemapped(map);
                return true;
            }
            if (value is Array a && a.Rank == 1)
            {
                var na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyElement(a.GetValue(i), map, depth), i);
                result = na;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)value) nl.Add(CopyElement(e, map, depth));
                result = nl;
                return true;
            }
            // The copy keeps the value's runtime class. Unity's serializer, without
            // SerializeReference, rebuilds such a field by its declared type, so a subclass
            // instance comes back as the base class.
            if (IsSerializableClass(vt) && depth < 10)
            {
                object n;
                if (vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    n = Activator.CreateInstance(vt, true);
                else
                    n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(value, n, map, depth + 1);
                result = n;
                return true;
            }
            return false;
        }

        static object CopyElement(object e, Dictionary<object, object> map, int depth)
        {
            return TryCopy(e, map, depth, out var v) ? v : e;
        }

        static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false)) return false;
            var ns = t.Namespace ?? "";
            return !(ns == "System" || ns.StartsWith("System.") || ns.StartsWith("Microsoft."));
        }
    }
}
