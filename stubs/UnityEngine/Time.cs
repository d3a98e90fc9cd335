// Stand-in for UnityEngine.Time: game time that moves only when the host runs frames.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The host's fixed step, 1/60 s.</summary>
        public static float deltaTime { get { return EngineLoop.Step; } }
    }
}
