/*
 * Bends spline 0 of the attached MegaShape into a circular arc every frame, in edit mode too.
 * Knots are spread evenly over an angle taken from RotationAmountFlat, placed at Radius, raised
 * HeightOffset per knot, and given tangent handles along the chord between their neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BendPathByAngle : JabJect
{
    public float Radius = 10f;
    public float RotationAmountFlat = 1f;
    public float HeightOffset = 0f;

    protected void Update()
    {
        MegaShape shape = GetComponent<MegaShape>();
        List<MegaKnot> knots = shape.splines[0].knots;

        Vector3 lastPos = Vector3.zero;

        for (int KnotIndex = 0; KnotIndex < knots.Count; KnotIndex ++)
        {
            Vector3 pos = knots[KnotIndex].p;

            float progress = (float)KnotIndex / (knots.Count - 1);

            // Subtracting cos(0)·Radius shifts the circle so that progress 0 lands at x = 0, z =
            // 0.
            pos.x = Mathf.Cos(progress * JabMath.LinearInterpolate(0, Mathf.PI * 2, RotationAmountFlat)) * Radius - Mathf.Cos(0) * Radius;
            pos.z = Mathf.Sin(progress * JabMath.LinearInterpolate(0, Mathf.PI * 2, RotationAmountFlat)) * Radius;

            pos.y = HeightOffset * KnotIndex;

            if (KnotIndex == 0)
                print(pos);

            knots[KnotIndex].p = pos;
            float nextProgress = (float)(KnotIndex + 1) / (knots.Count - 1);
            // The last knot has no next knot, so its look-ahead wraps back to progress 0.
            if (nextProgress > 1f)
                nextProgress = 0;

            Vector3 nextPos = Vector3.zero;

            nextPos.x = Mathf.Cos(nextProgress * JabMath.LinearInterpolate(0, Mathf.PI * 2, RotationAmountFlat)) * Radius - Mathf.Cos(0) * Radius;
            nextPos.z = Mathf.Sin(nextProgress * JabMath.LinearInterpolate(0, Mathf.PI * 2, RotationAmountFlat)) * Radius;

            nextPos.y = HeightOffset * (KnotIndex + 1);

            knots[KnotIndex].outvec = pos;
            knots[KnotIndex].invec = pos;

            // The direction runs from the previous knot to the next one. For knot 0, lastPos is
            // zero, which is where knot 0 was just placed.
            Vector3 dir = (nextPos - lastPos).normalized;

            knots[KnotIndex].outvec = pos + dir * 50;
            knots[KnotIndex].invec = pos - dir * 50;



            lastPos = pos;
        }
	}
}
