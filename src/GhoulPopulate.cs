/*
 * Places a single ghoul 3 units behind this prop on the path centre. It stands 4 units up and
 * faces back along the path.
 */
using UnityEngine;

public class GhoulPopulate : RoadProp
{
    public Ghoul GhoulGuy;

    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SetSideDistance(0.0f);
        base.Place(_Orbiter);

        _Orbiter.OffsetByAlphaGuesstimate(-3.0f);
        GameObject NewGhoul = (GameObject)Instantiate(GhoulGuy.gameObject, _Orbiter.Position, Quaternion.identity);
        // Parented so the ghoul goes away when this prop is destroyed.
        NewGhoul.transform.parent = transform;

        NewGhoul.transform.position += Vector3.up * 4.0f;
        NewGhoul.transform.forward = -_Orbiter.PathForward;
    }
}
