// Stand-in for the game engine's physics: colliders with ray casts, layers, rigid bodies that move by
// their velocity under gravity, joints and collision reports. No solver and no contact detection.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Ray casts against the colliders of the world.
    /// </summary>
    public static class Physics
    {
        #region Constants
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        #endregion

        static readonly Vector3 m_gravity = new Vector3(0f, -9.81f, 0f);

        #region Raycast
        public static bool Raycast(Vector3 _Origin, Vector3 _Direction, out RaycastHit _HitInfo, float _MaxDistance = Mathf.Infinity, int _LayerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(_Origin, _Direction), out _HitInfo, _MaxDistance, _LayerMask);
        }

        /// <summary>
        /// The nearest hit within _MaxDistance among enabled colliders (triggers too) on active
        /// objects whose layer is in _LayerMask; a ray starting inside a collider does not hit it.
        /// </summary>
        public static bool Raycast(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance = Mathf.Infinity, int _LayerMask = DefaultRaycastLayers)
        {
            _HitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider collider in World.SnapshotComponents<Collider>())
            {
                if (!collider.IsAlive || (_LayerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                RaycastHit hit;
                if (collider.Raycast(_Ray, out hit, _MaxDistance) && (!found || hit.distance < _HitInfo.distance))
                {
                    _HitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
        #endregion

        /// <summary>
        /// One fixed step for every awake body: gravity, then move and turn by the velocities.
        /// </summary>
        internal static void Step(float _DeltaTime)
        {
            foreach (Rigidbody body in World.SnapshotComponents<Rigidbody>())
            {
                if (!body.IsAlive || body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += m_gravity * _DeltaTime;
                }
                Transform transform = body.transform;
                transform.position += body.velocity * _DeltaTime;
                Vector3 spin = body.angularVelocity;
                if (spin.sqrMagnitude > 0f)
                {
                    transform.rotation = Quaternion.AngleAxis(spin.magnitude * _DeltaTime * Mathf.Rad2Deg, spin) * transform.rotation;
                }
            }
        }
    }

    /// <summary>
    /// The project's layer names.
    /// </summary>
    public static class LayerMask
    {
        static readonly string[] m_layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "RunningFloor" };

        /// <summary>
        /// The layer index of that name, or -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string _LayerName)
        {
            return Array.IndexOf(m_layerNames, _LayerName);
        }

        public static string LayerToName(int _Layer)
        {
            return _Layer >= 0 && _Layer < m_layerNames.Length ? m_layerNames[_Layer] ?? string.Empty : string.Empty;
        }
    }

    /// <summary>
    /// A shape that ray casts can hit.
    /// </summary>
    public class Collider : Component
    {
        #region Properties
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>
        /// World box around the shape (also while disabled).
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        #endregion

        /// <summary>
        /// Casts against this collider only; a disabled one or one on an inactive object is missed.
        /// </summary>
        public bool Raycast(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
        {
            _HitInfo = default(RaycastHit);
            if (!IsAlive || !enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            return RaycastShape(_Ray, out _HitInfo, _MaxDistance);
        }

        internal virtual bool RaycastShape(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
        {
            _HitInfo = default(RaycastHit);
            return false;
        }

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            Collider original = (Collider)_Original;
            enabled = original.enabled;
            isTrigger = original.isTrigger;
        }
    }

    /// <summary>
    /// A unit box (-0.5 to 0.5 on each axis) in its transform's space.
    /// </summary>
    public class BoxCollider : Collider
    {
        public override Bounds bounds => UnitBox.WorldBounds(transform);

        internal override bool RaycastShape(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
        {
            return UnitBox.Raycast(this, _Ray, out _HitInfo, _MaxDistance);
        }
    }

    /// <summary>
    /// The unit box of a transform: its world bounds and an oriented ray test.
    /// </summary>
    internal static class UnitBox
    {
        internal static Bounds WorldBounds(Transform _Transform)
        {
            Bounds box = new Bounds(_Transform.TransformPoint(new Vector3(-0.5f, -0.5f, -0.5f)), Vector3.zero);
            for (int corner = 1; corner < 8; corner++)
            {
                Vector3 local = new Vector3((corner & 1) == 0 ? -0.5f : 0.5f, (corner & 2) == 0 ? -0.5f : 0.5f, (corner & 4) == 0 ? -0.5f : 0.5f);
                box.Encapsulate(_Transform.TransformPoint(local));
            }
            return box;
        }

        /// <summary>
        /// Slab test in the box's own space; the ray parameter there equals the world distance.
        /// </summary>
        internal static bool Raycast(Collider _Collider, Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
        {
            _HitInfo = default(RaycastHit);
            Transform transform = _Collider.transform;
            Vector3 localOrigin = transform.InverseTransformPoint(_Ray.origin);
            Vector3 localStep = transform.InverseTransformPoint(_Ray.origin + _Ray.direction) - localOrigin;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = localOrigin[axis];
                float step = localStep[axis];
                if (Math.Abs(step) < 1e-12f)
                {
                    if (origin < -0.5f || origin > 0.5f)
                    {
                        return false;
                    }
                    continue;
                }
                float near = (-0.5f - origin) / step;
                float far = (0.5f - origin) / step;
                float sign = -1f;
                if (near > far)
                {
                    float swap = near;
                    near = far;
                    far = swap;
                    sign = 1f;
                }
                if (near > enter)
                {
                    enter = near;
                    enterAxis = axis;
                    enterSign = sign;
                }
                exit = Math.Min(exit, far);
                if (enter > exit)
                {
                    return false;
                }
            }
            if (enterAxis < 0 || enter < 0f || enter > _MaxDistance)
            {
                return false;
            }
            Vector3 localNormal = Vector3.zero;
            localNormal[enterAxis] = enterSign;
            _HitInfo.point = _Ray.GetPoint(enter);
            _HitInfo.distance = enter;
            _HitInfo.normal = transform.TransformDirection(localNormal).normalized;
            _HitInfo.collider = _Collider;
            return true;
        }
    }

    /// <summary>
    /// A contact report, as the host hands it to OnCollisionEnter.
    /// </summary>
    public class Collision
    {
        public Collision(Collider _Collider, Vector3 _ImpactForceSum)
        {
            collider = _Collider;
            impactForceSum = _ImpactForceSum;
        }

        public Collision(Collider _Collider, Vector3 _ImpactForceSum, Vector3 _RelativeVelocity) : this(_Collider, _ImpactForceSum)
        {
            relativeVelocity = _RelativeVelocity;
        }

        #region Properties
        public Collider collider { get; }
        public Vector3 impactForceSum { get; }
        public Vector3 relativeVelocity { get; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        #endregion
    }

    /// <summary>
    /// A body that moves by its velocity under gravity each fixed step unless kinematic.
    /// </summary>
    public class Rigidbody : Component
    {
        #region Properties
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        #endregion

        #region Forces
        /// <summary>
        /// A force applied over one fixed step, changing the velocity at once; a kinematic body
        /// ignores forces.
        /// </summary>
        public void AddForce(Vector3 _Force)
        {
            if (!isKinematic)
            {
                velocity += _Force / mass * Time.fixedDeltaTime;
            }
        }

        /// <summary>
        /// Pushes away from _Position with _Force falling off linearly to nothing at _Radius; a
        /// body outside the radius is not touched.
        /// </summary>
        public void AddExplosionForce(float _Force, Vector3 _Position, float _Radius)
        {
            Vector3 away = transform.position - _Position;
            float distance = away.magnitude;
            if (distance > _Radius)
            {
                return;
            }
            Vector3 direction = distance > 1e-6f ? away / distance : Vector3.up;
            float strength = _Radius > 0f ? _Force * (1f - distance / _Radius) : _Force;
            AddForce(direction * strength);
        }
        #endregion

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            Rigidbody original = (Rigidbody)_Original;
            isKinematic = original.isKinematic;
            velocity = original.velocity;
            angularVelocity = original.angularVelocity;
            mass = original.mass;
            useGravity = original.useGravity;
        }
    }

    /// <summary>
    /// Holds its body to another one.
    /// </summary>
    public class FixedJoint : Component
    {
        public Rigidbody connectedBody { get; set; }

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            FixedJoint original = (FixedJoint)_Original;
            connectedBody = original.connectedBody == null ? null : (Rigidbody)_Map(original.connectedBody);
        }
    }
}
