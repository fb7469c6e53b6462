// Stand-in for the game engine's coroutines: waits on null, WaitForSeconds, another coroutine or WWW.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Waits the given number of game seconds (Time.time).</summary>
public sealed class WaitForSeconds
{
    internal readonly float m_seconds;

    public WaitForSeconds(float _Seconds) => m_seconds = _Seconds;
}

/// <summary>A running coroutine: a stack of enumerators; yielding one waits for its end.</summary>
public sealed class Coroutine
{
    readonly Stack<IEnumerator> m_stack = new();
    object m_waitingOn;
    int m_waitFrame;
    double m_resumeTime;

    internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine)
    {
        Owner = _Owner;
        m_stack.Push(_Routine);
    }

    internal MonoBehaviour Owner { get; }
    internal bool IsDone { get; private set; }

    internal void Stop()
    {
        IsDone = true;
        m_stack.Clear();
    }

    /// <summary>Whether its wait is over (never in the frame it yielded).</summary>
    internal bool IsReady()
    {
        if (IsDone || Time.frameCount <= m_waitFrame)
        {
            return false;
        }
        return m_waitingOn switch
        {
            WaitForSeconds _ => Time.m_time >= m_resumeTime - 1e-6,
            Coroutine other => other.IsDone,
            WWW download => download.isDone,
            _ => true
        };
    }

    /// <summary>Runs to the next yield; a yielded IEnumerator runs nested at once.</summary>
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
                IsDone = m_stack.Count == 0;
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
