/*
 * Spawns a rubble piece lying across the road and registers a PathNavigation blocker for it. The
 * blocker is removed when the car goes out of range. The car's own renderer is only hidden, and
 * its bounds still set the blocker width.
 */
using UnityEngine;

public class LongCar : RoadWreckage
{
    public GameObject[] Cars;
    public GameObject[] RubbleParts;
    PathNavigation.PathBlocker m_blocker;

    Vector3 m_minPos = Vector3.zero;
    Vector3 m_maxPos = Vector3.zero;

    public override void Place(PathOrbiter _Orbiter)
    {
        GameObject AnotherPiece = (GameObject)Instantiate(RubbleParts[0]);
        float HalfOfSize = AnotherPiece.GetComponent<Collider>().bounds.size.z * 0.5f;
        // Keeps the whole piece inside ±14. For example, a piece 6 deep gives a half size of 3, so
        // the side distance is between -11 and 11.
        _Orbiter.SetSideDistance(JabMath.RandomFloatInRange(-14.0f + HalfOfSize, 14.0f - HalfOfSize));
        base.Place(_Orbiter);

        // Aligning the piece's right axis with the path turns its depth (z) across the road, which
        // is why z sets the margin above.
        AnotherPiece.transform.right = _Orbiter.PathForward;
        AnotherPiece.transform.position = _Orbiter.SidePathPosition;
        AnotherPiece.transform.parent = transform;

        GetComponent<Renderer>().enabled = false;
        // The width comes from the hidden renderer's x size, not from the rubble piece.
        m_blocker = JabSingleton<PathNavigation>.Instance.AddBlocker(_Orbiter.Path, _Orbiter.Alpha, _Orbiter.SideDistance, GetComponent<Renderer>().bounds.size.x, gameObject);
        

    }
    void OnDrawGizmos()
    {


    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (m_blocker != null)
        {
            // m_blocker is still set here only if OnOutOfRangeDestroy didn't run, and this logs
            // that case.
            print("EH?");
        }
    }
    protected override void OnOutOfRangeDestroy()
    {
        base.OnOutOfRangeDestroy();
        // Skips removal when PathNavigation is no longer alive; m_blocker is cleared either way.
        if (JabSingleton<PathNavigation>.IsAlive)
        {
            JabSingleton<PathNavigation>.Instance.RemoveBlocker(m_blocker);
        }
        m_blocker = null;
    }
}
