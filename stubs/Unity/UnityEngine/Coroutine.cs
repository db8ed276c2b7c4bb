// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction and
// AsyncOperation (Unity engine), for running without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>
    /// A running routine. Yielding null or any plain object waits a frame, WaitForSeconds waits game time, a
    /// Coroutine or nested IEnumerator runs to its end first, an AsyncOperation waits until it is done.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal bool m_done;
        readonly Stack<IEnumerator> m_stack = new();
        Func<bool> m_ready;
        Coroutine m_waitingOn;
        int m_frame;
        float m_until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal void Resume()
        {
            while (!m_done)
            {
                if (Time.frameCount < m_frame || Time.time < m_until || (m_ready != null && !m_ready()) || (m_waitingOn != null && !m_waitingOn.m_done)) return;
                m_ready = null;
                m_waitingOn = null;
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); m_done = true; return; }
                if (m_done) return;
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count > 0) continue;
                    m_done = true;
                    foreach (Coroutine waiting in Host.s_coroutines.ToArray())
                        if (waiting.m_waitingOn == this && !waiting.m_done) waiting.Resume();
                    return;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: m_until = Time.time + w.m_seconds; m_frame = Time.frameCount + 1; return;
                    case Coroutine c: if (!c.m_done) { m_waitingOn = c; return; } break;
                    case AsyncOperation op: if (!op.isDone) { m_ready = () => op.isDone; return; } break;
                    case IEnumerator e: m_stack.Push(e); break;
                    default: m_frame = Time.frameCount + 1; return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// <summary>A yield that waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>An operation finished later (a scene load); completed is raised when it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_completed;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_completed += value; }
            remove { m_completed -= value; }
        }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
            m_completed?.Invoke(this);
        }
    }
}
