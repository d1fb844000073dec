// Stand-in for the Unity engine: the coroutine scheduler and Invoke timers behind MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;

        // What the coroutine waits for.
        internal object Wait;
        internal int ResumeFrame;
        internal double ResumeTime;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { Owner = owner, MethodName = methodName };
            co.Stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                IEnumerator top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    EngineLoop.LogException(e);
                    co.Done = true;
                    return;
                }
                if (co.Done) return;
                if (!more)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) co.Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.Stack.Push(nested);   // nested routine (or CustomYieldInstruction) runs at once
                    continue;
                }
                co.Wait = y;
                co.ResumeFrame = EngineLoop.NextFrame;
                if (y is WaitForSeconds w) co.ResumeTime = EngineLoop.TimeNow + w.Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.Wait is WaitForEndOfFrame) return false;
            if (EngineLoop.FrameCount < co.ResumeFrame) return false;
            switch (co.Wait)
            {
                case WaitForSeconds _:
                    return EngineLoop.TimeNow + EngineLoop.TimeEpsilon >= co.ResumeTime;
                case Coroutine other:
                    return other.Done;
                case AsyncOperation op:
                    try { return op.isDone; }
                    catch (Exception e) { EngineLoop.LogException(e); return true; }
                default:
                    return true;
            }
        }

        internal static void RunFramePhase()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.Done) continue;
                if (Object.IsNull(co.Owner) || !co.Owner.gameObject.activeInHierarchy) { co.Done = true; continue; }
                if (Ready(co)) Step(co);
            }
            running.RemoveAll(c => c.Done);
        }

        /// <summary>
        /// Unity resumes WaitForEndOfFrame coroutines after the frame is rendered; nothing is drawn
        /// here, so they resume right after LateUpdate in the same frame.
        /// </summary>
        internal static void RunEndOfFramePhase()
        {
            foreach (Coroutine co in running.ToArray())
                if (!co.Done && co.Wait is WaitForEndOfFrame && !Object.IsNull(co.Owner) && co.Owner.gameObject.activeInHierarchy)
                {
                    co.Wait = null;
                    Step(co);
                }
            running.RemoveAll(c => c.Done);
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in running)
                if (co.Owner == (object)owner && match(co)) co.Done = true;
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(owner, co => true); }

        internal static void Clear() { running.Clear(); }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;      // <= 0: once
            public bool Cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();

        /// <summary>
        /// In this stub a rate of zero or less makes a single call, while Unity's InvokeRepeating
        /// rejects such a rate.
        /// </summary>
        internal static void Add(MonoBehaviour owner, string method, float time, float rate)
        {
            entries.Add(new Entry { Owner = owner, Method = method, Due = EngineLoop.TimeNow + Math.Max(0f, time), Rate = rate });
        }

        internal static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.Cancelled) continue;
                if (Object.IsNull(e.Owner)) { e.Cancelled = true; continue; }
                if (EngineLoop.TimeNow + EngineLoop.TimeEpsilon < e.Due) continue;
                if (e.Rate > 0f) e.Due += e.Rate;
                else e.Cancelled = true;
                MethodInfo m = EngineLoop.Messages.Find(e.Owner.GetType(), e.Method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                else EngineLoop.Call(e.Owner, m);
            }
            entries.RemoveAll(x => x.Cancelled);
        }

        internal static void CancelAll(MonoBehaviour owner)
        {
            foreach (Entry e in entries)
                if (e.Owner == (object)owner) e.Cancelled = true;
        }

        internal static void Clear() { entries.Clear(); }
    }
}
