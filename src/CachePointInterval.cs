/*
 * Walks its path once at start-up and stores a position, alpha and normalised forward every
 * DistanceInterval units. Lookups then return the stored point whose alpha is nearest a requested
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CachePointInterval : PathOrbiter
{
    public class CachePoint
    {
        public float      Alpha;
        public Vector3    Position;
        public Vector3    Forward;
    }

    public float DistanceInterval = 10f;
    private List<CachePoint> m_points = new List<CachePoint>();

    protected override void Start()
    {
        base.Start();
        Speed = 0f;

        float length = Path.Shape.CalcLengthOnce;

        SetAlpha(0f);
        // Each pass advances DistanceInterval before sampling. A path 35 long with an interval of
        // 10 runs f = 0, 10, 20, 30 and caches four points.
        for (float f = 0f; f <= length; f+= DistanceInterval)
        {
            if (f > length)
                SetAlpha(1f);
            else
                OffsetByDistance(DistanceInterval);

            CachePoint point = new CachePoint();
            point.Position = Position;
            point.Alpha = Alpha;
            point.Forward = PathForward.normalized;

            m_points.Add(point);
        }
    }

    public CachePoint GetCachedPoint(float _Alpha, int _Distance)
    {
        // Null comes back when nothing is cached. When two points are equally near, the earlier
        // one wins because the comparison is strict.
        CachePoint nearestPoint = null;

        for (int CachePointIt = 0; CachePointIt < m_points.Count; CachePointIt++)
        {
            // Keeps the point whose alpha is nearest to _Alpha; _Distance is not used.
            if (nearestPoint == null || Mathf.Abs(m_points[CachePointIt].Alpha - _Alpha) < Mathf.Abs(nearestPoint.Alpha - _Alpha))
            {
                nearestPoint = m_points[CachePointIt];
            }
        }

        return nearestPoint;
    }
}
