// Stand-in for the spline package's MegaShape, MegaSpline and MegaKnot: Bezier splines measured and walked by length.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One knot of a spline: its point and the two handles, local to the shape.
/// </summary>
[System.Serializable]
public class MegaKnot
{
    #region Fields
    public Vector3 p;
    public Vector3 invec;
    public Vector3 outvec;
    /// <summary>
    /// Running length of the spline at the end of this knot's segment.
    /// </summary>
    public float length;
    /// <summary>
    /// Length of the segment from this knot to the next one.
    /// </summary>
    public float seglength;
    public bool notlocked;
    #endregion
}

/// <summary>
/// A chain of cubic Bezier segments: from each knot's p and outvec to the next knot's invec and p.
/// </summary>
[System.Serializable]
public class MegaSpline
{
    #region Fields
    public List<MegaKnot> knots = new List<MegaKnot>();
    public float length;

    /// <summary>
    /// Samples a segment for the length table that maps alpha to a point.
    /// </summary>
    internal const int SamplesPerSegment = 64;

    // The knot data the table was built from (p, invec, outvec per knot), to see when it changes.
    private Vector3[] m_tableKnots;
    // Running length at each sample, SamplesPerSegment samples a segment plus the start.
    private float[] m_tableDistances;
    #endregion

    /// <summary>
    /// Measures every segment with _Steps samples, stores the knots' seglength and length and the
    /// spline's length, and returns that length.
    /// </summary>
    internal float CalcLength(int _Steps)
    {
        int steps = System.Math.Max(_Steps, 1);
        float total = 0f;
        for (int KnotIndex = 0; KnotIndex < knots.Count; KnotIndex++)
        {
            float segment = 0f;
            if (KnotIndex < knots.Count - 1)
            {
                Vector3 last = Point(KnotIndex, 0f);
                for (int Step = 1; Step <= steps; Step++)
                {
                    Vector3 next = Point(KnotIndex, (float)Step / steps);
                    segment += (next - last).magnitude;
                    last = next;
                }
            }
            total += segment;
            knots[KnotIndex].seglength = segment;
            knots[KnotIndex].length = total;
        }
        length = total;
        return total;
    }

    /// <summary>
    /// Local point at _Alpha, which runs by length from the first knot (0) to the last (1).
    /// </summary>
    internal Vector3 PositionAtAlpha(float _Alpha)
    {
        if (knots.Count < 2)
        {
            return knots.Count == 0 ? Vector3.zero : knots[0].p;
        }
        int segment;
        float t;
        Locate(_Alpha, out segment, out t);
        return Point(segment, t);
    }

    /// <summary>
    /// Local direction of travel at _Alpha, not normalized.
    /// </summary>
    internal Vector3 TangentAtAlpha(float _Alpha)
    {
        if (knots.Count < 2)
        {
            return Vector3.forward;
        }
        int segment;
        float t;
        Locate(_Alpha, out segment, out t);
        Vector3 tangent = Derivative(segment, t);
        if (tangent.magnitude < 1e-5f)
        {
            // A handle lying on its knot gives no derivative at that end: the chord around t does.
            tangent = Point(segment, System.Math.Min(t + 0.01f, 1f)) - Point(segment, System.Math.Max(t - 0.01f, 0f));
        }
        return tangent;
    }

    #region Curve sampling
    private Vector3 Point(int _Segment, float _T)
    {
        MegaKnot from = knots[_Segment];
        MegaKnot to = knots[_Segment + 1];
        float u = 1f - _T;
        return from.p * (u * u * u) + from.outvec * (3f * u * u * _T) + to.invec * (3f * u * _T * _T) + to.p * (_T * _T * _T);
    }

    private Vector3 Derivative(int _Segment, float _T)
    {
        MegaKnot from = knots[_Segment];
        MegaKnot to = knots[_Segment + 1];
        float u = 1f - _T;
        return (from.outvec - from.p) * (3f * u * u) + (to.invec - from.outvec) * (6f * u * _T) + (to.p - to.invec) * (3f * _T * _T);
    }

    /// <summary>
    /// Finds the segment and its parameter at the distance _Alpha of the way along the spline.
    /// </summary>
    private void Locate(float _Alpha, out int _Segment, out float _T)
    {
        if (KnotsChanged())
        {
            BuildTable();
        }
        int segments = knots.Count - 1;
        float target = Mathf.Clamp(_Alpha, 0f, 1f) * m_tableDistances[m_tableDistances.Length - 1];

        // The last sample at or before the target distance, and the one after it.
        int low = 0;
        int high = m_tableDistances.Length - 1;
        while (high - low > 1)
        {
            int middle = (low + high) / 2;
            if (m_tableDistances[middle] <= target)
            {
                low = middle;
            }
            else
            {
                high = middle;
            }
        }
        float span = m_tableDistances[high] - m_tableDistances[low];
        float fraction = span > 0f ? Mathf.Clamp((target - m_tableDistances[low]) / span, 0f, 1f) : 0f;
        float sample = (low + fraction) / SamplesPerSegment;

        _Segment = System.Math.Min((int)sample, segments - 1);
        _T = sample - _Segment;
    }

    private bool KnotsChanged()
    {
        if (m_tableKnots == null || m_tableKnots.Length != knots.Count * 3)
        {
            return true;
        }
        for (int KnotIndex = 0; KnotIndex < knots.Count; KnotIndex++)
        {
            MegaKnot knot = knots[KnotIndex];
            if (!Same(m_tableKnots[KnotIndex * 3], knot.p) || !Same(m_tableKnots[KnotIndex * 3 + 1], knot.invec) || !Same(m_tableKnots[KnotIndex * 3 + 2], knot.outvec))
            {
                return true;
            }
        }
        return false;
    }

    private void BuildTable()
    {
        m_tableKnots = new Vector3[knots.Count * 3];
        for (int KnotIndex = 0; KnotIndex < knots.Count; KnotIndex++)
        {
            m_tableKnots[KnotIndex * 3] = knots[KnotIndex].p;
            m_tableKnots[KnotIndex * 3 + 1] = knots[KnotIndex].invec;
            m_tableKnots[KnotIndex * 3 + 2] = knots[KnotIndex].outvec;
        }

        int segments = knots.Count - 1;
        m_tableDistances = new float[segments * SamplesPerSegment + 1];
        Vector3 last = knots[0].p;
        for (int Sample = 1; Sample < m_tableDistances.Length; Sample++)
        {
            int segment = System.Math.Min((Sample - 1) / SamplesPerSegment, segments - 1);
            Vector3 next = Point(segment, (float)(Sample - segment * SamplesPerSegment) / SamplesPerSegment);
            m_tableDistances[Sample] = m_tableDistances[Sample - 1] + (next - last).magnitude;
            last = next;
        }
    }

    private static bool Same(Vector3 _A, Vector3 _B)
    {
        return _A.x == _B.x && _A.y == _B.y && _A.z == _B.z;
    }
    #endregion
}

/// <summary>
/// A shape made of splines, placed in the world by its transform. Alpha positions use the first
/// spline.
/// </summary>
public class MegaShape : MonoBehaviour
{
    #region Fields
    public List<MegaSpline> splines = new List<MegaSpline>();
    private bool m_lengthOnceDone = false;
    private float m_lengthOnce = 0f;
    #endregion

    #region Properties
    /// <summary>
    /// The first spline's length, measured on first use and kept.
    /// </summary>
    public float CalcLengthOnce
    {
        get
        {
            if (!m_lengthOnceDone)
            {
                m_lengthOnce = CalcLength(0, MegaSpline.SamplesPerSegment);
                m_lengthOnceDone = true;
            }
            return m_lengthOnce;
        }
    }
    #endregion

    public MegaSpline NewSpline()
    {
        MegaSpline spline = new MegaSpline();
        splines.Add(spline);
        return spline;
    }

    public Vector3 GetKnotPos(int _Spline, int _Knot)
    {
        return splines[_Spline].knots[_Knot].p;
    }

    /// <summary>
    /// Measures the spline's segments with _Steps samples each, storing the knots' seglength and
    /// length and the spline's length; returns that length.
    /// </summary>
    public float CalcLength(int _Spline, int _Steps)
    {
        return splines[_Spline].CalcLength(_Steps);
    }

    public Vector3 FindPositionAtAlphaWorld(float _Alpha)
    {
        return transform.TransformPoint(splines[0].PositionAtAlpha(_Alpha));
    }

    /// <summary>
    /// Unit world direction along the first spline at _Alpha.
    /// </summary>
    public Vector3 FindForwardAtAlphaWorld(float _Alpha)
    {
        return transform.TransformDirection(splines[0].TangentAtAlpha(_Alpha)).normalized;
    }

    /// <summary>
    /// Builds the road mesh along the splines; nothing is drawn here.
    /// </summary>
    public void BuildMesh()
    {
    }
}
