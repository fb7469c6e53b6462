// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (scripts driven by message name).
using System;
using System.Collections;

namespace UnityEngine;

/// <summary>A part of a GameObject, named after it.</summary>
public class Component : Object
{
    internal GameObject m_gameObject;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject.transform;
    public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }

    #region Components
    public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    public Component GetComponent(Type _Type) => m_gameObject.GetComponent(_Type);
    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool _IncludeInactive) => m_gameObject.GetComponentsInChildren<T>(_IncludeInactive);
    public void SendMessage(string _MethodName) => m_gameObject.SendMessage(_MethodName);
    public void SendMessage(string _MethodName, object _Value) => m_gameObject.SendMessage(_MethodName, _Value);
    #endregion

    /// <summary>Takes over _Original's state; _Map maps references into the copy.</summary>
    internal virtual void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
    }
}

/// <summary>A component that can be enabled and disabled.</summary>
public class Behaviour : Component
{
    bool m_enabled = true;

    /// <summary>A script gets OnEnable or OnDisable when this changes.</summary>
    public bool enabled
    {
        get => m_enabled;
        set
        {
            if (m_enabled != value)
            {
                m_enabled = value;
                EnabledChanged();
            }
        }
    }

    public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy;

    internal virtual void EnabledChanged()
    {
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map) => m_enabled = ((Behaviour)_Original).m_enabled;
}

/// <summary>Base of game scripts: the host calls their messages by name.</summary>
public class MonoBehaviour : Behaviour
{
    internal bool m_awoken;
    internal bool m_started;

    /// <summary>Runs _Routine up to its first yield now, then frame by frame.</summary>
    public Coroutine StartCoroutine(IEnumerator _Routine) => World.StartCoroutine(this, _Routine);

    public static void print(object _Message) => Debug.Log(_Message);

    internal override void EnabledChanged()
    {
        if (m_awoken && m_gameObject.activeInHierarchy)
        {
            World.Call(this, enabled ? "OnEnable" : "OnDisable");
        }
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        base.CopyFrom(_Original, _Map);
        Cloner.CopyFields(_Original, this, _Map);
    }
}
