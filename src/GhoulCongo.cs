/*
 * Places a line of three ghouls across the road, each 7 units behind the one before. All of them
 * face back along the path, start at one shared random direction and are parented to this prop.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhoulCongo : RoadProp
{
    public Ghoul GhoulGuy;

    List<Ghoul> m_ghouls = new List<Ghoul>();


    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SetSideDistance(0.0f);
        base.Place(_Orbiter);

        // Moves 21 units ahead first. The three -7 steps then put the ghouls at 14, 7 and 0 from
        // the prop.
        _Orbiter.OffsetByAlphaGuesstimate(21.0f);
        float LeftBoundary = JabMath.RandomFloatInRange(-4.0f, -1.0f);
        // Both bounds are random, so the line's width changes between 2 and 8 units.
        float RightBoundary = JabMath.RandomFloatInRange(1.0f, 4.0f);
        bool GoingRight = JabMath.RandomIntInRange(0, 2) == 1;
        for (int i = 0; i < 3; ++i)
        {
            // i/2 gives 0, 1/2 and 1, so the ghouls stand from LeftBoundary to RightBoundary. For
            // example, -3 to 3 gives -3, 0 and 3.
            _Orbiter.SetSideDistance(JabMath.LinearInterpolate(LeftBoundary, RightBoundary, i / 2.0f));
            _Orbiter.OffsetByAlphaGuesstimate(-7.0f);
            Ghoul NewGhoul = GameObject.Instantiate(GhoulGuy.gameObject).GetComponent<Ghoul>();
            NewGhoul.transform.parent = transform;
            NewGhoul.transform.position = _Orbiter.SidePathPosition;
            // Raised 3 units before SetToFloor puts the ghoul down 0.75 above the floor.
            NewGhoul.transform.localPosition += Vector3.up *3.0f;
            NewGhoul.transform.forward = -_Orbiter.PathForward;
            NewGhoul.GoingRight = GoingRight;
            

            JabSingleton<PushToFloor>.Instance.SetToFloor(NewGhoul.gameObject, 0.75f);
            m_ghouls.Add(NewGhoul);
        }

    }

}
