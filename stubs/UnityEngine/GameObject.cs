// Stand-in for the game engine's GameObject: a named, layered holder of components in the world.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the world: a Transform plus any number of components, active or not.
    /// </summary>
    public sealed class GameObject : Object
    {
        #region Fields
        internal readonly List<Component> m_components = new List<Component>();
        readonly Transform m_transform;
        internal bool m_activeSelf = true;
        string m_tag = "Untagged";
        #endregion

        #region Construction
        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _Name)
        {
            name = _Name;
            m_transform = new Transform();
            Attach(m_transform);
            World.Register(this);
        }
        #endregion

        #region Properties
        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public int layer { get; set; }

        public string tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public bool activeSelf => m_activeSelf;

        /// <summary>
        /// Active itself and under active parents only.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf)
                {
                    return false;
                }
                Transform parent = m_transform.m_parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }
        #endregion

        #region Activation
        public void SetActive(bool _Value)
        {
            if (m_activeSelf != _Value)
            {
                World.ChangeActivation(this, () => m_activeSelf = _Value);
            }
        }

        /// <summary>
        /// Sets this object and every descendant active or inactive.
        /// </summary>
        public void SetActiveRecursively(bool _State)
        {
            World.ChangeActivation(this, () =>
            {
                foreach (GameObject member in Subtree())
                {
                    member.m_activeSelf = _State;
                }
            });
        }

        public bool CompareTag(string _Tag)
        {
            return m_tag == _Tag;
        }
        #endregion

        #region Components
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a new component; a behaviour gets Awake then OnEnable at once when this is active.
        /// </summary>
        public Component AddComponent(Type _ComponentType)
        {
            if (_ComponentType == typeof(Transform))
            {
                return m_transform;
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

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T match && component.IsAlive)
                {
                    return match;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type _Type)
        {
            foreach (Component component in m_components)
            {
                if (_Type.IsInstanceOfType(component) && component.IsAlive)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_components)
            {
                if (component is T match && component.IsAlive)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// First T on this object or a descendant, depth first, skipping inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// Every T on this object and its descendants, depth first; inactive objects only when
        /// _IncludeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool _IncludeInactive)
        {
            List<T> found = new List<T>();
            foreach (GameObject member in Subtree())
            {
                if (_IncludeInactive || member.activeInHierarchy)
                {
                    found.AddRange(member.GetComponents<T>());
                }
            }
            return found.ToArray();
        }
        #endregion

        #region Messages
        /// <summary>
        /// Calls the method of that name, public or not, on every behaviour of this object, enabled
        /// or not.
        /// </summary>
        public void SendMessage(string _MethodName)
        {
            World.SendMessage(this, _MethodName, null, false);
        }

        public void SendMessage(string _MethodName, object _Value)
        {
            World.SendMessage(this, _MethodName, _Value, true);
        }
        #endregion

        #region Hierarchy
        /// <summary>
        /// This object and all its descendants, parents before children, children in order.
        /// </summary>
        internal List<GameObject> Subtree()
        {
            List<GameObject> members = new List<GameObject>();
            AddSubtree(members);
            return members;
        }

        void AddSubtree(List<GameObject> _Members)
        {
            _Members.Add(this);
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.AddSubtree(_Members);
            }
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            foreach (Component component in m_components)
            {
                component.MarkDestroyed();
            }
        }
        #endregion
    }
}
