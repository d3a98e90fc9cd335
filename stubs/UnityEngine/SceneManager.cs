// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A scene load in progress; done once the scene has been replaced.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pendingName;
        static AsyncOperation pendingOp;

        /// <summary>Host API: build creates the scene's objects (new GameObject/AddComponent); their Awake/OnEnable come after it returns.</summary>
        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Replaces the scene now; called during a frame, at the start of the next one (as Unity does).</summary>
        public static void LoadScene(string sceneName)
        {
            if (EngineLoop.inFrame)
            {
                LoadSceneAsync(sceneName);
                return;
            }
            pendingName = null;
            pendingOp = null;
            Replace(sceneName);
        }

        /// <summary>Replaces the scene at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingName = sceneName;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void ProcessPending()
        {
            if (pendingName == null) return;
            var name = pendingName;
            var op = pendingOp;
            pendingName = null;
            pendingOp = null;
            Replace(name);
            op.done = true;
        }

        internal static void ClearPending()
        {
            pendingName = null;
            pendingOp = null;
        }

        static void Replace(string name)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            EngineLoop.UnloadScene();
            EngineLoop.buildDepth++;
            try { build(); }
            finally { EngineLoop.buildDepth--; }
            EngineLoop.ActivateAll();
        }
    }
}
