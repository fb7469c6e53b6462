// Stand-in for the game engine's Quaternion: rotations from Euler angles, axis and angle, or a direction.
using System;

namespace UnityEngine;

/// <summary>A rotation as a unit quaternion (x, y, z, w).</summary>
public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float _X, float _Y, float _Z, float _W) => (x, y, z, w) = (_X, _Y, _Z, _W);

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    /// <summary>Rotation by _Angle degrees about _Axis.</summary>
    public static Quaternion AngleAxis(float _Angle, Vector3 _Axis)
    {
        Vector3 axis = _Axis.normalized;
        if (axis == Vector3.zero)
        {
            return identity;
        }
        double half = _Angle * Mathf.Deg2Rad * 0.5;
        float sine = (float)Math.Sin(half);
        return new Quaternion(axis.x * sine, axis.y * sine, axis.z * sine, (float)Math.Cos(half));
    }

    /// <summary>Rotation by z degrees about z, then x about x, then y about y.</summary>
    public static Quaternion Euler(float _X, float _Y, float _Z) => AngleAxis(_Y, Vector3.up) * AngleAxis(_X, Vector3.right) * AngleAxis(_Z, Vector3.forward);
    public static Quaternion Euler(Vector3 _Euler) => Euler(_Euler.x, _Euler.y, _Euler.z);
    public static Quaternion LookRotation(Vector3 _Forward) => LookRotation(_Forward, Vector3.up);

    /// <summary>Forward along _Forward, up leaning toward _Up.</summary>
    public static Quaternion LookRotation(Vector3 _Forward, Vector3 _Up)
    {
        Vector3 forwardAxis = _Forward.normalized;
        if (forwardAxis == Vector3.zero)
        {
            return identity;
        }
        Vector3 rightAxis = Vector3.Cross(_Up, forwardAxis).normalized;
        if (rightAxis == Vector3.zero)
        {
            // _Up is parallel to _Forward: pitch straight up or down, keeping right as it was.
            rightAxis = Vector3.Cross(forwardAxis.y > 0f ? Vector3.back : Vector3.forward, forwardAxis).normalized;
            if (rightAxis == Vector3.zero)
            {
                rightAxis = Vector3.right;
            }
        }
        return FromAxes(rightAxis, Vector3.Cross(forwardAxis, rightAxis), forwardAxis);
    }

    /// <summary>Shortest rotation from _From onto _To.</summary>
    internal static Quaternion FromToRotation(Vector3 _From, Vector3 _To)
    {
        Vector3 from = _From.normalized;
        Vector3 to = _To.normalized;
        float cosine = Vector3.Dot(from, to);
        if (cosine > 0.999999f)
        {
            return identity;
        }
        if (cosine < -0.999999f)
        {
            // Opposite directions: half a turn about an axis at a right angle, preferring up.
            Vector3 axis = Vector3.up - from * (Vector3.Dot(Vector3.up, from) / Vector3.Dot(from, from));
            if (axis.sqrMagnitude < 1e-6f)
            {
                axis = Vector3.right - from * (Vector3.Dot(Vector3.right, from) / Vector3.Dot(from, from));
            }
            return AngleAxis(180f, axis);
        }
        return AngleAxis((float)Math.Acos(cosine) * Mathf.Rad2Deg, Vector3.Cross(from, to));
    }

    /// <summary>From the columns of a rotation matrix.</summary>
    static Quaternion FromAxes(Vector3 _Right, Vector3 _Up, Vector3 _Forward)
    {
        float m00 = _Right.x, m01 = _Up.x, m02 = _Forward.x;
        float m10 = _Right.y, m11 = _Up.y, m12 = _Forward.y;
        float m20 = _Right.z, m21 = _Up.z, m22 = _Forward.z;
        float trace = m00 + m11 + m22;
        Quaternion result;
        if (trace > 0f)
        {
            float s = (float)Math.Sqrt(trace + 1f) * 2f;
            result = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
        }
        else if (m00 > m11 && m00 > m22)
        {
            float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
            result = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
        }
        else if (m11 > m22)
        {
            float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
            result = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
        }
        else
        {
            float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            result = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }
        float length = (float)Math.Sqrt(result.x * result.x + result.y * result.y + result.z * result.z + result.w * result.w);
        return length < 1e-12f ? identity : new Quaternion(result.x / length, result.y / length, result.z / length, result.w / length);
    }

    /// <summary>Degrees in 0..360 that Euler turns back into this rotation.</summary>
    internal Vector3 ToEulerAngles()
    {
        // Matrix entries of this rotation, in the order y * x * z.
        float r12 = 2f * (y * z - w * x);
        float r02 = 2f * (x * z + w * y);
        float r22 = 1f - 2f * (x * x + y * y);
        float r10 = 2f * (x * y + w * z);
        float r11 = 1f - 2f * (x * x + z * z);
        float sineX = Mathf.Clamp(-r12, -1f, 1f);
        float angleX = (float)Math.Asin(sineX);
        bool regular = Math.Abs(sineX) < 0.9999f;
        float angleY = (float)(regular ? Math.Atan2(r02, r22) : Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)));
        float angleZ = regular ? (float)Math.Atan2(r10, r11) : 0f;
        return new Vector3(WrapDegrees(angleX * Mathf.Rad2Deg), WrapDegrees(angleY * Mathf.Rad2Deg), WrapDegrees(angleZ * Mathf.Rad2Deg));
    }

    static float WrapDegrees(float _Degrees)
    {
        float wrapped = _Degrees % 360f;
        return wrapped < 0f ? wrapped + 360f : wrapped;
    }

    public static Quaternion Inverse(Quaternion _Rotation)
    {
        float lengthSquared = _Rotation.x * _Rotation.x + _Rotation.y * _Rotation.y + _Rotation.z * _Rotation.z + _Rotation.w * _Rotation.w;
        return lengthSquared < 1e-12f ? identity
            : new Quaternion(-_Rotation.x / lengthSquared, -_Rotation.y / lengthSquared, -_Rotation.z / lengthSquared, _Rotation.w / lengthSquared);
    }

    /// <summary>Rotation _B followed by rotation _A.</summary>
    public static Quaternion operator *(Quaternion _A, Quaternion _B) => new Quaternion(
        _A.w * _B.x + _A.x * _B.w + _A.y * _B.z - _A.z * _B.y,
        _A.w * _B.y + _A.y * _B.w + _A.z * _B.x - _A.x * _B.z,
        _A.w * _B.z + _A.z * _B.w + _A.x * _B.y - _A.y * _B.x,
        _A.w * _B.w - _A.x * _B.x - _A.y * _B.y - _A.z * _B.z);

    /// <summary>v + 2w(q x v) + 2 q x (q x v), with q the vector part.</summary>
    public static Vector3 operator *(Quaternion _Rotation, Vector3 _Point)
    {
        Vector3 axis = new Vector3(_Rotation.x, _Rotation.y, _Rotation.z);
        Vector3 twiceCross = Vector3.Cross(axis, _Point) * 2f;
        return _Point + twiceCross * _Rotation.w + Vector3.Cross(axis, twiceCross);
    }
}
