// Stand-in for the game engine's small maths types: Mathf, Random, Color, Bounds, Ray and RaycastHit.
using System;

namespace UnityEngine;

/// <summary>Float maths helpers.</summary>
public static class Mathf
{
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;
    public const float Infinity = float.PositiveInfinity;

    public static float Abs(float _F) => Math.Abs(_F);
    public static float Sin(float _F) => (float)Math.Sin(_F);
    public static float Cos(float _F) => (float)Math.Cos(_F);
    public static float Min(float _A, float _B) => _A < _B ? _A : _B;
    public static float Max(float _A, float _B) => _A > _B ? _A : _B;
    public static float Round(float _F) => (float)Math.Round(_F, MidpointRounding.ToEven);

    /// <summary>1 for zero and up, -1 below.</summary>
    public static float Sign(float _F) => _F >= 0f ? 1f : -1f;
    public static float Clamp(float _Value, float _Min, float _Max) => _Value < _Min ? _Min : _Value > _Max ? _Max : _Value;
    public static float Clamp01(float _Value) => Clamp(_Value, 0f, 1f);
}

/// <summary>Seeded random numbers; EngineHost.Reset reseeds them.</summary>
public static class Random
{
    const int m_steps = 1 << 24;
    static System.Random m_generator = new System.Random(1);

    internal static void Seed(int _Seed) => m_generator = new System.Random(_Seed);

    /// <summary>From _Min up to but not including _Max; _Min when empty.</summary>
    public static int Range(int _Min, int _Max) => _Max <= _Min ? _Min : m_generator.Next(_Min, _Max);

    /// <summary>From _Min to _Max, both included.</summary>
    public static float Range(float _Min, float _Max) => _Min + (_Max - _Min) * (m_generator.Next(0, m_steps + 1) / (float)m_steps);
    public static float RandomRange(float _Min, float _Max) => Range(_Min, _Max);
}

/// <summary>An RGBA colour with components from 0 to 1.</summary>
public struct Color
{
    public float r, g, b, a;

    public Color(float _R, float _G, float _B, float _A) => (r, g, b, a) = (_R, _G, _B, _A);

    public static Color white => new Color(1f, 1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f, 1f);
    public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);
    public static Color red => new Color(1f, 0f, 0f, 1f);

    public static bool operator ==(Color _A, Color _B) => _A.r == _B.r && _A.g == _B.g && _A.b == _B.b && _A.a == _B.a;
    public static bool operator !=(Color _A, Color _B) => !(_A == _B);
    public override bool Equals(object _Other) => _Other is Color other && r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
}

/// <summary>An axis-aligned box given by its centre and size.</summary>
public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 _Center, Vector3 _Size) => (center, size) = (_Center, _Size);

    public Vector3 min => center - size * 0.5f;
    public Vector3 max => center + size * 0.5f;

    internal void Encapsulate(Vector3 _Point)
    {
        Vector3 low = Vector3.Min(min, _Point);
        size = Vector3.Max(max, _Point) - low;
        center = low + size * 0.5f;
    }
}

/// <summary>A half-line from origin along a unit direction.</summary>
public struct Ray
{
    public Ray(Vector3 _Origin, Vector3 _Direction)
    {
        origin = _Origin;
        direction = _Direction.normalized;
    }

    public Vector3 origin { get; }
    public Vector3 direction { get; }
    public Vector3 GetPoint(float _Distance) => origin + direction * _Distance;
}

/// <summary>What a ray cast found.</summary>
public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
}
