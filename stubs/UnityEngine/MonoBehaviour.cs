// Stand-in for UnityEngine.MonoBehaviour and the coroutine types (Coroutine, WaitForSeconds, WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame() { }
    }

    /// <summary>A running coroutine; yielding one waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Child, Async }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;
        internal double wakeTime;
        internal Coroutine child;
        internal Coroutine parent;
        internal AsyncOperation asyncOp;

        internal Coroutine() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> ownCoroutines = new List<Coroutine>();

        /// <summary>Starts the routine and runs it at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the IEnumerator method of that name (any visibility, declared here or on a base class).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!EngineLoop.CanStartCoroutine(this)) return null;
            var routine = (IEnumerator)m.Invoke(this, null);
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops the coroutines started with StartCoroutine(methodName).</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in ownCoroutines.ToArray())
            {
                if (c.methodName == methodName) EngineLoop.StopRoutine(c);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in ownCoroutines.ToArray()) EngineLoop.StopRoutine(c);
        }

        /// <summary>Calls the method of that name after time seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }
    }
}
