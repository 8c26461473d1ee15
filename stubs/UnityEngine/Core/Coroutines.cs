// Stands in for the Unity engine: yield instructions, Coroutine, AsyncOperation and the scheduler that resumes coroutines and Invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // Counts the unscaled time of the loop.
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_Until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0) m_Until = Time.s_Realtime + waitTime;
                if (Time.s_Realtime + 1e-5 < m_Until) return true;
                m_Until = -1;
                return false;
            }
        }
        public override void Reset() { m_Until = -1; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();   // nested IEnumerators run inside
        internal Scheduler.Wait m_Kind;
        internal object m_WaitFor;
        internal double m_Until;
        internal int m_Frame;
        internal bool m_Done;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        Action<AsyncOperation> m_Completed;

        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (m_Done) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        internal void Finish()
        {
            m_Done = true;
            m_Progress = 1f;
            Action<AsyncOperation> done = m_Completed;
            m_Completed = null;
            if (done == null) return;
            try { done(this); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    internal static class Scheduler
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Fixed, Until }
        internal enum Phase { AfterFixed, AfterUpdate, EndOfFrame }

        sealed class PendingInvoke { public MonoBehaviour owner; public string method; public double due; }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (Object.IsNull(owner) || !World.IsLive(owner.m_GameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { Finish(c); return; }
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!more) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                c.m_Frame = Time.frameCount;
                c.m_WaitFor = y;
                if (y is WaitForSeconds w) { c.m_Kind = Wait.Seconds; c.m_Until = Time.Now + w.m_Seconds; }
                else if (y is WaitForEndOfFrame) c.m_Kind = Wait.EndOfFrame;
                else if (y is WaitForFixedUpdate) c.m_Kind = Wait.Fixed;
                else if (y is Coroutine || y is AsyncOperation) c.m_Kind = Wait.Until;
                else if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                else c.m_Kind = Wait.NextFrame;   // null, numbers, anything else: the next frame
                return;
            }
        }

        // A finished coroutine resumes at once those that yielded it.
        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            foreach (Coroutine w in s_Running.ToArray())
                if (!w.m_Done && w.m_Kind == Wait.Until && ReferenceEquals(w.m_WaitFor, c)) Step(w);
        }

        static bool Ready(Coroutine c, Phase phase)
        {
            switch (c.m_Kind)
            {
                case Wait.NextFrame: return phase == Phase.AfterUpdate && c.m_Frame < Time.frameCount;
                case Wait.Seconds: return phase == Phase.AfterUpdate && c.m_Frame < Time.frameCount && Time.s_Time + 1e-5 >= c.m_Until;
                case Wait.EndOfFrame: return phase == Phase.EndOfFrame;
                case Wait.Fixed: return phase == Phase.AfterFixed;
                default:
                    if (phase != Phase.AfterUpdate) return false;
                    return c.m_WaitFor is Coroutine other ? other.m_Done : ((AsyncOperation)c.m_WaitFor).isDone;
            }
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (!c.m_Done && Ready(c, phase)) Step(c);
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running)
                if (c.m_Owner == (object)owner && match(c)) c.m_Done = true;
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.s_Time + time });
        }

        internal static void CancelInvokes(MonoBehaviour owner) { s_Invokes.RemoveAll(i => i.owner == (object)owner); }

        internal static void RunInvokes()
        {
            foreach (PendingInvoke i in s_Invokes.ToArray())
            {
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (Time.s_Time + 1e-5 < i.due) continue;
                s_Invokes.Remove(i);
                MethodInfo m = Messages.FindByName(i.owner.GetType(), i.method, false, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Messages.Call(i.owner, m);
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running) c.m_Done = true;
            s_Running.Clear();
            s_Invokes.Clear();
        }
    }
}
