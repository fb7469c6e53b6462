/*
 * Places a billboard on one side of the road and registers it with the navigation blocks and rival
 * targets. It removes its navigation block again when it leaves range, so the blocked lane opens
 * up.
 */
using UnityEngine;

public class Billboard : RoadWreckage
{
#region MemberVariables
    /// <summary>
    /// Kept from Place so OnOutOfRangeDestroy can hand the same block back to PathIterativeBlocks.
    /// </summary>
    PathIterativeBlocks.NavBlock m_blocker;
#endregion
    protected override void Start()
    {
        base.Start();
    }
    public override void Place(PathOrbiter _Orbiter)
    {
        // Puts the billboard 6 units to one side of the path or the other.
        if (JabMath.RandomIntInRange(1, 3) == 2)
        {
            _Orbiter.SideDistance = 6.0f;
        }
        else
        {
            _Orbiter.SideDistance = -6.0f;
        }
        base.Place(_Orbiter);
        // The side distance is cast to an int, so the block sits in lane 6 or lane -6.
        m_blocker = JabSingleton<PathIterativeBlocks>.Instance.AddBlock(_Orbiter.Path, _Orbiter.Alpha, (int)_Orbiter.SideDistance);
        JabSingleton<PushToFloor>.Instance.SetToFloor(this.gameObject, 0.0f);
        // Rivals aim at the "AdComponent" child rather than at the billboard's root.
        JabSingleton<RivalHitTargets>.Instance.AddTarget(transform.FindChild("AdComponent").position);

        if (JabMath.RandomIntInRange(0, 2) == 1)
        {
            transform.Rotate(Vector3.up * 180.0f);
        }
    }

    protected override void OnOutOfRangeDestroy()
    {
        base.OnOutOfRangeDestroy();
        JabSingleton<PathIterativeBlocks>.Instance.RemoveBlock(m_blocker);
    }

}
