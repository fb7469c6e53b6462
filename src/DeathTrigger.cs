/*
 * Crashes the player on contact within 3.25 units and throws them away from the trigger with a
 * speed of 20.
 */
using UnityEngine;

public class DeathTrigger : JabJect
{
    protected void Start()
    {
        // A player already within 1 unit when the trigger starts is handled at once by calling
        // OnTriggerEnter directly.
        if((JabSingleton<Player>.Instance.Position - Position).magnitude < 1.0f)
        {
            OnTriggerEnter(JabSingleton<Player>.Instance.GetComponent<Collider>());
        }
    }
    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Player>())
        {
            Transform PlayerTransform = _Col.gameObject.transform;
            if ((this.Position - PlayerTransform.position).magnitude < 3.25f)
            {
                // Mixes away-from-trigger times 15, player forward times orbit speed times 0.4,
                // and up times 1. At speed 25 the forward part is 10. The sum is then scaled to
                // length 20.
                Vector3 Forward = ((PlayerTransform.position - Position).normalized * 15.0f + PlayerTransform.forward * JabSingleton<Player>.Instance.Orbit.Speed * 0.4f + Vector3.up * 1.0f);
                Forward = Forward.normalized * 20.0f;
                JabSingleton<Player>.Instance.Crash(Forward);
            }
        }
    }
}
