// Stand-in for the game engine's object copying (Instantiate): a GameObject hierarchy is copied with
// its components, and scripts get their serialized fields copied the way the engine serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies GameObject hierarchies for Instantiate. A script's copy is a new instance (private
    /// fields as a new one has them) with its public and [SerializeField] fields copied; references
    /// into the copied hierarchy point at the copies.
    /// </summary>
    internal static class Cloner
    {
        #region Fields
        const int m_maxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> m_fieldCache = new Dictionary<Type, FieldInfo[]>();
        #endregion

        #region Hierarchy
        /// <summary>
        /// Copies _Original; the copy's root stands at _Position with _Rotation when given, else
        /// where the original stands. Awake and OnEnable run once the whole copy exists.
        /// </summary>
        internal static Object Clone(Object _Original, Vector3? _Position, Quaternion _Rotation)
        {
            if (ReferenceEquals(_Original, null) || _Original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = _Original as GameObject;
            if (ReferenceEquals(sourceRoot, null) && _Original is Component originalComponent)
            {
                sourceRoot = originalComponent.gameObject;
            }
            if (ReferenceEquals(sourceRoot, null))
            {
                return _Original.CloneAsset();
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = sourceRoot.Subtree();
            List<GameObject> copies = new List<GameObject>();
            foreach (GameObject source in sources)
            {
                GameObject copy = new GameObject(ReferenceEquals(source, sourceRoot) ? source.name + "(Clone)" : source.name);
                copy.layer = source.layer;
                copy.tag = source.tag;
                copy.m_activeSelf = source.m_activeSelf;
                map[source] = copy;
                map[source.transform] = copy.transform;
                copies.Add(copy);
                if (!ReferenceEquals(source, sourceRoot))
                {
                    copy.transform.SetParentRaw((Transform)map[source.transform.m_parent]);
                }
            }

            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            for (int index = 0; index < sources.Count; index++)
            {
                foreach (Component component in sources[index].m_components)
                {
                    Component copied = component is Transform ? copies[index].transform : (Component)Activator.CreateInstance(component.GetType(), true);
                    if (!(component is Transform))
                    {
                        copies[index].Attach(copied);
                    }
                    map[component] = copied;
                    pairs.Add(new KeyValuePair<Component, Component>(component, copied));
                }
            }

            Func<Object, Object> mapper = _Reference => map.TryGetValue(_Reference, out Object mapped) ? mapped : _Reference;
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                pair.Value.CopyFrom(pair.Key, mapper);
            }

            Transform rootCopy = copies[0].transform;
            rootCopy.position = _Position ?? sourceRoot.transform.position;
            rootCopy.rotation = _Position.HasValue ? _Rotation : sourceRoot.transform.rotation;

            foreach (GameObject copy in copies)
            {
                if (copy.activeInHierarchy)
                {
                    foreach (Component component in copy.m_components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            World.Awaken(behaviour);
                        }
                    }
                }
            }
            return map[_Original];
        }
        #endregion

        #region Fields copy
        /// <summary>
        /// Copies the serialized fields of script _Original into _Copy.
        /// </summary>
        internal static void CopyFields(object _Original, object _Copy, Func<Object, Object> _Map)
        {
            CopyFields(_Original, _Copy, _Map, 0);
        }

        static void CopyFields(object _Original, object _Copy, Func<Object, Object> _Map, int _Depth)
        {
            foreach (FieldInfo field in SerializedFields(_Original.GetType()))
            {
                field.SetValue(_Copy, CopyValue(field.GetValue(_Original), _Map, _Depth));
            }
        }

        /// <summary>
        /// Public or [SerializeField] instance fields of a type the engine serializes, declared
        /// below MonoBehaviour.
        /// </summary>
        static FieldInfo[] SerializedFields(Type _Type)
        {
            if (m_fieldCache.TryGetValue(_Type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type current = _Type; current != null && current != typeof(MonoBehaviour) && current != typeof(object); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool exposed = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (exposed && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && IsSerializable(field.FieldType))
                    {
                        fields.Add(field);
                    }
                }
            }
            cached = fields.ToArray();
            m_fieldCache[_Type] = cached;
            return cached;
        }

        /// <summary>
        /// Values, strings, engine objects, arrays and lists of those, and [Serializable] classes
        /// of the project (not delegates nor library types).
        /// </summary>
        static bool IsSerializable(Type _Type)
        {
            if (_Type.IsPrimitive || _Type.IsEnum || _Type == typeof(string) || _Type.IsValueType)
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(_Type))
            {
                return true;
            }
            if (_Type.IsArray)
            {
                return _Type.GetArrayRank() == 1 && IsSerializable(_Type.GetElementType());
            }
            if (_Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(_Type.GetGenericArguments()[0]);
            }
            return IsPlainSerializableClass(_Type);
        }

        static bool IsPlainSerializableClass(Type _Type)
        {
            return _Type.IsClass && !_Type.IsAbstract && !typeof(Delegate).IsAssignableFrom(_Type) && _Type.Assembly != typeof(object).Assembly && _Type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object _Value, Func<Object, Object> _Map, int _Depth)
        {
            if (_Value == null)
            {
                return null;
            }
            if (_Value is Object reference)
            {
                return _Map(reference);
            }
            Type type = _Value.GetType();
            if (type.IsValueType || type == typeof(string))
            {
                return _Value;
            }
            if (_Depth >= m_maxDepth)
            {
                return null;
            }
            if (_Value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int index = 0; index < array.Length; index++)
                {
                    copy.SetValue(CopyValue(array.GetValue(index), _Map, _Depth + 1), index);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)_Value)
                {
                    copy.Add(CopyValue(item, _Map, _Depth + 1));
                }
                return copy;
            }
            if (IsPlainSerializableClass(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(_Value, copy, _Map, _Depth + 1);
                return copy;
            }
            return _Value;
        }
        #endregion
    }
}
