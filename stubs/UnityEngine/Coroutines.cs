// Stand-in for Unity's coroutine types (the engine is not rebuilt): YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, CustomYieldInstruction; Frames resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        // as Unity reports it: 0.9 while the loaded scene waits for its activation, 1 when done
        // (PanelLoading and Init wait on it in a loop that yields only while the shown bar is behind it)
        public float progress
        {
            // Fixed at 0.9 until done here. In Unity the value climbs from 0 toward 0.9 while the
            // load runs, so a loop waiting on it sees no gradual rise.
            get { return m_IsDone ? 1f : 0.9f; }
        }
    }

    // yield it to wait while keepWaiting is true (WWW derives from it)
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;          // what the routine yielded last
        internal int m_WaitFrame;        // the frame it yielded in
        internal float m_WaitUntil;      // WaitForSeconds: scaled time to resume at
        internal int m_EndOfFrameAt = -1; // WaitForEndOfFrame: the frame whose end resumes it
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }

        // may it run in the coroutine pass (after Update) of this frame?
        internal bool ReadyAfterUpdate()
        {
            if (m_Done || m_EndOfFrameAt >= 0) return false;
            if (Time.frameCount <= m_WaitFrame) return false;
            object w = m_Wait;
            if (w == null) return true;
            WaitForSeconds ws = w as WaitForSeconds;
            if (ws != null) return Time.time >= m_WaitUntil;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            Coroutine co = w as Coroutine;
            if (co != null) return co.m_Done;
            return true;
        }

        internal bool ReadyAtEndOfFrame()
        {
            return !m_Done && m_EndOfFrameAt >= 0 && Time.frameCount >= m_EndOfFrameAt;
        }

        // runs the routine up to its next yield; nested routines run inside
        internal void Step(bool inEndOfFramePass)
        {
            m_EndOfFrameAt = -1;
            m_Wait = null;
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Stop();
                    return;
                }
                if (m_Done) return; // the routine stopped itself (its object was hidden or destroyed)
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds) m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
                else if (y is WaitForEndOfFrame) m_EndOfFrameAt = inEndOfFramePass ? Time.frameCount + 1 : Time.frameCount;
                return;
            }
            m_Done = true;
        }
    }
}
