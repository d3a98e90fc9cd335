// Stand-in for Unity's player loop (host-facing, not a Unity API): frames, messages, coroutines, invokes and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Plays Unity's part: the host calls Frame()/Run() and the engine sends the messages. A frame:
    /// pending scene load, Start for new components, Update, due invokes and coroutines (null and
    /// WaitForSeconds), LateUpdate, end-of-frame coroutines, due destructions. Game time moves
    /// by Step only when a frame runs. While a scene builder runs, Awake/OnEnable are held back and
    /// sent once the builder has returned (as Unity loads a whole scene before waking it).
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Game time advances by exactly this step per frame, however much real time passes. In
        /// Unity, Time.deltaTime follows the real clock unless a capture frame rate is set.
        /// </summary>
        public const float Step = 1f / 60f;

        internal static int frameCount;
        internal static double time;
        internal static bool inFrame;
        internal static int buildDepth;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> framed = new List<Component>();   // components with Start/Update/LateUpdate, creation order
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static bool framedDirty;

        public static event Action<bool> ApplicationPaused;
        public static event Action ApplicationQuitting;

        sealed class PendingInvoke { public MonoBehaviour owner; public string method; public double due; }
        sealed class PendingDestroy { public Object obj; public double due; }

        // ------------------------------------------------------------------ host API

        /// <summary>Unloads every object (OnDisable/OnDestroy, so static event listeners leave) and clears loads, invokes, touches and destructions; time goes back to 0.</summary>
        public static void Reset()
        {
            UnloadScene();
            roots.Clear();
            framed.Clear();
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            SceneManager.ClearPending();
            Input.Clear();
            EventSystem.current = null;
            frameCount = 0;
            time = 0;
            buildDepth = 0;
            inFrame = false;
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            frameCount++;
            time = frameCount * (double)Step;
            inFrame = true;
            try
            {
                Input.BeginFrame();
                SceneManager.ProcessPending();

                // Start for components that have not started yet
                foreach (var c in framed.ToArray())
                {
                    if (c.started || c.destroyed || !c.awoken || !c.IsEnabledForMessages || !c.gameObject.activeInHierarchy) continue;
                    c.started = true;
                    var info = Info(c.GetType());
                    if (info.Start != null)
                    {
                        if (Call(c, info.Start, null) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
                    }
                }

                foreach (var c in framed.ToArray())
                {
                    if (c.updateCall == null || !Runs(c)) continue;
                    Call(c, c.updateCall, "Update");
                }

                RunInvokes();
                RunCoroutines(false);

                foreach (var c in framed.ToArray())
                {
                    if (c.lateUpdateCall == null || !Runs(c)) continue;
                    Call(c, c.lateUpdateCall, "LateUpdate");
                }

                RunCoroutines(true);
                RunDestroys();
            }
            finally
            {
                Input.EndFrame();
                inFrame = false;
                if (framedDirty)
                {
                    framed.RemoveAll(c => c.destroyed);
                    framedDirty = false;
                }
            }
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            double target = time + seconds;
            while (time < target - 1e-6) Frame();
        }

        /// <summary>Every live object, roots and descendants, depth first in creation order (active and inactive).</summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (var r in roots) AddTree(r, list);
                return list;
            }
        }

        static void AddTree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var ch in g.children) AddTree(ch, list);
        }

        /// <summary>OnApplicationPause(paused) to every active component, then ApplicationPaused.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (var c in ActiveComponents())
            {
                var m = Info(c.GetType()).OnApplicationPause;
                if (m != null) Call(c, m, new object[] { paused });
            }
            ApplicationPaused?.Invoke(paused);
        }

        /// <summary>OnApplicationQuit to every active component, then ApplicationQuitting.</summary>
        public static void SendApplicationQuit()
        {
            foreach (var c in ActiveComponents())
            {
                var m = Info(c.GetType()).OnApplicationQuit;
                if (m != null) Call(c, m, null);
            }
            ApplicationQuitting?.Invoke();
        }

        static List<Component> ActiveComponents()
        {
            var list = new List<Component>();
            foreach (var g in AllObjects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components) if (c.awoken && !c.destroyed) list.Add(c);
            }
            return list;
        }

        // ------------------------------------------------------------------ messages

        internal sealed class MessageInfo
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;
            public bool Framed { get { return Start != null || Update != null || LateUpdate != null; } }
        }

        static readonly Dictionary<Type, MessageInfo> infos = new Dictionary<Type, MessageInfo>();

        internal static MessageInfo Info(Type t)
        {
            if (!infos.TryGetValue(t, out var i))
            {
                i = new MessageInfo
                {
                    Awake = FindMethod(t, "Awake", 0),
                    OnEnable = FindMethod(t, "OnEnable", 0),
                    Start = FindMethod(t, "Start", 0),
                    Update = FindMethod(t, "Update", 0),
                    LateUpdate = FindMethod(t, "LateUpdate", 0),
                    OnDisable = FindMethod(t, "OnDisable", 0),
                    OnDestroy = FindMethod(t, "OnDestroy", 0),
                    OnApplicationPause = FindMethod(t, "OnApplicationPause", 1),
                    OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
                };
                infos[t] = i;
            }
            return i;
        }

        /// <summary>An instance method of that name and parameter count, any visibility, on the type or a base class.</summary>
        internal static MethodInfo FindMethod(Type t, string name, int paramCount)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var k = t; k != null && k != typeof(object); k = k.BaseType)
            {
                foreach (var m in k.GetMethods(flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) return m;
                }
            }
            return null;
        }

        static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void Call(Component c, Action a, string what)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static bool Runs(Component c)
        {
            return c.started && !c.destroyed && c.IsEnabledForMessages && c.gameObject.activeInHierarchy;
        }

        internal static void Register(Component c)
        {
            var info = Info(c.GetType());
            if (!info.Framed) return;
            if (info.Update != null && info.Update.ReturnType == typeof(void))
                c.updateCall = (Action)info.Update.CreateDelegate(typeof(Action), c);
            if (info.LateUpdate != null && info.LateUpdate.ReturnType == typeof(void))
                c.lateUpdateCall = (Action)info.LateUpdate.CreateDelegate(typeof(Action), c);
            framed.Add(c);
        }

        /// <summary>The object may have become active in hierarchy: Awake/OnEnable to what needs them.</summary>
        internal static void Activate(GameObject go)
        {
            if (buildDepth > 0 || go.destroyed || !go.activeInHierarchy) return;
            ActivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                ActivateComponent(c);
            }
            foreach (var ch in go.children.ToArray()) ActivateTree(ch);
        }

        /// <summary>A component just added (or enabled): Awake/OnEnable now if its object is active.</summary>
        internal static void ActivateAdded(Component c)
        {
            if (buildDepth > 0 || c.destroyed || c.gameObject == null || !c.gameObject.activeInHierarchy) return;
            ActivateComponent(c);
        }

        static void ActivateComponent(Component c)
        {
            if (c.destroyed) return;
            var info = Info(c.GetType());
            if (!c.awoken)
            {
                c.awoken = true;
                if (info.Awake != null) Call(c, info.Awake, null);
            }
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.enabledNotified && c.IsEnabledForMessages)
            {
                c.enabledNotified = true;
                if (info.OnEnable != null) Call(c, info.OnEnable, null);
            }
        }

        /// <summary>The object just became inactive in hierarchy: coroutines stop, OnDisable to enabled components.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) DisableComponent(c, true);
            foreach (var ch in go.children.ToArray())
            {
                if (ch.activeSelf) Deactivate(ch);
            }
        }

        internal static void DisableComponent(Component c, bool stopCoroutines)
        {
            if (stopCoroutines && c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.enabledNotified)
            {
                c.enabledNotified = false;
                var m = Info(c.GetType()).OnDisable;
                if (m != null) Call(c, m, null);
            }
        }

        /// <summary>After a scene builder: wake every active object of the scene.</summary>
        internal static void ActivateAll()
        {
            foreach (var r in roots.ToArray()) Activate(r);
        }

        // ------------------------------------------------------------------ destruction

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new PendingDestroy { obj = obj, due = time + t });
        }

        static void RunDestroys()
        {
            if (destroys.Count == 0) return;
            var due = new List<PendingDestroy>();
            foreach (var d in destroys) if (d.due <= time + 1e-6) due.Add(d);
            if (due.Count == 0) return;
            destroys.RemoveAll(d => d.due <= time + 1e-6);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                SendDestroy(go);
                if (go.parentObject != null) go.parentObject.children.Remove(go);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Transform t)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform and logs an error that asks for the GameObject to be
                // destroyed instead.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DisableComponent(c, true);
                if (c.awoken)
                {
                    var m = Info(c.GetType()).OnDestroy;
                    if (m != null) Call(c, m, null);
                }
                c.gameObject?.components.Remove(c);
                c.destroyed = true;
                framedDirty = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken || c.destroyed) continue;
                var m = Info(c.GetType()).OnDestroy;
                if (m != null) Call(c, m, null);
            }
            foreach (var ch in go.children.ToArray()) SendDestroy(ch);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                if (c is MonoBehaviour mb) foreach (var co in mb.ownCoroutines) co.done = true;
                c.destroyed = true;
            }
            foreach (var ch in go.children) MarkDestroyed(ch);
            framedDirty = true;
        }

        /// <summary>Unloads the current scene: every root gets OnDisable/OnDestroy and is removed.</summary>
        internal static void UnloadScene()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
        }

        /// <summary>Takes an object out of the scene (a Resources asset): no messages, not unloaded with the scene.</summary>
        internal static void MakeAsset(GameObject go)
        {
            if (go.parentObject != null) { go.parentObject.children.Remove(go); go.parentObject = null; }
            else roots.Remove(go);
            if (go.activeInHierarchy) Deactivate(go);
            go.isAsset = true;
        }

        // ------------------------------------------------------------------ coroutines

        internal static bool CanStartCoroutine(MonoBehaviour owner)
        {
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return false;
            }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null || !CanStartCoroutine(owner)) return null;
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            owner.ownCoroutines.Add(c);
            coroutines.Add(c);
            StepRoutine(c);
            return c;
        }

        internal static void StopRoutine(Coroutine c)
        {
            c.done = true;
            c.owner?.ownCoroutines.Remove(c);
        }

        static void StepRoutine(Coroutine c)
        {
            while (true)
            {
                if (c.done) return;
                c.wait = Coroutine.Wait.None;
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }

                object y = c.routine.Current;
                c.yieldFrame = frameCount;
                if (y is WaitForSeconds w)
                {
                    c.wait = Coroutine.Wait.Seconds;
                    c.wakeTime = time + w.seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.wait = Coroutine.Wait.EndOfFrame;
                }
                else if (y is Coroutine child)
                {
                    WaitForChild(c, child);
                }
                else if (y is IEnumerator nested)
                {
                    WaitForChild(c, StartCoroutine(c.owner, nested, null));
                }
                else if (y is AsyncOperation op)
                {
                    c.wait = Coroutine.Wait.Async;
                    c.asyncOp = op;
                }
                else
                {
                    c.wait = Coroutine.Wait.Frame;
                }
                return;
            }
        }

        static void WaitForChild(Coroutine c, Coroutine child)
        {
            if (child == null || child.done)
            {
                c.wait = Coroutine.Wait.Frame;
                return;
            }
            c.wait = Coroutine.Wait.Child;
            c.child = child;
            child.parent = c;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            c.owner?.ownCoroutines.Remove(c);
            var p = c.parent;
            if (p != null && !p.done && p.wait == Coroutine.Wait.Child && p.child == c)
            {
                p.child = null;
                StepRoutine(p);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            if (coroutines.Count == 0) return;
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool ready;
                if (endOfFrame) ready = c.wait == Coroutine.Wait.EndOfFrame;
                else switch (c.wait)
                {
                    case Coroutine.Wait.Frame: ready = frameCount > c.yieldFrame; break;
                    case Coroutine.Wait.Seconds: ready = frameCount > c.yieldFrame && time >= c.wakeTime - 1e-6; break;
                    case Coroutine.Wait.Async: ready = c.asyncOp.isDone; break;
                    default: ready = false; break;
                }
                if (ready) StepRoutine(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ------------------------------------------------------------------ Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float t)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, due = time + t });
        }

        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            var due = invokes.FindAll(i => i.due <= time + 1e-6);
            if (due.Count == 0) return;
            invokes.RemoveAll(i => i.due <= time + 1e-6);
            foreach (var i in due)
            {
                if (i.owner.destroyed) continue;
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    continue;
                }
                Call(i.owner, m, null);
            }
        }
    }
}
