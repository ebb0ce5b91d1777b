// Stand-in for Unity's coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal float resumeTime;
        internal int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal static void Reset() => s_running.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            s_running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            s_running.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner) => s_running.RemoveAll(co => { if (co.owner == (object)owner) co.done = true; return co.done; });

        internal static void StopAll(GameObject go) => s_running.RemoveAll(co => { if (co.owner.go == go) co.done = true; return co.done; });

        /// <summary>One pass a frame: each coroutine whose wait is over runs to its next yield.</summary>
        internal static void Tick()
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) { Stop(co); continue; }
                if (Ready(co)) Step(co);
            }
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= co.resumeTime;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        private static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitingFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                // Unity logs an exception thrown by a coroutine and ends that coroutine; this stub
                // does the same, but also rethrows the exception when Engine.ThrowExceptions is
                // set.
                try { more = top.MoveNext(); }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Stop(co);
                    if (Engine.ThrowExceptions) throw;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Stop(co);
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = current;
                if (current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                if (current is WaitForSecondsRealtime r) co.resumeTime = Time.unscaledTime + r.seconds;
                return;
            }
        }
    }
}
