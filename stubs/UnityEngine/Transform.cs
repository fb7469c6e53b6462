// Stand-in for the game engine's Transform: position, rotation and scale relative to a parent, and
// the parent-child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Where a GameObject is: local position, rotation and scale under its parent, and its children
    /// in order.
    /// </summary>
    public class Transform : Component
    {
        #region Fields
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        #endregion

        internal Transform()
        {
        }

        #region Local
        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }
        #endregion

        #region World
        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// World scale, taken axis by axis (exact while no parent is rotated against a non-uniform
        /// scale).
        /// </summary>
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
        #endregion

        #region Axes
        /// <summary>
        /// The blue axis; setting it turns the object to look that way with its up axis kept up.
        /// </summary>
        public Vector3 forward
        {
            get
            {
                return rotation * Vector3.forward;
            }
            set
            {
                if (value.sqrMagnitude > 0f)
                {
                    rotation = Quaternion.LookRotation(value);
                }
            }
        }

        /// <summary>
        /// The red axis; setting it turns the object so that it points that way with up kept as
        /// near to world up as it can be.
        /// </summary>
        public Vector3 right
        {
            get
            {
                return rotation * Vector3.right;
            }
            set
            {
                Vector3 rightAxis = value.normalized;
                if (rightAxis == Vector3.zero)
                {
                    return;
                }
                Vector3 forwardAxis = Vector3.Cross(rightAxis, Vector3.up);
                if (forwardAxis.sqrMagnitude < 1e-8f)
                {
                    rotation = Quaternion.FromToRotation(Vector3.right, rightAxis);
                    return;
                }
                rotation = Quaternion.LookRotation(forwardAxis, Vector3.Cross(forwardAxis, rightAxis));
            }
        }

        public Vector3 up => rotation * Vector3.up;
        #endregion

        #region Space conversion
        public Vector3 TransformPoint(Vector3 _Position)
        {
            Vector3 inParent = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, _Position);
            return m_parent == null ? inParent : m_parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 _Position)
        {
            Vector3 inParent = m_parent == null ? _Position : m_parent.InverseTransformPoint(_Position);
            Vector3 unscaled = Quaternion.Inverse(m_localRotation) * (inParent - m_localPosition);
            return new Vector3(SafeDivide(unscaled.x, m_localScale.x), SafeDivide(unscaled.y, m_localScale.y), SafeDivide(unscaled.z, m_localScale.z));
        }

        /// <summary>
        /// Rotates a direction into world space (scale does not apply).
        /// </summary>
        public Vector3 TransformDirection(Vector3 _Direction)
        {
            return rotation * _Direction;
        }

        public Vector3 InverseTransformDirection(Vector3 _Direction)
        {
            return Quaternion.Inverse(rotation) * _Direction;
        }

        static float SafeDivide(float _Value, float _Divisor)
        {
            return _Divisor == 0f ? 0f : _Value / _Divisor;
        }
        #endregion

        #region Movement
        /// <summary>
        /// Turns by Euler angles in degrees about the local axes.
        /// </summary>
        public void Rotate(Vector3 _EulerAngles)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(_EulerAngles);
        }

        /// <summary>
        /// Turns by _Angle degrees about _Axis given in local space.
        /// </summary>
        public void Rotate(Vector3 _Axis, float _Angle)
        {
            m_localRotation = m_localRotation * Quaternion.AngleAxis(_Angle, _Axis);
        }

        /// <summary>
        /// The old two-argument form: spins in place by _Radians about the world axis _Axis.
        /// </summary>
        public void RotateAround(Vector3 _Axis, float _Radians)
        {
            rotation = Quaternion.AngleAxis(_Radians * Mathf.Rad2Deg, _Axis) * rotation;
        }
        #endregion

        #region Hierarchy
        /// <summary>
        /// Setting it keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount => m_children.Count;

        public void SetParent(Transform _Parent)
        {
            SetParent(_Parent, true);
        }

        public void SetParent(Transform _Parent, bool _WorldPositionStays)
        {
            if (ReferenceEquals(_Parent, m_parent))
            {
                return;
            }
            for (Transform ancestor = _Parent; !ReferenceEquals(ancestor, null); ancestor = ancestor.m_parent)
            {
                if (ReferenceEquals(ancestor, this))
                {
                    Debug.LogError("Cannot parent " + name + " under itself or one of its children");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            World.ChangeActivation(gameObject, () =>
            {
                SetParentRaw(_Parent);
                if (_WorldPositionStays)
                {
                    position = worldPosition;
                    rotation = worldRotation;
                    if (_Parent != null)
                    {
                        Vector3 parentScale = _Parent.lossyScale;
                        m_localScale = new Vector3(SafeDivide(worldScale.x, parentScale.x), SafeDivide(worldScale.y, parentScale.y), SafeDivide(worldScale.z, parentScale.z));
                    }
                    else
                    {
                        m_localScale = worldScale;
                    }
                }
            });
        }

        /// <summary>
        /// Moves this under _Parent (at the end of its children) leaving the local values alone.
        /// </summary>
        internal void SetParentRaw(Transform _Parent)
        {
            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = _Parent;
            if (!ReferenceEquals(_Parent, null))
            {
                _Parent.m_children.Add(this);
            }
        }

        public Transform GetChild(int _Index)
        {
            return m_children[_Index];
        }

        public int GetChildCount()
        {
            return m_children.Count;
        }

        /// <summary>
        /// The direct child of that name, or a path of names such as "Arm/Hand".
        /// </summary>
        public Transform Find(string _Name)
        {
            Transform current = this;
            foreach (string part in _Name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string _Name)
        {
            return Find(_Name);
        }

        public void DetachChildren()
        {
            foreach (Transform child in m_children.ToArray())
            {
                child.parent = null;
            }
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
}
