// Stand-in for the game engine's Object: the base of everything in the world, with Instantiate,
// Destroy and FindObjectOfType.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        #region Fields
        static int m_nextInstanceId = 1;
        int m_instanceId;
        string m_name = string.Empty;
        internal bool m_destroyed;
        #endregion

        public Object()
        {
            m_instanceId = m_nextInstanceId++;
        }

        #region Properties
        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Whether this object is still in the world (not yet destroyed).
        /// </summary>
        internal bool IsAlive => !m_destroyed;
        #endregion

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        #region Instantiate
        /// <summary>
        /// A copy of _Original: a GameObject with its children and components, or, for a
        /// component, its GameObject's copy's matching component.
        /// </summary>
        public static Object Instantiate(Object _Original)
        {
            return Cloner.Clone(_Original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object _Original, Vector3 _Position, Quaternion _Rotation)
        {
            return Cloner.Clone(_Original, _Position, _Rotation);
        }

        public static T Instantiate<T>(T _Original) where T : Object
        {
            return (T)Cloner.Clone(_Original, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T _Original, Vector3 _Position, Quaternion _Rotation) where T : Object
        {
            return (T)Cloner.Clone(_Original, _Position, _Rotation);
        }

        /// <summary>
        /// Copy of an object that is neither a GameObject nor a component.
        /// </summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_instanceId = m_nextInstanceId++;
            copy.m_name = m_name + "(Clone)";
            return copy;
        }
        #endregion

        #region Destroy
        /// <summary>
        /// Destroys a GameObject (with its children) or a component at the end of the frame.
        /// </summary>
        public static void Destroy(Object _Object)
        {
            World.QueueDestroy(_Object);
        }

        public static void DestroyImmediate(Object _Object)
        {
            World.DestroyNow(_Object);
        }

        /// <summary>
        /// Marks this object gone; GameObjects and components add their own clean-up.
        /// </summary>
        internal virtual void MarkDestroyed()
        {
            m_destroyed = true;
        }
        #endregion

        #region Find
        /// <summary>
        /// First component of type T (or of a type derived from it) on an active GameObject.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type _Type)
        {
            foreach (GameObject gameObject in World.Objects)
            {
                if (gameObject.IsAlive && gameObject.activeInHierarchy)
                {
                    Component found = gameObject.GetComponent(_Type);
                    if (!ReferenceEquals(found, null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Comparison
        static bool IsNull(Object _Object)
        {
            return ReferenceEquals(_Object, null) || _Object.m_destroyed;
        }

        public static bool operator ==(Object _A, Object _B)
        {
            bool aNull = IsNull(_A);
            bool bNull = IsNull(_B);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(_A, _B);
        }

        public static bool operator !=(Object _A, Object _B)
        {
            return !(_A == _B);
        }

        public static implicit operator bool(Object _Object)
        {
            return !IsNull(_Object);
        }

        public override bool Equals(object _Other)
        {
            return _Other is Object other ? this == other : (_Other == null && m_destroyed);
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }
        #endregion

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    #region Attributes
    /// <summary>
    /// Marks a script that the editor would also run outside play; there is no editor here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// Makes a non-public field part of what Instantiate copies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a field from the inspector; the field is still copied by Instantiate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
    #endregion

    /// <summary>
    /// Console logging.
    /// </summary>
    public static class Debug
    {
        public static void Log(object _Message)
        {
            Console.WriteLine(_Message == null ? "Null" : _Message.ToString());
        }

        public static void LogWarning(object _Message)
        {
            Console.WriteLine("Warning: " + (_Message == null ? "Null" : _Message.ToString()));
        }

        public static void LogError(object _Message)
        {
            Console.Error.WriteLine("Error: " + (_Message == null ? "Null" : _Message.ToString()));
        }
    }
}
