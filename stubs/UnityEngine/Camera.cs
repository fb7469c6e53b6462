// Stand-in for the game engine's Camera and Screen: a perspective projection between the world and
// screen pixels (origin bottom left).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The screen size in pixels, set by the host (800 x 480 by default).
    /// </summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
    }

    /// <summary>
    /// A perspective camera looking along its transform's forward axis over the whole screen.
    /// </summary>
    public class Camera : Behaviour
    {
        #region Properties
        /// <summary>
        /// Vertical field of view in degrees.
        /// </summary>
        public float fieldOfView { get; set; } = 60f;

        public float fov
        {
            get { return fieldOfView; }
            set { fieldOfView = value; }
        }

        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect => Screen.width / (float)Screen.height;

        /// <summary>
        /// The first enabled camera tagged "MainCamera" on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in World.SnapshotComponents<Camera>())
                {
                    if (camera.IsAlive && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        float HalfHeightAtUnitDepth => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
        #endregion

        #region Projection
        /// <summary>
        /// Screen pixel (x, y) and z the distance along the camera's forward axis.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 _Position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_Position - transform.position);
            float halfHeight = HalfHeightAtUnitDepth * local.z;
            float halfWidth = halfHeight * aspect;
            float screenX = (local.x / halfWidth + 1f) * 0.5f * Screen.width;
            float screenY = (local.y / halfHeight + 1f) * 0.5f * Screen.height;
            return new Vector3(screenX, screenY, local.z);
        }

        /// <summary>
        /// The world point under screen pixel (x, y) at distance z along the forward axis.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 _Position)
        {
            float halfHeight = HalfHeightAtUnitDepth * _Position.z;
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((_Position.x / Screen.width * 2f - 1f) * halfWidth, (_Position.y / Screen.height * 2f - 1f) * halfHeight, _Position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// The ray from the near plane through screen pixel (x, y).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 _Position)
        {
            Vector3 onNearPlane = ScreenToWorldPoint(new Vector3(_Position.x, _Position.y, nearClipPlane));
            return new Ray(onNearPlane, onNearPlane - transform.position);
        }

        /// <summary>
        /// Whether a world point lies inside the view between the clip planes.
        /// </summary>
        internal bool InView(Vector3 _Position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_Position - transform.position);
            if (local.z < nearClipPlane || local.z > farClipPlane)
            {
                return false;
            }
            float halfHeight = HalfHeightAtUnitDepth * local.z;
            return Math.Abs(local.y) <= halfHeight && Math.Abs(local.x) <= halfHeight * aspect;
        }
        #endregion

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            base.CopyFrom(_Original, _Map);
            Camera original = (Camera)_Original;
            fieldOfView = original.fieldOfView;
            nearClipPlane = original.nearClipPlane;
            farClipPlane = original.farClipPlane;
        }
    }
}
