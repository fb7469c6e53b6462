// Stand-in for the game engine's coroutines: a script's IEnumerator resumed frame by frame, waiting
// on null (one frame), WaitForSeconds (game time), another coroutine or a WWW download.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Something a coroutine can yield to wait on.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits the given number of game seconds (Time.time).
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float _Seconds)
        {
            m_seconds = _Seconds;
        }
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators, the innermost one running, and what it waits
    /// on. Yielding a Coroutine waits until that one has finished.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        #region Fields
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_waitingOn;
        int m_waitFrame;
        double m_resumeTime;
        #endregion

        internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine)
        {
            Owner = _Owner;
            m_stack.Push(_Routine);
        }

        #region Properties
        internal MonoBehaviour Owner { get; }
        internal bool IsDone { get; private set; }
        #endregion

        internal void Stop()
        {
            IsDone = true;
            m_stack.Clear();
        }

        /// <summary>
        /// Whether what it waits on is over: a later frame, and the time or the other coroutine or
        /// download it waits for.
        /// </summary>
        internal bool IsReady()
        {
            if (IsDone || Time.frameCount <= m_waitFrame)
            {
                return false;
            }
            switch (m_waitingOn)
            {
                case WaitForSeconds _:
                    return Time.m_time >= m_resumeTime - 1e-6;
                case Coroutine other:
                    return other.IsDone;
                case WWW download:
                    return download.isDone;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Runs the innermost enumerator up to its next yield; a yielded IEnumerator runs nested at
        /// once, and a finished one hands back to the one that yielded it.
        /// </summary>
        internal void Step()
        {
            while (!IsDone)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception exception)
                {
                    World.ReportError(exception, "coroutine of " + Owner.GetType().Name);
                    Stop();
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                    {
                        IsDone = true;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_waitingOn = yielded;
                m_waitFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    m_resumeTime = Time.m_time + wait.m_seconds;
                }
                return;
            }
        }
    }
}
