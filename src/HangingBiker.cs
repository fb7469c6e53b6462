/*
 * Keeps a rival target half a unit below this hanging biker as it moves.
 */
using UnityEngine;

public class HangingBiker : JabJect
{
    RivalHitTargets.RivalTargets m_target;
    protected void Start()
    {
        m_target = JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }

    protected void Update()
    {
        m_target.Target = Position + -Vector3.up * 0.5f;
    }
}
