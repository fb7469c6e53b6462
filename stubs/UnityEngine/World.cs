// Stand-in for the game engine's scene and script runtime: the live objects, messages by name,
// activation, destruction and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The live GameObjects and the script machinery that EngineHost drives each frame.
    /// </summary>
    internal static class World
    {
        #region Fields
        static readonly List<GameObject> m_objects = new List<GameObject>();
        static readonly List<Object> m_pendingDestroy = new List<Object>();
        static readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        static readonly List<Exception> m_errors = new List<Exception>();
        static readonly Dictionary<(Type, string, int), MethodInfo> m_methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        #endregion

        #region Properties
        internal static List<GameObject> Objects => m_objects;
        internal static List<Exception> Errors => m_errors;
        #endregion

        internal static void Register(GameObject _GameObject)
        {
            m_objects.Add(_GameObject);
        }

        #region Messages
        /// <summary>
        /// The method a message of that name reaches on _Type: the first one declared with that name
        /// and parameter count, from the type itself up through its bases, public or not.
        /// </summary>
        static MethodInfo FindMethod(Type _Type, string _Name, int _ParameterCount)
        {
            (Type, string, int) key = (_Type, _Name, _ParameterCount);
            if (m_methodCache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type current = _Type; found == null && current != null && current != typeof(MonoBehaviour); current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == _Name && !method.IsGenericMethodDefinition && method.GetParameters().Length == _ParameterCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            m_methodCache[key] = found;
            return found;
        }

        /// <summary>
        /// Calls message _Name on _Behaviour if its script has it; an exception is reported, not
        /// thrown, and an IEnumerator result runs as a coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour _Behaviour, string _Name)
        {
            Invoke(_Behaviour, FindMethod(_Behaviour.GetType(), _Name, 0), null);
        }

        static void Invoke(MonoBehaviour _Behaviour, MethodInfo _Method, object[] _Arguments)
        {
            if (_Method == null)
            {
                return;
            }
            try
            {
                object result = _Method.Invoke(_Behaviour, BindingFlags.DoNotWrapExceptions, null, _Arguments, null);
                if (result is IEnumerator routine)
                {
                    _Behaviour.StartCoroutine(routine);
                }
            }
            catch (Exception exception)
            {
                ReportError(exception, _Behaviour.GetType().Name + "." + _Method.Name);
            }
        }

        /// <summary>
        /// Sends _Name to every live script of _GameObject, enabled or not; with a value, a method
        /// taking one parameter is preferred and one taking none also answers.
        /// </summary>
        internal static void SendMessage(GameObject _GameObject, string _Name, object _Value, bool _HasValue)
        {
            foreach (Component component in _GameObject.m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.IsAlive)
                {
                    MethodInfo withValue = FindMethod(behaviour.GetType(), _Name, 1);
                    MethodInfo without = FindMethod(behaviour.GetType(), _Name, 0);
                    if (withValue != null && (_HasValue || without == null))
                    {
                        Type parameterType = withValue.GetParameters()[0].ParameterType;
                        object argument = _Value == null && parameterType.IsValueType ? Activator.CreateInstance(parameterType) : _Value;
                        Invoke(behaviour, withValue, new object[] { argument });
                    }
                    else
                    {
                        Invoke(behaviour, without, null);
                    }
                }
            }
        }

        internal static void ReportError(Exception _Exception, string _Where)
        {
            m_errors.Add(_Exception);
            Console.Error.WriteLine("Exception in " + _Where + ": " + _Exception);
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Awake (once) then OnEnable if enabled, for a script whose object is active.
        /// </summary>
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
            if (_Behaviour.IsAlive && _Behaviour.enabled && _Behaviour.gameObject.activeInHierarchy)
            {
                Call(_Behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Start once, before the first FixedUpdate or Update of an enabled script on an active
        /// object.
        /// </summary>
        internal static void EnsureStarted(MonoBehaviour _Behaviour)
        {
            if (!_Behaviour.m_started && _Behaviour.m_awoken && IsRunning(_Behaviour))
            {
                _Behaviour.m_started = true;
                Call(_Behaviour, "Start");
            }
        }

        internal static bool IsRunning(MonoBehaviour _Behaviour)
        {
            return _Behaviour.IsAlive && _Behaviour.enabled && _Behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs _Change on _Root's subtree, then gives each object that became active Awake and
        /// OnEnable, and each that became inactive OnDisable (its coroutines stop).
        /// </summary>
        internal static void ChangeActivation(GameObject _Root, Action _Change)
        {
            List<GameObject> members = _Root.Subtree();
            bool[] wasActive = new bool[members.Count];
            for (int index = 0; index < members.Count; index++)
            {
                wasActive[index] = members[index].activeInHierarchy;
            }
            _Change();
            for (int index = 0; index < members.Count; index++)
            {
                GameObject member = members[index];
                bool isActive = member.activeInHierarchy;
                if (isActive == wasActive[index] || !member.IsAlive)
                {
                    continue;
                }
                foreach (Component component in member.m_components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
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
        }

        /// <summary>
        /// Every script of the live objects, in creation order, taken before any of them runs.
        /// </summary>
        internal static List<MonoBehaviour> SnapshotBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in m_objects.ToArray())
            {
                foreach (Component component in gameObject.m_components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        internal static List<T> SnapshotComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in m_objects.ToArray())
            {
                foreach (Component component in gameObject.m_components)
                {
                    if (component is T match)
                    {
                        found.Add(match);
                    }
                }
            }
            return found;
        }
        #endregion

        #region Destruction
        internal static void QueueDestroy(Object _Object)
        {
            if (!ReferenceEquals(_Object, null) && _Object.IsAlive && !m_pendingDestroy.Contains(_Object))
            {
                m_pendingDestroy.Add(_Object);
            }
        }

        /// <summary>
        /// Carries out the Destroy calls of this frame, including those made by OnDestroy.
        /// </summary>
        internal static void FlushDestroys()
        {
            while (m_pendingDestroy.Count > 0)
            {
                Object next = m_pendingDestroy[0];
                m_pendingDestroy.RemoveAt(0);
                DestroyNow(next);
            }
        }

        /// <summary>
        /// Destroys at once: OnDisable and OnDestroy for its scripts (a GameObject's and all its
        /// descendants'), then it is gone from the world and equals null.
        /// </summary>
        internal static void DestroyNow(Object _Object)
        {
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
                foreach (GameObject member in members)
                {
                    foreach (Component part in member.m_components.ToArray())
                    {
                        if (part is MonoBehaviour behaviour)
                        {
                            Retire(behaviour);
                        }
                    }
                }
                Transform parent = gameObject.transform.m_parent;
                if (!ReferenceEquals(parent, null))
                {
                    parent.m_children.Remove(gameObject.transform);
                }
                foreach (GameObject member in members)
                {
                    member.MarkDestroyed();
                    m_objects.Remove(member);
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

        /// <summary>
        /// Destroys every object now and forgets all queued work and errors.
        /// </summary>
        internal static void Clear()
        {
            // OnDestroy may make new objects, so a few passes; anything left then is dropped.
            for (int pass = 0; pass < 5 && m_objects.Count > 0; pass++)
            {
                foreach (GameObject gameObject in m_objects.ToArray())
                {
                    if (ReferenceEquals(gameObject.transform.m_parent, null))
                    {
                        DestroyNow(gameObject);
                    }
                }
            }
            foreach (GameObject gameObject in m_objects)
            {
                gameObject.MarkDestroyed();
            }
            m_objects.Clear();
            m_pendingDestroy.Clear();
            m_coroutines.Clear();
            m_errors.Clear();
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
            foreach (Coroutine coroutine in m_coroutines)
            {
                if (ReferenceEquals(coroutine.Owner, _Owner))
                {
                    coroutine.Stop();
                }
            }
        }

        /// <summary>
        /// Resumes each coroutine whose wait is over; finished ones and those of destroyed scripts
        /// are dropped.
        /// </summary>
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
}
