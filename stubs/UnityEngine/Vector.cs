// Stand-in for the game engine's Vector3: points and directions with the usual arithmetic.
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>A point or direction in 3D space (x right, y up, z forward).</summary>
public struct Vector3 : IEquatable<Vector3>
{
    public float x, y, z;

    public Vector3(float _X, float _Y, float _Z) => (x, y, z) = (_X, _Y, _Z);

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 down => new Vector3(0f, -1f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public static Vector3 back => new Vector3(0f, 0f, -1f);
    public static Vector3 right => new Vector3(1f, 0f, 0f);

    /// <summary>
    /// Read-only here, and any index other than 0 or 1 gives z. Unity can also set components and
    /// throws for an index outside 0 to 2.
    /// </summary>
    internal float this[int _Index] => _Index == 0 ? x : _Index == 1 ? y : z;
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    /// <summary>Length 1, or zero when too short to have a direction.</summary>
    public Vector3 normalized
    {
        get
        {
            Vector3 result = this;
            result.Normalize();
            return result;
        }
    }

    public void Normalize()
    {
        float length = magnitude;
        this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : zero;
    }

    public static Vector3 Scale(Vector3 _A, Vector3 _B) => new Vector3(_A.x * _B.x, _A.y * _B.y, _A.z * _B.z);
    public static float Dot(Vector3 _A, Vector3 _B) => _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
    public static Vector3 Cross(Vector3 _A, Vector3 _B) => new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
    public static float Distance(Vector3 _A, Vector3 _B) => (_A - _B).magnitude;
    public static Vector3 Min(Vector3 _A, Vector3 _B) => new Vector3(Math.Min(_A.x, _B.x), Math.Min(_A.y, _B.y), Math.Min(_A.z, _B.z));
    public static Vector3 Max(Vector3 _A, Vector3 _B) => new Vector3(Math.Max(_A.x, _B.x), Math.Max(_A.y, _B.y), Math.Max(_A.z, _B.z));

    public static Vector3 operator +(Vector3 _A, Vector3 _B) => new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
    public static Vector3 operator -(Vector3 _A, Vector3 _B) => new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
    public static Vector3 operator -(Vector3 _A) => new Vector3(-_A.x, -_A.y, -_A.z);
    public static Vector3 operator *(Vector3 _A, float _D) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
    public static Vector3 operator *(float _D, Vector3 _A) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
    public static Vector3 operator /(Vector3 _A, float _D) => new Vector3(_A.x / _D, _A.y / _D, _A.z / _D);

    /// <summary>
    /// Compares each component exactly, unlike Unity, whose == treats vectors as equal when their
    /// difference is very small.
    /// </summary>
    public static bool operator ==(Vector3 _A, Vector3 _B) => _A.x == _B.x && _A.y == _B.y && _A.z == _B.z;
    public static bool operator !=(Vector3 _A, Vector3 _B) => !(_A == _B);

    public bool Equals(Vector3 _Other) => x.Equals(_Other.x) && y.Equals(_Other.y) && z.Equals(_Other.z);
    public override bool Equals(object _Other) => _Other is Vector3 other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(x, y, z);

    public override string ToString() => ToString("F1");
    public string ToString(string _Format) => "(" + x.ToString(_Format, CultureInfo.InvariantCulture) + ", " + y.ToString(_Format, CultureInfo.InvariantCulture) + ", " + z.ToString(_Format, CultureInfo.InvariantCulture) + ")";
}
