// Stand-in for the game engine's Camera and Screen: perspective projection to pixels (origin bottom left).
using System;
using System.Linq;

namespace UnityEngine;

/// <summary>The screen size in pixels, set by the host (800 x 480 by default).</summary>
public static class Screen
{
    public static int width { get; internal set; } = 800;
    public static int height { get; internal set; } = 480;
}

/// <summary>A perspective camera looking along its forward axis over the whole screen.</summary>
public class Camera : Behaviour
{
    const float m_nearClipPlane = 0.3f;
    const float m_farClipPlane = 1000f;

    /// <summary>Vertical field of view in degrees.</summary>
    public float fieldOfView { get; set; } = 60f;
    public float fov { get => fieldOfView; set => fieldOfView = value; }

    /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
    public static Camera main => World.SnapshotComponents<Camera>()
        .FirstOrDefault(_Camera => _Camera.IsAlive && _Camera.isActiveAndEnabled && _Camera.gameObject.tag == "MainCamera");

    static float Aspect => Screen.width / (float)Screen.height;
    float HalfHeightAtUnitDepth => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);

    #region Projection
    /// <summary>Screen pixel (x, y); z is the distance along the forward axis.</summary>
    public Vector3 WorldToScreenPoint(Vector3 _Position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (_Position - transform.position);
        float halfHeight = HalfHeightAtUnitDepth * local.z;
        float halfWidth = halfHeight * Aspect;
        return new Vector3((local.x / halfWidth + 1f) * 0.5f * Screen.width, (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
    }

    /// <summary>The world point under pixel (x, y) at distance z.</summary>
    public Vector3 ScreenToWorldPoint(Vector3 _Position)
    {
        float halfHeight = HalfHeightAtUnitDepth * _Position.z;
        float halfWidth = halfHeight * Aspect;
        Vector3 local = new Vector3((_Position.x / Screen.width * 2f - 1f) * halfWidth, (_Position.y / Screen.height * 2f - 1f) * halfHeight, _Position.z);
        return transform.position + transform.rotation * local;
    }

    /// <summary>The ray from the near plane through pixel (x, y).</summary>
    public Ray ScreenPointToRay(Vector3 _Position)
    {
        Vector3 onNearPlane = ScreenToWorldPoint(new Vector3(_Position.x, _Position.y, m_nearClipPlane));
        return new Ray(onNearPlane, onNearPlane - transform.position);
    }

    internal bool InView(Vector3 _Position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (_Position - transform.position);
        if (local.z < m_nearClipPlane || local.z > m_farClipPlane)
        {
            return false;
        }
        float halfHeight = HalfHeightAtUnitDepth * local.z;
        return Math.Abs(local.y) <= halfHeight && Math.Abs(local.x) <= halfHeight * Aspect;
    }
    #endregion

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        base.CopyFrom(_Original, _Map);
        fieldOfView = ((Camera)_Original).fieldOfView;
    }
}
