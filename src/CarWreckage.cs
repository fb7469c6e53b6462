/*
 * Spawns a car wreck about 100 units ahead of the player on the player's own path and blocks three
 * neighbouring lanes. Place copies the player's orbit, asks PathIterativeBlocks for the three
 * blocks and takes its pose from the last one. Every block it gets is kept, so OnOutOfRangeDestroy
 * can release them all, including when placement stops partway through.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarWreckage : RoadWreckage
{
#region MemberVariables
    public Transform RampPos;
    public GameObject Ramp;

    /// <summary>
    /// Holds every block this wreck owns, from one to three, depending on how far Place got.
    /// </summary>
    List<PathIterativeBlocks.NavBlock> m_blocks = new List<PathIterativeBlocks.NavBlock>();
#endregion
#region Properties
    /// <summary>
    /// Measures distance only and ignores direction, so any wreck more than 110 units from the
    /// player counts as behind.
    /// </summary>
    public override bool PlayerBehind
    {
        get
        {
            return (JabSingleton<Player>.Instance.Position - Position).magnitude > 110;
        }
    }
#endregion
    public override void Place(PathOrbiter _Orbiter)
    {
        // The centre lane of the wreck. Its neighbours at DesiredDistance - 1 and + 1 are blocked
        // too, so the wreck fills three lanes.
        int DesiredDistance = JabMath.RandomIntInRange(-5, 5);
        _Orbiter.Connecter = JabSingleton<Player>.Instance.Orbit.Connecter;
        _Orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
        _Orbiter.SetAlpha(JabSingleton<Player>.Instance.Orbit.Alpha);

        // Moves the copied orbiter 100 units ahead of the player along the path.
        _Orbiter.OffsetByAlphaGuesstimate(100.0f);

        float fOriginalAlpha = _Orbiter.Alpha;
        Vector3 UpVector;

        PathIterativeBlocks.NavBlock Blocker = JabSingleton<PathIterativeBlocks>.Instance.AddBlock(_Orbiter.Path, fOriginalAlpha, DesiredDistance - 1);
        // If any lane can't be blocked, the wreck removes itself. OnOutOfRangeDestroy releases the
        // blocks already stored in m_blocks, so no block is left behind.
        if (Blocker == null)
        {
            OnOutOfRangeDestroy();
            return;
        }
        m_blocks.Add(Blocker);
        Blocker = JabSingleton<PathIterativeBlocks>.Instance.AddBlock(_Orbiter.Path, fOriginalAlpha, DesiredDistance + 1);
        if (Blocker == null)
        {
            OnOutOfRangeDestroy();
            return;
        }
        m_blocks.Add(Blocker);

        // The centre block comes last because this overload also returns the up vector that
        // becomes the wreck's forward.
        Blocker = JabSingleton<PathIterativeBlocks>.Instance.AddBlock(_Orbiter.Path, fOriginalAlpha, DesiredDistance, out UpVector);
        if (Blocker == null)
        {
            OnOutOfRangeDestroy();
            return;
        }
        m_blocks.Add(Blocker);
        
        Forward = UpVector;
        Position = Blocker.Position;
        m_propPath = Blocker.Path;
        
        JabSingleton<PushToFloor>.Instance.SetToFloor(this.gameObject, -0.15f);
        JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
        // Adds a random yaw of up to 0.2 PI either way. Wrecks in positive lanes also turn a half
        // turn, so they face the other way.
        transform.RotateAround(transform.up, JabMath.RandomFloatInRange(-JabMath.PI * 0.2f, JabMath.PI * 0.2f));
        if (DesiredDistance > 0)
        {
            transform.RotateAround(transform.up, JabMath.PI);
        }
    }

    protected override void OnOutOfRangeDestroy()
    {
        base.OnOutOfRangeDestroy();
        foreach (PathIterativeBlocks.NavBlock Block in m_blocks)
        {
            JabSingleton<PathIterativeBlocks>.Instance.RemoveBlock(Block);
        }
    }
}
