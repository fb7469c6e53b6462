// Stand-in for the game engine's scene runtime: live objects, messages, activation, destruction, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>The live GameObjects and the script machinery that EngineHost drives.</summary>
internal static class World
{
    internal static readonly List<GameObject> Objects = new();
    internal static readonly List<Exception> Errors = new();
    static readonly List<Object> m_pendingDestroy = new();
    static readonly List<Coroutine> m_coroutines = new();
    static readonly Dictionary<(Type, string, int), MethodInfo> m_methodCache = new();

    #region Messages
    /// <summary>The first method of that name and parameter count, from _Type up its bases.</summary>
    static MethodInfo FindMethod(Type _Type, string _Name, int _ParameterCount)
    {
        (Type, string, int) key = (_Type, _Name, _ParameterCount);
        if (m_methodCache.TryGetValue(key, out MethodInfo found))
        {
            return found;
        }
        for (Type current = _Type; found == null && current != null && current != typeof(MonoBehaviour); current = current.BaseType)
        {
            found = current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(_Method => _Method.Name == _Name && !_Method.IsGenericMethodDefinition && _Method.GetParameters().Length == _ParameterCount);
        }
        return m_methodCache[key] = found;
    }

    /// <summary>Calls _Name if the script has it; an IEnumerator result runs as a coroutine.</summary>
    internal static void Call(MonoBehaviour _Behaviour, string _Name) => Invoke(_Behaviour, FindMethod(_Behaviour.GetType(), _Name, 0), null);

    static void Invoke(MonoBehaviour _Behaviour, MethodInfo _Method, object[] _Arguments)
    {
        if (_Method == null)
        {
            return;
        }
        try
        {
            if (_Method.Invoke(_Behaviour, BindingFlags.DoNotWrapExceptions, null, _Arguments, null) is IEnumerator routine)
            {
                _Behaviour.StartCoroutine(routine);
            }
        }
        catch (Exception exception)
        {
            ReportError(exception, _Behaviour.GetType().Name + "." + _Method.Name);
        }
    }

    /// <summary>To every live script, enabled or not; with a value, a one-parameter method first.</summary>
    internal static void SendMessage(GameObject _GameObject, string _Name, object _Value, bool _HasValue)
    {
        foreach (MonoBehaviour behaviour in _GameObject.m_components.OfType<MonoBehaviour>().ToArray())
        {
            if (!behaviour.IsAlive)
            {
                continue;
            }
            MethodInfo withValue = FindMethod(behaviour.GetType(), _Name, 1);
            MethodInfo without = FindMethod(behaviour.GetType(), _Name, 0);
            if (withValue != null && (_HasValue || without == null))
            {
                Type parameterType = withValue.GetParameters()[0].ParameterType;
                object argument = _Value == null && parameterType.IsValueType ? Activator.CreateInstance(parameterType) : _Value;
                Invoke(behaviour, withValue, new[] { argument });
            }
            else
            {
                Invoke(behaviour, without, null);
            }
        }
    }

    internal static void ReportError(Exception _Exception, string _Where)
    {
        Errors.Add(_Exception);
        Console.Error.WriteLine("Exception in " + _Where + ": " + _Exception);
    }
    #endregion

    #region Lifecycle
    /// <summary>Awake (once) then OnEnable if running.</summary>
    internal static void Awaken(MonoBehaviour _Behaviour)
    {
        if (!_Behaviour.IsAlive)
        {
            return;
        }
        if (!_Behaviour.m_awoken)
        {
            _Behaviour.m_awoken = true;
            Call(_Behaviour, "Awake");
        }
        if (IsRunning(_Behaviour))
        {
            Call(_Behaviour, "OnEnable");
        }
    }

    internal static void EnsureStarted(MonoBehaviour _Behaviour)
    {
        if (!_Behaviour.m_started && _Behaviour.m_awoken && IsRunning(_Behaviour))
        {
            _Behaviour.m_started = true;
            Call(_Behaviour, "Start");
        }
    }

    internal static bool IsRunning(MonoBehaviour _Behaviour) => _Behaviour.IsAlive && _Behaviour.enabled && _Behaviour.gameObject.activeInHierarchy;

    /// <summary>Runs _Change, then Awake/OnEnable or OnDisable where activity changed.</summary>
    internal static void ChangeActivation(GameObject _Root, Action _Change)
    {
        List<GameObject> members = _Root.Subtree();
        bool[] wasActive = members.Select(_Member => _Member.activeInHierarchy).ToArray();
        _Change();
        for (int index = 0; index < members.Count; index++)
        {
            GameObject member = members[index];
            bool isActive = member.activeInHierarchy;
            if (isActive == wasActive[index] || !member.IsAlive)
            {
                continue;
            }
            foreach (MonoBehaviour behaviour in member.m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (isActive)
                {
                    Awaken(behaviour);
                }
                else if (behaviour.m_awoken && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable");
                    StopCoroutines(behaviour);
                }
            }
        }
    }

    /// <summary>Every T of the live objects, in creation order.</summary>
    internal static List<T> SnapshotComponents<T>() => Objects.ToArray().SelectMany(_Object => _Object.m_components.OfType<T>()).ToList();
    #endregion

    #region Destruction
    internal static void QueueDestroy(Object _Object)
    {
        if (!ReferenceEquals(_Object, null) && _Object.IsAlive && !m_pendingDestroy.Contains(_Object))
        {
            m_pendingDestroy.Add(_Object);
        }
    }

    /// <summary>Destroy calls of this frame, including those made by OnDestroy.</summary>
    internal static void FlushDestroys()
    {
        while (m_pendingDestroy.Count > 0)
        {
            Object next = m_pendingDestroy[0];
            m_pendingDestroy.RemoveAt(0);
            DestroyNow(next);
        }
    }

    /// <summary>OnDisable and OnDestroy for its (and descendants') scripts, then it equals null.</summary>
    internal static void DestroyNow(Object _Object)
    {
        // Destroying a Transform is silently ignored here. Unity also refuses it, but it logs an
        // error.
        if (ReferenceEquals(_Object, null) || !_Object.IsAlive || _Object is Transform)
        {
            return;
        }
        if (_Object is Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Retire(behaviour);
            }
            component.MarkDestroyed();
            component.gameObject.m_components.Remove(component);
            return;
        }
        if (_Object is GameObject gameObject)
        {
            List<GameObject> members = gameObject.Subtree();
            foreach (MonoBehaviour behaviour in members.SelectMany(_Member => _Member.m_components.OfType<MonoBehaviour>().ToArray()))
            {
                Retire(behaviour);
            }
            gameObject.transform.m_parent?.m_children.Remove(gameObject.transform);
            foreach (GameObject member in members)
            {
                member.MarkDestroyed();
                Objects.Remove(member);
            }
            return;
        }
        _Object.MarkDestroyed();
    }

    static void Retire(MonoBehaviour _Behaviour)
    {
        if (_Behaviour.m_awoken)
        {
            if (_Behaviour.enabled && _Behaviour.gameObject.activeInHierarchy)
            {
                Call(_Behaviour, "OnDisable");
            }
            Call(_Behaviour, "OnDestroy");
        }
        StopCoroutines(_Behaviour);
    }

    internal static void Clear()
    {
        // OnDestroy may make new objects, so a few passes; anything left then is dropped.
        for (int pass = 0; pass < 5 && Objects.Count > 0; pass++)
        {
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (ReferenceEquals(gameObject.transform.m_parent, null))
                {
                    DestroyNow(gameObject);
                }
            }
        }
        Objects.ForEach(_Object => _Object.MarkDestroyed());
        Objects.Clear();
        m_pendingDestroy.Clear();
        m_coroutines.Clear();
        Errors.Clear();
    }
    #endregion

    #region Coroutines
    internal static Coroutine StartCoroutine(MonoBehaviour _Owner, IEnumerator _Routine)
    {
        Coroutine coroutine = new Coroutine(_Owner, _Routine);
        m_coroutines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }

    internal static void StopCoroutines(MonoBehaviour _Owner)
    {
        foreach (Coroutine coroutine in m_coroutines.Where(_Coroutine => ReferenceEquals(_Coroutine.Owner, _Owner)))
        {
            coroutine.Stop();
        }
    }

    /// <summary>Resumes coroutines whose wait is over; drops finished ones.</summary>
    internal static void StepCoroutines()
    {
        foreach (Coroutine coroutine in m_coroutines.ToArray())
        {
            if (!coroutine.Owner.IsAlive)
            {
                coroutine.Stop();
            }
            else if (coroutine.IsReady())
            {
                coroutine.Step();
            }
        }
        m_coroutines.RemoveAll(_Coroutine => _Coroutine.IsDone);
    }
    #endregion
}
