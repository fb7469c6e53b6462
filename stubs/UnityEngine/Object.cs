// Stand-in for the game engine's Object: base of the world's objects, Instantiate, Destroy, FindObjectOfType.
using System;
using System.Linq;

namespace UnityEngine;

/// <summary>Base of engine objects; a destroyed one equals null.</summary>
public class Object
{
    static int m_nextInstanceId = 1;
    int m_instanceId = m_nextInstanceId++;
    string m_name = string.Empty;
    internal bool m_destroyed;

    public virtual string name { get => m_name; set => m_name = value; }
    internal bool IsAlive => !m_destroyed;

    /// <summary>Copies a GameObject with its children (for a component, its GameObject).</summary>
    public static T Instantiate<T>(T _Original) where T : Object => (T)Cloner.Clone(_Original, null, Quaternion.identity);
    public static T Instantiate<T>(T _Original, Vector3 _Position, Quaternion _Rotation) where T : Object => (T)Cloner.Clone(_Original, _Position, _Rotation);

    internal virtual Object CloneAsset()
    {
        Object copy = (Object)MemberwiseClone();
        copy.m_instanceId = m_nextInstanceId++;
        copy.m_name = m_name + "(Clone)";
        return copy;
    }

    /// <summary>At the end of the frame; a GameObject goes with its children.</summary>
    public static void Destroy(Object _Object) => World.QueueDestroy(_Object);
    internal virtual void MarkDestroyed() => m_destroyed = true;

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    public static Object FindObjectOfType(Type _Type) => World.Objects.Where(_Object => _Object.IsAlive && _Object.activeInHierarchy)
        .Select(_Object => _Object.GetComponent(_Type)).FirstOrDefault(_Found => !ReferenceEquals(_Found, null));

    #region Comparison
    static bool IsNull(Object _Object) => ReferenceEquals(_Object, null) || _Object.m_destroyed;

    public static bool operator ==(Object _A, Object _B) => IsNull(_A) || IsNull(_B) ? IsNull(_A) && IsNull(_B) : ReferenceEquals(_A, _B);
    public static bool operator !=(Object _A, Object _B) => !(_A == _B);
    public static implicit operator bool(Object _Object) => !IsNull(_Object);
    public override bool Equals(object _Other) => _Other is Object other ? this == other : (_Other == null && m_destroyed);
    public override int GetHashCode() => m_instanceId;
    #endregion

    public override string ToString() => name + " (" + GetType().FullName + ")";
}

/// <summary>Marks a script the editor would run outside play; no editor here.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute
{
}

/// <summary>Makes Instantiate copy a non-public field.</summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

/// <summary>Console logging.</summary>
public static class Debug
{
    public static void Log(object _Message) => Console.WriteLine(_Message == null ? "Null" : _Message.ToString());
    public static void LogError(object _Message) => Console.Error.WriteLine("Error: " + (_Message == null ? "Null" : _Message.ToString()));
}
