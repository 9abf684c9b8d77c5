// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction and AsyncOperation, with the coroutine runner.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits this many seconds of scaled game time (at least until the next frame).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A custom wait: keepWaiting is polled once a frame; the coroutine goes on when it is false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>A running coroutine, returned by StartCoroutine; yield it to wait until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_Wait;              // Scheduler.Wait*
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal AsyncOperation m_Operation;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        internal Coroutine() { }
    }

    /// <summary>
    /// A background operation (a scene load, a web request). Yielding it waits until isDone. A scene load's progress
    /// stops at 0.9 until allowSceneActivation is true.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        internal bool m_IsDone;
        bool m_Allow = true;

        public float progress { get { return m_Progress; } }
        public bool isDone { get { return m_IsDone; } }
        public bool allowSceneActivation { get { return m_Allow; } set { m_Allow = value; } }

        /// <summary>Called once a frame by the frame loop until done.</summary>
        internal virtual void Tick() { }
    }

    /// <summary>Runs the coroutines: each step until its next yield, resumed in the frame loop when its wait is over.</summary>
    internal static class Scheduler
    {
        internal const int WaitNone = 0, WaitFrame = 1, WaitTime = 2, WaitEndOfFrame = 3, WaitCoroutine = 4, WaitOperation = 5;

        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (Object.IsNullish(owner) || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (Object.IsNullish(owner) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            owner.m_Coroutines++;
            Step(co);
            return co;
        }

        static void MarkDone(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Stack.Clear();
            co.m_Owner.m_Coroutines--;
        }

        internal static void Stop(Coroutine co) { MarkDone(co); }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner.m_Coroutines <= 0) return;
            foreach (Coroutine co in s_Running.ToArray())
                if (!co.m_Done && ReferenceEquals(co.m_Owner, owner)) Stop(co);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_Running) Stop(co);
            s_Running.Clear();
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            co.m_Wait = WaitNone;
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Engine.Report(e, co.m_Owner, "coroutine");
                    Stop(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more) { co.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y == null) { WaitOneFrame(co); return; }
                WaitForSeconds seconds = y as WaitForSeconds;
                if (seconds != null)
                {
                    WaitOneFrame(co);
                    co.m_Wait = WaitTime;
                    co.m_ResumeTime = Time.s_Time + seconds.m_Seconds - 1e-6;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.m_Wait = WaitEndOfFrame;
                    co.m_ResumeFrame = Engine.inFrame && !Engine.pastEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                    return;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.m_Done) continue;
                    co.m_Wait = WaitCoroutine;
                    other.m_Waiters.Add(co);
                    return;
                }
                AsyncOperation op = y as AsyncOperation;
                if (op != null)
                {
                    co.m_Wait = WaitOperation;
                    co.m_Operation = op;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { co.m_Stack.Push(nested); continue; }
                WaitOneFrame(co); // any other yielded value waits one frame
                return;
            }
        }

        static void WaitOneFrame(Coroutine co)
        {
            co.m_Wait = WaitFrame;
            co.m_ResumeFrame = Time.frameCount + 1;
        }

        static void Finish(Coroutine co)
        {
            MarkDone(co);
            foreach (Coroutine w in co.m_Waiters.ToArray())
                if (!w.m_Done && w.m_Wait == WaitCoroutine) Step(w);
            co.m_Waiters.Clear();
        }

        /// <summary>After Update: resumes coroutines whose frame, seconds or operation wait is over.</summary>
        internal static void RunFrame()
        {
            s_Running.RemoveAll(c => c.m_Done);
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done) continue;
                bool ready;
                switch (co.m_Wait)
                {
                    case WaitFrame: ready = Time.frameCount >= co.m_ResumeFrame; break;
                    case WaitTime: ready = Time.frameCount >= co.m_ResumeFrame && Time.s_Time >= co.m_ResumeTime; break;
                    case WaitOperation: ready = co.m_Operation.isDone; break;
                    default: ready = false; break;
                }
                if (ready) Step(co);
            }
        }

        /// <summary>After LateUpdate: resumes the WaitForEndOfFrame coroutines.</summary>
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine co in s_Running.ToArray())
                if (!co.m_Done && co.m_Wait == WaitEndOfFrame && co.m_ResumeFrame <= Time.frameCount) Step(co);
        }
    }
}
