// Stand-in for the game engine's Vector3: points and directions with the usual arithmetic.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 3D space (x right, y up, z forward).
    /// </summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        #region Fields
        public float x;
        public float y;
        public float z;
        #endregion

        #region Construction
        public Vector3(float _X, float _Y, float _Z)
        {
            x = _X;
            y = _Y;
            z = _Z;
        }

        public Vector3(float _X, float _Y)
        {
            x = _X;
            y = _Y;
            z = 0f;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 back => new Vector3(0f, 0f, -1f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        #endregion

        #region Properties
        public float this[int _Index]
        {
            get
            {
                switch (_Index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index " + _Index);
                }
            }
            set
            {
                switch (_Index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index " + _Index);
                }
            }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>
        /// This vector with length 1, or zero when it is too short to have a direction.
        /// </summary>
        public Vector3 normalized
        {
            get
            {
                Vector3 result = this;
                result.Normalize();
                return result;
            }
        }
        #endregion

        #region Methods
        public void Normalize()
        {
            float length = magnitude;
            if (length > 1e-5f)
            {
                x /= length;
                y /= length;
                z /= length;
            }
            else
            {
                x = 0f;
                y = 0f;
                z = 0f;
            }
        }

        public static Vector3 Scale(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.x * _B.x, _A.y * _B.y, _A.z * _B.z);
        }

        public static float Dot(Vector3 _A, Vector3 _B)
        {
            return _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
        }

        public static Vector3 Cross(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
        }

        public static float Distance(Vector3 _A, Vector3 _B)
        {
            return (_A - _B).magnitude;
        }

        /// <summary>
        /// Point between _A (at 0) and _B (at 1); _T is clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T)
        {
            float t = Mathf.Clamp01(_T);
            return new Vector3(_A.x + (_B.x - _A.x) * t, _A.y + (_B.y - _A.y) * t, _A.z + (_B.z - _A.z) * t);
        }

        public static Vector3 Project(Vector3 _Vector, Vector3 _OnNormal)
        {
            float sqrLength = Dot(_OnNormal, _OnNormal);
            if (sqrLength < Mathf.Epsilon)
            {
                return zero;
            }
            return _OnNormal * (Dot(_Vector, _OnNormal) / sqrLength);
        }

        public static Vector3 ProjectOnPlane(Vector3 _Vector, Vector3 _PlaneNormal)
        {
            return _Vector - Project(_Vector, _PlaneNormal);
        }

        public static Vector3 Min(Vector3 _A, Vector3 _B)
        {
            return new Vector3(Math.Min(_A.x, _B.x), Math.Min(_A.y, _B.y), Math.Min(_A.z, _B.z));
        }

        public static Vector3 Max(Vector3 _A, Vector3 _B)
        {
            return new Vector3(Math.Max(_A.x, _B.x), Math.Max(_A.y, _B.y), Math.Max(_A.z, _B.z));
        }
        #endregion

        #region Operators
        public static Vector3 operator +(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
        }

        public static Vector3 operator -(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
        }

        public static Vector3 operator -(Vector3 _A)
        {
            return new Vector3(-_A.x, -_A.y, -_A.z);
        }

        public static Vector3 operator *(Vector3 _A, float _D)
        {
            return new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
        }

        public static Vector3 operator *(float _D, Vector3 _A)
        {
            return new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
        }

        public static Vector3 operator /(Vector3 _A, float _D)
        {
            return new Vector3(_A.x / _D, _A.y / _D, _A.z / _D);
        }

        /// <summary>
        /// Exact comparison of the three components.
        /// </summary>
        public static bool operator ==(Vector3 _A, Vector3 _B)
        {
            return _A.x == _B.x && _A.y == _B.y && _A.z == _B.z;
        }

        public static bool operator !=(Vector3 _A, Vector3 _B)
        {
            return !(_A == _B);
        }
        #endregion

        #region Object
        public bool Equals(Vector3 _Other)
        {
            return x.Equals(_Other.x) && y.Equals(_Other.y) && z.Equals(_Other.z);
        }

        public override bool Equals(object _Other)
        {
            return _Other is Vector3 && Equals((Vector3)_Other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return ToString("F1");
        }

        public string ToString(string _Format)
        {
            return "(" + x.ToString(_Format, CultureInfo.InvariantCulture) + ", " + y.ToString(_Format, CultureInfo.InvariantCulture) + ", " + z.ToString(_Format, CultureInfo.InvariantCulture) + ")";
        }
        #endregion
    }
}
