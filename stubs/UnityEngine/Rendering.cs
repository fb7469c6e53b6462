// Stand-in for the game engine's renderers and materials: nothing is drawn, but renderers keep
// their state, bounds and visibility to the cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws its object (here: a unit box in its transform's space) with a material.
    /// </summary>
    public class Renderer : Component
    {
        #region Fields
        Material m_material;
        #endregion

        #region Properties
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The material; one is made on first use when none is set.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material();
                }
                return m_material;
            }
            set
            {
                m_material = value;
            }
        }

        public Material sharedMaterial
        {
            get { return m_material; }
            set { m_material = value; }
        }

        /// <summary>
        /// World box around the unit box scaled and turned by the transform (also while disabled).
        /// </summary>
        public Bounds bounds => UnitBox.WorldBounds(transform);

        /// <summary>
        /// Whether the centre of the bounds is in view of an enabled camera on an active object.
        /// </summary>
        public bool isVisible
        {
            get
            {
                Vector3 center = bounds.center;
                foreach (Camera camera in World.SnapshotComponents<Camera>())
                {
                    if (camera.IsAlive && camera.isActiveAndEnabled && camera.InView(center))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            Renderer original = (Renderer)_Original;
            enabled = original.enabled;
            m_material = original.m_material;
        }
    }

    /// <summary>
    /// Renderer of a plain mesh.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// How many bones may move each vertex of a skinned mesh.
    /// </summary>
    public enum SkinQuality
    {
        Auto,
        Bone1,
        Bone2,
        Bone4
    }

    /// <summary>
    /// Renderer of a mesh bent by bones.
    /// </summary>
    public class SkinnedMeshRenderer : Renderer
    {
        public SkinQuality quality { get; set; } = SkinQuality.Auto;

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            base.CopyFrom(_Original, _Map);
            quality = ((SkinnedMeshRenderer)_Original).quality;
        }
    }

    /// <summary>
    /// A colour and named float properties (e.g. "_Cutoff").
    /// </summary>
    public class Material : Object
    {
        #region Fields
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        #endregion

        public Material()
        {
            name = "Material";
        }

        public Material(Material _Source)
        {
            name = _Source.name;
            color = _Source.color;
            foreach (KeyValuePair<string, float> property in _Source.m_floats)
            {
                m_floats[property.Key] = property.Value;
            }
        }

        public Color color { get; set; } = Color.white;

        public void SetFloat(string _PropertyName, float _Value)
        {
            m_floats[_PropertyName] = _Value;
        }

        /// <summary>
        /// The value last set under that name, or 0.
        /// </summary>
        public float GetFloat(string _PropertyName)
        {
            float value;
            return m_floats.TryGetValue(_PropertyName, out value) ? value : 0f;
        }

        internal override Object CloneAsset()
        {
            Material copy = new Material(this);
            copy.name = name + "(Clone)";
            return copy;
        }
    }
}
