// Stand-in for UnityEngine.Application and UnityEngine.Debug: messages go to standard error, one line each.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { Console.Error.WriteLine("[OpenURL] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + OneLine(message)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + OneLine(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + OneLine(message)); }

        /// <summary>An exception a message, coroutine or invoke threw (the loop goes on, as in Unity).</summary>
        public static void LogException(Exception e) { Console.Error.WriteLine("[Exception] " + e); }

        static string OneLine(object m) { return (m == null ? "Null" : m.ToString()).Replace("\r", " ").Replace("\n", " "); }
    }
}
