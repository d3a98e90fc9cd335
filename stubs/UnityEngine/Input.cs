// Stand-in for UnityEngine.Input: touches the host queues for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static List<Touch> queued = new List<Touch>();
        static List<Touch> current = new List<Touch>();

        /// <summary>Host API: a Began touch at that screen position during the next frame only.</summary>
        public static void QueueTouch(Vector2 screenPosition)
        {
            queued.Add(new Touch { position = screenPosition, phase = TouchPhase.Began });
        }

        public static int touchCount { get { return current.Count; } }

        public static Touch GetTouch(int index) { return current[index]; }

        internal static void BeginFrame()
        {
            current = queued;
            queued = new List<Touch>();
        }

        internal static void EndFrame() { current.Clear(); }

        internal static void Clear()
        {
            queued.Clear();
            current.Clear();
        }
    }
}
