// Stand-in for the game engine's physics: ray casts, layers, bodies under gravity; no contact detection.
using System;

namespace UnityEngine;

/// <summary>Ray casts against the colliders of the world.</summary>
public static class Physics
{
    public const int DefaultRaycastLayers = ~(1 << 2);
    static readonly Vector3 m_gravity = new Vector3(0f, -9.81f, 0f);

    #region Raycast
    public static bool Raycast(Vector3 _Origin, Vector3 _Direction, out RaycastHit _HitInfo, float _MaxDistance = Mathf.Infinity, int _LayerMask = DefaultRaycastLayers)
        => Raycast(new Ray(_Origin, _Direction), out _HitInfo, _MaxDistance, _LayerMask);

    /// <summary>The nearest hit among enabled colliders in _LayerMask.</summary>
    public static bool Raycast(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance = Mathf.Infinity, int _LayerMask = DefaultRaycastLayers)
    {
        _HitInfo = default;
        bool found = false;
        foreach (Collider collider in World.SnapshotComponents<Collider>())
        {
            if (collider.IsAlive && (_LayerMask & (1 << collider.gameObject.layer)) != 0
                && collider.Raycast(_Ray, out RaycastHit hit, _MaxDistance) && (!found || hit.distance < _HitInfo.distance))
            {
                _HitInfo = hit;
                found = true;
            }
        }
        return found;
    }
    #endregion

    /// <summary>Gravity, then move and turn by the velocities.</summary>
    internal static void Step(float _DeltaTime)
    {
        foreach (Rigidbody body in World.SnapshotComponents<Rigidbody>())
        {
            if (!body.IsAlive || body.isKinematic || !body.gameObject.activeInHierarchy)
            {
                continue;
            }
            body.velocity += m_gravity * _DeltaTime;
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

/// <summary>The project's layer names.</summary>
public static class LayerMask
{
    static readonly string[] m_layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "RunningFloor" };

    /// <summary>The layer index, or -1 for an unknown name.</summary>
    public static int NameToLayer(string _LayerName) => Array.IndexOf(m_layerNames, _LayerName);
}

/// <summary>A shape that ray casts can hit.</summary>
public class Collider : Component
{
    public bool enabled { get; set; } = true;

    /// <summary>Empty, at the origin, while the collider is disabled or inactive, as in the engine.</summary>
    public Bounds bounds => enabled && gameObject.activeInHierarchy ? ShapeBounds : default;

    internal virtual Bounds ShapeBounds => new Bounds(transform.position, Vector3.zero);

    /// <summary>Casts against this collider only; a ray from inside misses.</summary>
    public bool Raycast(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
    {
        _HitInfo = default;
        return IsAlive && enabled && gameObject.activeInHierarchy && RaycastShape(_Ray, out _HitInfo, _MaxDistance);
    }

    internal virtual bool RaycastShape(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
    {
        _HitInfo = default;
        return false;
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map) => enabled = ((Collider)_Original).enabled;
}

/// <summary>A unit box (-0.5 to 0.5 on each axis) in its transform's space.</summary>
public class BoxCollider : Collider
{
    internal override Bounds ShapeBounds => UnitBox.WorldBounds(transform);

    internal override bool RaycastShape(Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance) => UnitBox.Raycast(this, _Ray, out _HitInfo, _MaxDistance);
}

/// <summary>World bounds and ray test of a transform's unit box.</summary>
internal static class UnitBox
{
    internal static Bounds WorldBounds(Transform _Transform)
    {
        Bounds box = new Bounds(_Transform.TransformPoint(new Vector3(-0.5f, -0.5f, -0.5f)), Vector3.zero);
        for (int corner = 1; corner < 8; corner++)
        {
            box.Encapsulate(_Transform.TransformPoint(new Vector3((corner & 1) == 0 ? -0.5f : 0.5f, (corner & 2) == 0 ? -0.5f : 0.5f, (corner & 4) == 0 ? -0.5f : 0.5f)));
        }
        return box;
    }

    /// <summary>Slab test in the box's own space.</summary>
    internal static bool Raycast(Collider _Collider, Ray _Ray, out RaycastHit _HitInfo, float _MaxDistance)
    {
        _HitInfo = default;
        Transform transform = _Collider.transform;
        Vector3 localOrigin = transform.InverseTransformPoint(_Ray.origin);
        Vector3 localStep = transform.InverseTransformPoint(_Ray.origin + _Ray.direction) - localOrigin;
        float enter = float.NegativeInfinity;
        float exit = float.PositiveInfinity;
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
            if (near > far)
            {
                (near, far) = (far, near);
            }
            if (near > enter)
            {
                enter = near;
            }
            exit = Math.Min(exit, far);
            if (enter > exit)
            {
                return false;
            }
        }
        if (enter < 0f || enter > _MaxDistance)
        {
            return false;
        }
        _HitInfo.point = _Ray.GetPoint(enter);
        _HitInfo.distance = enter;
        _HitInfo.collider = _Collider;
        return true;
    }
}

/// <summary>A contact report for OnCollisionEnter.</summary>
public class Collision
{
    public Collision(Collider _Collider, Vector3 _ImpactForceSum) => (collider, impactForceSum) = (_Collider, _ImpactForceSum);

    public Collider collider { get; }
    public Vector3 impactForceSum { get; }
}

/// <summary>Moves by its velocity under gravity each fixed step unless kinematic.</summary>
public class Rigidbody : Component
{
    public bool isKinematic { get; set; }
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }

    /// <summary>Pushes away from _Position, falling off linearly to _Radius.</summary>
    public void AddExplosionForce(float _Force, Vector3 _Position, float _Radius)
    {
        Vector3 away = transform.position - _Position;
        float distance = away.magnitude;
        if (distance > _Radius || isKinematic)
        {
            return;
        }
        Vector3 direction = distance > 1e-6f ? away / distance : Vector3.up;
        velocity += direction * (_Radius > 0f ? _Force * (1f - distance / _Radius) : _Force) * Time.fixedDeltaTime;
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        Rigidbody original = (Rigidbody)_Original;
        isKinematic = original.isKinematic;
        velocity = original.velocity;
        angularVelocity = original.angularVelocity;
    }
}

/// <summary>Holds its body to another one.</summary>
public class FixedJoint : Component
{
    public Rigidbody connectedBody { get; set; }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        Rigidbody body = ((FixedJoint)_Original).connectedBody;
        connectedBody = body == null ? null : (Rigidbody)_Map(body);
    }
}
