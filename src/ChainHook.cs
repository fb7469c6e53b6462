/*
 * A swinging hook that rivals can aim at. It latches onto the first player limb it touches and
 * welds itself to it with a FixedJoint; if that limb belongs to the Player, the player crashes.
 */
using UnityEngine;

public class ChainHook : JabJect
{
    RivalHitTargets.RivalTargets m_target;
    bool m_latched = false;
    /// <summary>
    /// Keeps the rival target on the hook as it moves; the target is only created in Start.
    /// </summary>
    protected void Update()
    {
        m_target.Target = Position;
    }
    protected void Start()
    {
        m_target = JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }
    void OnTriggerEnter(Collider _Col)
    {
        // Only rigidbodies that carry a PlayerLimb count, and m_latched limits this to one joint.
        if (_Col.GetComponent<Collider>().GetComponent<Rigidbody>() != null && !m_latched)
        {
            if (_Col.GetComponent<Collider>().GetComponent<PlayerLimb>() != null)
            {
                m_latched = true;
                if (_Col.GetComponent<Collider>().GetComponent<PlayerLimb>().Root.GetComponent<Player>())
                {
                    JabSingleton<Player>.Instance.Crash(Vector3.zero);
                }
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    // Sends a loose hook backward along the bike at the player's orbit speed, so
                    // it trails the rider once attached.
                    GetComponent<Rigidbody>().velocity = 
                        JabSingleton<Player>.Instance.Orbit.Speed * -JabSingleton<Player>.Instance.BikeForward.forward;
                }
                FixedJoint Joint = gameObject.AddComponent<FixedJoint>();
                Joint.connectedBody = _Col.GetComponent<Collider>().GetComponent<Rigidbody>();
            }
        }
    }
}
