/*
 * Merges the knots of every spline of every shape in Splines into spline 0 of this object's
 * MegaShape and drops consecutive duplicates. It then rebuilds length and mesh and disables the
 * shape.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombineSplines : JabJect
{
    public MegaShape[] Splines;
    private MegaShape m_Shape;

    public MegaShape Shape
    {
        get
        {
            return m_Shape;
        }
    }

    public void Combine()
    {
        m_Shape = GetComponent<MegaShape>();
        if (m_Shape == null)
        {
            gameObject.AddComponent<MegaShape>();
            m_Shape = GetComponent<MegaShape>();
        }

        m_Shape.enabled = true;

        if (m_Shape.splines.Count == 0)
        {
            m_Shape.NewSpline();
        }
       

        List<MegaKnot> knots = m_Shape.splines[0].knots;
        // Only spline 0 is cleared. Knot p and handle values are copied as stored, with no
        // conversion between the source and target transforms.
        knots.Clear();

        foreach (MegaShape shape in Splines)
        {
            foreach (MegaSpline spline in shape.splines)
            {
                foreach (MegaKnot knot in spline.knots)
                {
                    MegaKnot newKnot = new MegaKnot();
                    newKnot.invec = knot.invec;
                    newKnot.outvec = knot.outvec;
                    newKnot.length = knot.length;
                    newKnot.notlocked = knot.notlocked;
                    newKnot.seglength = knot.seglength;
                    newKnot.p = knot.p;

                    knots.Add(newKnot);
                }
            }
        }

        // KnotIndex advances only when nothing is removed, so runs collapse fully. Positions A, B,
        // B, C become A, B, C, keeping the later knot of each equal pair.
        for (int KnotIndex = 0; KnotIndex < knots.Count - 1; )
        {
            if (knots[KnotIndex].p == knots[KnotIndex + 1].p)
            {
                knots.RemoveAt(KnotIndex);
            }
            else
            {
                KnotIndex++;
            }
        }

        m_Shape.CalcLength(0, 1000);
        m_Shape.BuildMesh();

        m_Shape.enabled = false;
    }
}
