// Stand-in for the game engine's Component, Behaviour and MonoBehaviour: the parts attached to a
// GameObject, and the scripts that the host drives by message name.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        #region Fields
        internal GameObject m_gameObject;
        #endregion

        #region Properties
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;

        /// <summary>
        /// A component is named after its GameObject.
        /// </summary>
        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }
        #endregion

        #region Components
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type _Type) => m_gameObject.GetComponent(_Type);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool _IncludeInactive) => m_gameObject.GetComponentsInChildren<T>(_IncludeInactive);
        public bool CompareTag(string _Tag) => m_gameObject.CompareTag(_Tag);
        public void SendMessage(string _MethodName) => m_gameObject.SendMessage(_MethodName);
        public void SendMessage(string _MethodName, object _Value) => m_gameObject.SendMessage(_MethodName, _Value);
        #endregion

        #region Cloning
        /// <summary>
        /// Takes over the state of _Original, the component this one is a copy of; _Map turns a
        /// reference into the copied hierarchy into its copy.
        /// </summary>
        internal virtual void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
        }
        #endregion
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        #region Fields
        bool m_enabled = true;
        #endregion

        #region Properties
        /// <summary>
        /// A script gets OnEnable or OnDisable when this changes on an active object.
        /// </summary>
        public bool enabled
        {
            get
            {
                return m_enabled;
            }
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
        #endregion

        internal virtual void EnabledChanged()
        {
        }

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            m_enabled = ((Behaviour)_Original).m_enabled;
        }
    }

    /// <summary>
    /// Base of game scripts. The host calls their Awake, OnEnable, Start, FixedUpdate, Update,
    /// OnDisable and OnDestroy by name, and runs their coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        #region Fields
        internal bool m_awoken;
        internal bool m_started;
        #endregion

        #region Coroutines
        /// <summary>
        /// Runs _Routine now up to its first yield, then resumes it frame by frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator _Routine)
        {
            return World.StartCoroutine(this, _Routine);
        }

        public void StopCoroutine(Coroutine _Routine)
        {
            if (_Routine != null)
            {
                _Routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            World.StopCoroutines(this);
        }
        #endregion

        public static void print(object _Message)
        {
            Debug.Log(_Message);
        }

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
}
