// Stand-in for the game engine's small maths types: Mathf, Random, Color, Bounds, Ray and RaycastHit.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers.
    /// </summary>
    public static class Mathf
    {
        #region Constants
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public const float Infinity = float.PositiveInfinity;
        public static readonly float Epsilon = float.Epsilon;
        #endregion

        #region Functions
        public static float Abs(float _F) => Math.Abs(_F);
        public static int Abs(int _Value) => Math.Abs(_Value);
        public static float Sin(float _F) => (float)Math.Sin(_F);
        public static float Cos(float _F) => (float)Math.Cos(_F);
        public static float Atan2(float _Y, float _X) => (float)Math.Atan2(_Y, _X);
        public static float Sqrt(float _F) => (float)Math.Sqrt(_F);
        public static float Min(float _A, float _B) => _A < _B ? _A : _B;
        public static int Min(int _A, int _B) => _A < _B ? _A : _B;
        public static float Max(float _A, float _B) => _A > _B ? _A : _B;
        public static int Max(int _A, int _B) => _A > _B ? _A : _B;
        public static float Round(float _F) => (float)Math.Round(_F, MidpointRounding.ToEven);
        public static float Floor(float _F) => (float)Math.Floor(_F);

        /// <summary>
        /// 1 for zero and positive values, -1 for negative ones.
        /// </summary>
        public static float Sign(float _F) => _F >= 0f ? 1f : -1f;

        public static float Clamp(float _Value, float _Min, float _Max)
        {
            if (_Value < _Min)
            {
                return _Min;
            }
            return _Value > _Max ? _Max : _Value;
        }

        public static int Clamp(int _Value, int _Min, int _Max)
        {
            if (_Value < _Min)
            {
                return _Min;
            }
            return _Value > _Max ? _Max : _Value;
        }

        public static float Clamp01(float _Value) => Clamp(_Value, 0f, 1f);

        /// <summary>
        /// _A at 0, _B at 1; _T is clamped to 0..1.
        /// </summary>
        public static float Lerp(float _A, float _B, float _T) => _A + (_B - _A) * Clamp01(_T);

        /// <summary>
        /// Whether two floats are equal within a small relative tolerance.
        /// </summary>
        public static bool Approximately(float _A, float _B)
        {
            return Math.Abs(_B - _A) < Math.Max(1e-6f * Math.Max(Math.Abs(_A), Math.Abs(_B)), float.Epsilon * 8f);
        }
        #endregion
    }

    /// <summary>
    /// Seeded random numbers; EngineHost.Reset reseeds them so that runs repeat.
    /// </summary>
    public static class Random
    {
        #region Fields
        static System.Random m_generator = new System.Random(1);
        const int m_steps = 1 << 24;
        #endregion

        internal static void Seed(int _Seed)
        {
            m_generator = new System.Random(_Seed);
        }

        /// <summary>
        /// A float from 0 to 1, both included.
        /// </summary>
        public static float value => m_generator.Next(0, m_steps + 1) / (float)m_steps;

        /// <summary>
        /// An int from _Min up to but not including _Max; _Min when the range is empty.
        /// </summary>
        public static int Range(int _Min, int _Max)
        {
            if (_Max <= _Min)
            {
                return _Min;
            }
            return m_generator.Next(_Min, _Max);
        }

        /// <summary>
        /// A float from _Min to _Max, both included.
        /// </summary>
        public static float Range(float _Min, float _Max)
        {
            return _Min + (_Max - _Min) * value;
        }

        public static int RandomRange(int _Min, int _Max) => Range(_Min, _Max);
        public static float RandomRange(float _Min, float _Max) => Range(_Min, _Max);
    }

    /// <summary>
    /// An RGBA colour with components from 0 to 1.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        #region Fields
        public float r;
        public float g;
        public float b;
        public float a;
        #endregion

        #region Construction
        public Color(float _R, float _G, float _B, float _A)
        {
            r = _R;
            g = _G;
            b = _B;
            a = _A;
        }

        public Color(float _R, float _G, float _B)
        {
            r = _R;
            g = _G;
            b = _B;
            a = 1f;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
        #endregion

        #region Operators
        /// <summary>
        /// Exact comparison of the four components.
        /// </summary>
        public static bool operator ==(Color _A, Color _B) => _A.r == _B.r && _A.g == _B.g && _A.b == _B.b && _A.a == _B.a;
        public static bool operator !=(Color _A, Color _B) => !(_A == _B);
        #endregion

        #region Object
        public bool Equals(Color _Other) => r.Equals(_Other.r) && g.Equals(_Other.g) && b.Equals(_Other.b) && a.Equals(_Other.a);
        public override bool Equals(object _Other) => _Other is Color && Equals((Color)_Other);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3", CultureInfo.InvariantCulture) + ", " + g.ToString("F3", CultureInfo.InvariantCulture) + ", " + b.ToString("F3", CultureInfo.InvariantCulture) + ", " + a.ToString("F3", CultureInfo.InvariantCulture) + ")";
        }
        #endregion
    }

    /// <summary>
    /// An axis-aligned box given by its centre and size.
    /// </summary>
    public struct Bounds
    {
        #region Fields
        public Vector3 center;
        public Vector3 size;
        #endregion

        public Bounds(Vector3 _Center, Vector3 _Size)
        {
            center = _Center;
            size = _Size;
        }

        #region Properties
        public Vector3 extents
        {
            get { return size * 0.5f; }
            set { size = value * 2f; }
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        #endregion

        #region Methods
        public void SetMinMax(Vector3 _Min, Vector3 _Max)
        {
            size = _Max - _Min;
            center = _Min + size * 0.5f;
        }

        /// <summary>
        /// Grows the box so that it holds _Point.
        /// </summary>
        public void Encapsulate(Vector3 _Point)
        {
            SetMinMax(Vector3.Min(min, _Point), Vector3.Max(max, _Point));
        }

        public bool Contains(Vector3 _Point)
        {
            Vector3 low = min;
            Vector3 high = max;
            return _Point.x >= low.x && _Point.x <= high.x && _Point.y >= low.y && _Point.y <= high.y && _Point.z >= low.z && _Point.z <= high.z;
        }
        #endregion

        public override string ToString()
        {
            return "Center: " + center + ", Extents: " + extents;
        }
    }

    /// <summary>
    /// A half-line from origin along a unit direction.
    /// </summary>
    public struct Ray
    {
        #region Fields
        Vector3 m_origin;
        Vector3 m_direction;
        #endregion

        public Ray(Vector3 _Origin, Vector3 _Direction)
        {
            m_origin = _Origin;
            m_direction = _Direction.normalized;
        }

        #region Properties
        public Vector3 origin
        {
            get { return m_origin; }
            set { m_origin = value; }
        }

        public Vector3 direction
        {
            get { return m_direction; }
            set { m_direction = value.normalized; }
        }
        #endregion

        public Vector3 GetPoint(float _Distance)
        {
            return m_origin + m_direction * _Distance;
        }

        public override string ToString()
        {
            return "Origin: " + m_origin + ", Dir: " + m_direction;
        }
    }

    /// <summary>
    /// What a ray cast found: the collider, the point, the surface normal and the distance.
    /// </summary>
    public struct RaycastHit
    {
        #region Fields
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        #endregion

        public Transform transform => collider != null ? collider.transform : null;
    }
}
