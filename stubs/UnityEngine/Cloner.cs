// Stand-in for the game engine's Instantiate: copies hierarchies and scripts' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>Copies hierarchies for Instantiate; references into the copy are remapped.</summary>
internal static class Cloner
{
    const int m_maxDepth = 10;
    static readonly Dictionary<Type, FieldInfo[]> m_fieldCache = new();

    /// <summary>Copies _Original; Awake and OnEnable run once the whole copy exists.</summary>
    internal static Object Clone(Object _Original, Vector3? _Position, Quaternion _Rotation)
    {
        if (ReferenceEquals(_Original, null) || _Original.m_destroyed)
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        GameObject sourceRoot = _Original as GameObject ?? (_Original as Component)?.gameObject;
        if (ReferenceEquals(sourceRoot, null))
        {
            return _Original.CloneAsset();
        }

        Dictionary<Object, Object> map = new(ReferenceEqualityComparer.Instance);
        List<GameObject> sources = sourceRoot.Subtree();
        List<GameObject> copies = new();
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

        List<(Component, Component)> pairs = new();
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
                pairs.Add((component, copied));
            }
        }

        Func<Object, Object> mapper = _Reference => map.TryGetValue(_Reference, out Object mapped) ? mapped : _Reference;
        foreach ((Component original, Component copied) in pairs)
        {
            copied.CopyFrom(original, mapper);
        }

        Transform rootCopy = copies[0].transform;
        rootCopy.position = _Position ?? sourceRoot.transform.position;
        rootCopy.rotation = _Position.HasValue ? _Rotation : sourceRoot.transform.rotation;

        foreach (GameObject copy in copies.Where(_Copy => _Copy.activeInHierarchy))
        {
            foreach (MonoBehaviour behaviour in copy.m_components.OfType<MonoBehaviour>().ToArray())
            {
                World.Awaken(behaviour);
            }
        }
        return map[_Original];
    }

    internal static void CopyFields(object _Original, object _Copy, Func<Object, Object> _Map, int _Depth = 0)
    {
        foreach (FieldInfo field in SerializedFields(_Original.GetType()))
        {
            field.SetValue(_Copy, CopyValue(field.GetValue(_Original) ?? EmptyCollection(field.FieldType), _Map, _Depth));
        }
    }

    /// <summary>A serialized array or list is never null: an unset one comes out empty.</summary>
    static object EmptyCollection(Type _Type) =>
        _Type.IsArray ? Array.CreateInstance(_Type.GetElementType(), 0) : typeof(IList).IsAssignableFrom(_Type) ? Activator.CreateInstance(_Type) : null;

    /// <summary>Public or [SerializeField] fields of serializable types, declared below MonoBehaviour.</summary>
    static FieldInfo[] SerializedFields(Type _Type)
    {
        if (m_fieldCache.TryGetValue(_Type, out FieldInfo[] cached))
        {
            return cached;
        }
        List<FieldInfo> fields = new();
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
        return m_fieldCache[_Type] = fields.ToArray();
    }

    /// <summary>Values, strings, engine objects, arrays and lists of those, [Serializable] classes.</summary>
    static bool IsSerializable(Type _Type)
    {
        // Every value type passes here, unlike Unity, which serializes only primitives, enums, its
        // own structs and structs marked [Serializable]. Unity's Instantiate therefore does not
        // copy fields of other struct types.
        if (_Type.IsValueType || _Type == typeof(string) || typeof(Object).IsAssignableFrom(_Type))
        {
            return true;
        }
        if (_Type.IsArray)
        {
            return _Type.GetArrayRank() == 1 && IsSerializable(_Type.GetElementType());
        }
        if (_Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>))
        {
            // Nested containers such as List<List<int>> or an array of lists pass here and are
            // copied. Unity does not serialize such nested collections, so its Instantiate does
            // not copy them.
            return IsSerializable(_Type.GetGenericArguments()[0]);
        }
        return IsPlainSerializableClass(_Type);
    }

    static bool IsPlainSerializableClass(Type _Type) => _Type.IsClass && !_Type.IsAbstract && !typeof(Delegate).IsAssignableFrom(_Type)
        && _Type.Assembly != typeof(object).Assembly && _Type.IsDefined(typeof(SerializableAttribute), false);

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
}
