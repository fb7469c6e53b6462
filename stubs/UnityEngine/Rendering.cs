// Stand-in for the game engine's renderers and materials: nothing is drawn; bounds and visibility kept.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Draws a unit box in its transform's space.</summary>
public class Renderer : Component
{
    Material m_material;

    public bool enabled { get; set; } = true;

    /// <summary>One is made on first use when none is set.</summary>
    public Material material { get => m_material == null ? m_material = new Material() : m_material; set => m_material = value; }

    public Bounds bounds => UnitBox.WorldBounds(transform);

    /// <summary>Whether the bounds' centre is in view of an enabled camera.</summary>
    public bool isVisible
    {
        get
        {
            Vector3 center = bounds.center;
            return World.SnapshotComponents<Camera>().Exists(_Camera => _Camera.IsAlive && _Camera.isActiveAndEnabled && _Camera.InView(center));
        }
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        Renderer original = (Renderer)_Original;
        enabled = original.enabled;
        m_material = original.m_material;
    }
}

/// <summary>Renderer of a plain mesh.</summary>
public class MeshRenderer : Renderer
{
}

/// <summary>Bones per vertex of a skinned mesh.</summary>
public enum SkinQuality
{
    Auto,
    Bone1,
    Bone2,
    Bone4
}

/// <summary>Renderer of a mesh bent by bones.</summary>
public class SkinnedMeshRenderer : Renderer
{
    public SkinQuality quality { get; set; }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        base.CopyFrom(_Original, _Map);
        quality = ((SkinnedMeshRenderer)_Original).quality;
    }
}

/// <summary>Named float properties (e.g. "_Cutoff").</summary>
public class Material : Object
{
    readonly Dictionary<string, float> m_floats = new();

    public Material() => name = "Material";

    public void SetFloat(string _PropertyName, float _Value) => m_floats[_PropertyName] = _Value;

    /// <summary>The value last set under that name, or 0.</summary>
    public float GetFloat(string _PropertyName) => m_floats.TryGetValue(_PropertyName, out float value) ? value : 0f;

    internal override Object CloneAsset()
    {
        Material copy = new Material();
        copy.name = name + "(Clone)";
        foreach (KeyValuePair<string, float> property in m_floats)
        {
            copy.m_floats[property.Key] = property.Value;
        }
        return copy;
    }
}
