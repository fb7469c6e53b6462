/*
 * Places a gargoyle and sets up its own PathOrbiter on the caller's path and lane, moving at speed
 * -10 from the same alpha.
 */
using UnityEngine;

public class Gargoyle : RoadProp
{
    public const string FlyAnim = "flyingfast";
    public const string FlyGlide = "flyglide";

    public override void Place(PathOrbiter _Orbiter)
    {
        base.Place(_Orbiter);

        PathOrbiter Orbit = GetComponent<PathOrbiter>();
        Orbit.Connecter = _Orbiter.Connecter;
        Orbit.Path = _Orbiter.Path;
        Orbit.SetAlpha(_Orbiter.Alpha);
        // A negative speed moves the gargoyle along the path in the opposite direction to positive
        // orbit speeds.
        Orbit.Speed = -10.0f;
        Orbit.SideDistance = _Orbiter.SideDistance;

    }
}
