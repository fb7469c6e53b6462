// Stand-in for the game engine's GameObject: a named, layered holder of components in the world.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>A Transform plus any number of components, active or not.</summary>
public sealed class GameObject : Object
{
    internal readonly List<Component> m_components = new();
    internal bool m_activeSelf = true;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string _Name)
    {
        name = _Name;
        transform = new Transform();
        Attach(transform);
        World.Objects.Add(this);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    /// <summary>
    /// This stub takes any int as a layer, unlike Unity, which only accepts layers 0 to 31.
    /// </summary>
    public int layer { get; set; }
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is not
    /// defined in the project's tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => m_activeSelf;

    public bool activeInHierarchy => m_activeSelf && (ReferenceEquals(transform.m_parent, null) || transform.m_parent.gameObject.activeInHierarchy);

    public void SetActive(bool _Value)
    {
        if (m_activeSelf != _Value)
        {
            World.ChangeActivation(this, () => m_activeSelf = _Value);
        }
    }

    /// <summary>Sets this object and every descendant.</summary>
    public void SetActiveRecursively(bool _State) => World.ChangeActivation(this, () => Subtree().ForEach(_Member => _Member.m_activeSelf = _State));

    #region Components
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>A behaviour gets Awake and OnEnable at once when this is active.</summary>
    public Component AddComponent(Type _ComponentType)
    {
        if (_ComponentType == typeof(Transform))
        {
            return transform;
        }
        Component component = (Component)Activator.CreateInstance(_ComponentType, true);
        Attach(component);
        if (component is MonoBehaviour behaviour && activeInHierarchy)
        {
            World.Awaken(behaviour);
        }
        return component;
    }

    internal void Attach(Component _Component)
    {
        _Component.m_gameObject = this;
        m_components.Add(_Component);
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public Component GetComponent(Type _Type) => m_components.FirstOrDefault(_Component => _Type.IsInstanceOfType(_Component) && _Component.IsAlive);
    public T[] GetComponents<T>() => m_components.Where(_Component => _Component.IsAlive).OfType<T>().ToArray();

    /// <summary>Depth first, skipping inactive objects.</summary>
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool _IncludeInactive)
        => Subtree().Where(_Member => _IncludeInactive || _Member.activeInHierarchy).SelectMany(_Member => _Member.GetComponents<T>()).ToArray();
    #endregion

    /// <summary>Calls that method, public or not, on every behaviour, enabled or not.</summary>
    public void SendMessage(string _MethodName) => World.SendMessage(this, _MethodName, null, false);
    public void SendMessage(string _MethodName, object _Value) => World.SendMessage(this, _MethodName, _Value, true);

    /// <summary>This object and its descendants, parents first.</summary>
    internal List<GameObject> Subtree()
    {
        List<GameObject> members = new() { this };
        foreach (Transform child in transform.m_children)
        {
            members.AddRange(child.gameObject.Subtree());
        }
        return members;
    }

    internal override void MarkDestroyed()
    {
        base.MarkDestroyed();
        m_components.ForEach(_Component => _Component.MarkDestroyed());
    }
}
