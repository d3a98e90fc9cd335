// Stand-in for UnityEngine.Resources: assets the host registered by path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Host API: Load(path) returns asset. A GameObject registered here leaves the scene: it is
        /// an asset (never active, no messages, not removed by scene loads or EngineLoop.Reset).
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) EngineLoop.MakeAsset(go);
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out var a) ? a : null;
        }
    }
}
