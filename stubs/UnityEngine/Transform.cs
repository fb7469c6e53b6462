// Stand-in for the game engine's Transform: position, rotation and scale under a parent, and children.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>Position, rotation and scale under its parent, and the children in order.</summary>
public class Transform : Component
{
    Vector3 m_localPosition = Vector3.zero;
    Quaternion m_localRotation = Quaternion.identity;
    Vector3 m_localScale = Vector3.one;
    internal Transform m_parent;
    internal readonly List<Transform> m_children = new();

    internal Transform()
    {
    }

    #region Position, rotation and scale
    public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
    public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
    public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

    public Vector3 position
    {
        get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
        set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
        set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
    }

    /// <summary>
    /// Read-only here, whereas Unity's eulerAngles also has a setter.
    /// </summary>
    public Vector3 eulerAngles => rotation.ToEulerAngles();
    Vector3 LossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.LossyScale, m_localScale);
    #endregion

    #region Axes
    /// <summary>Setting it looks that way with up kept up.</summary>
    public Vector3 forward
    {
        get => rotation * Vector3.forward;
        set
        {
            if (value.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(value);
            }
        }
    }

    /// <summary>Setting it keeps up as near to world up as can be.</summary>
    public Vector3 right
    {
        get => rotation * Vector3.right;
        // Unity's right setter is rotation = FromToRotation(Vector3.right, value), which can roll
        // the up axis. This one builds a look rotation that keeps up nearest world up, and falls
        // back to FromToRotation only when the value is vertical.
        set
        {
            Vector3 rightAxis = value.normalized;
            if (rightAxis == Vector3.zero)
            {
                return;
            }
            Vector3 forwardAxis = Vector3.Cross(rightAxis, Vector3.up);
            rotation = forwardAxis.sqrMagnitude < 1e-8f
                ? Quaternion.FromToRotation(Vector3.right, rightAxis)
                : Quaternion.LookRotation(forwardAxis, Vector3.Cross(forwardAxis, rightAxis));
        }
    }

    /// <summary>
    /// Read-only here, unlike Unity, where setting up turns the transform so that its up axis
    /// points along the value.
    /// </summary>
    public Vector3 up => rotation * Vector3.up;
    #endregion

    public Vector3 TransformPoint(Vector3 _Position)
    {
        Vector3 inParent = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, _Position);
        return m_parent == null ? inParent : m_parent.TransformPoint(inParent);
    }

    public Vector3 InverseTransformPoint(Vector3 _Position)
    {
        Vector3 inParent = m_parent == null ? _Position : m_parent.InverseTransformPoint(_Position);
        return Divide(Quaternion.Inverse(m_localRotation) * (inParent - m_localPosition), m_localScale);
    }

    public Vector3 TransformDirection(Vector3 _Direction) => rotation * _Direction;

    static Vector3 Divide(Vector3 _Value, Vector3 _Divisor) => new Vector3(
        _Divisor.x == 0f ? 0f : _Value.x / _Divisor.x, _Divisor.y == 0f ? 0f : _Value.y / _Divisor.y, _Divisor.z == 0f ? 0f : _Value.z / _Divisor.z);

    /// <summary>Turns by Euler angles about the local axes.</summary>
    public void Rotate(Vector3 _EulerAngles) => m_localRotation = m_localRotation * Quaternion.Euler(_EulerAngles);

    /// <summary>Turns by _Angle degrees about a local axis.</summary>
    public void Rotate(Vector3 _Axis, float _Angle) => m_localRotation = m_localRotation * Quaternion.AngleAxis(_Angle, _Axis);

    /// <summary>The old form: spins by _Radians about the world axis _Axis.</summary>
    public void RotateAround(Vector3 _Axis, float _Radians) => rotation = Quaternion.AngleAxis(_Radians * Mathf.Rad2Deg, _Axis) * rotation;

    #region Hierarchy
    /// <summary>Setting it keeps the world position, rotation and scale.</summary>
    public Transform parent
    {
        get => m_parent;
        set
        {
            if (ReferenceEquals(value, m_parent))
            {
                return;
            }
            for (Transform ancestor = value; !ReferenceEquals(ancestor, null); ancestor = ancestor.m_parent)
            {
                if (ReferenceEquals(ancestor, this))
                {
                    Debug.LogError("Cannot parent " + name + " under itself or one of its children");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = LossyScale;
            World.ChangeActivation(gameObject, () =>
            {
                SetParentRaw(value);
                position = worldPosition;
                rotation = worldRotation;
                m_localScale = value != null ? Divide(worldScale, value.LossyScale) : worldScale;
            });
        }
    }

    /// <summary>Moves this to the end of _Parent's children, keeping local values.</summary>
    internal void SetParentRaw(Transform _Parent)
    {
        m_parent?.m_children.Remove(this);
        m_parent = _Parent;
        _Parent?.m_children.Add(this);
    }

    public Transform GetChild(int _Index) => m_children[_Index];
    public int GetChildCount() => m_children.Count;

    public int childCount => m_children.Count;
    public Transform FindChild(string _Name) => Find(_Name);

    /// <summary>A child by name, or by a path such as "Arm/Hand".</summary>
    public Transform Find(string _Name)
    {
        Transform current = this;
        foreach (string part in _Name.Split('/'))
        {
            current = current.m_children.FirstOrDefault(_Child => _Child.name == part);
            if (current == null)
            {
                return null;
            }
        }
        return current;
    }
    #endregion

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        Transform original = (Transform)_Original;
        m_localPosition = original.m_localPosition;
        m_localRotation = original.m_localRotation;
        m_localScale = original.m_localScale;
    }
}
