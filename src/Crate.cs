/*
 * A breakable road crate. It starts kinematic, plays a random hit sound for strong impacts near
 * the player with a 0.5 second gap between sounds, and turns off its collider when an invincible
 * player comes close.
 */
using UnityEngine;
using System.Collections;

public class Crate : RoadProp
{
    public AudioClip[] HitSFX;
    bool m_allowSFX = true;
    protected override void Start()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }
    protected override void OnDestroy()
    {

    }
    void OnCollisionEnter(Collision _Col)
    {
        if (m_allowSFX)
        {
            // Sound plays only within 10 units of the player and for impacts above 0.5, so distant
            // crates and light touches stay quiet.
            if ((JabSingleton<Player>.Instance.Position - Position).magnitude < 10.0f)
            {
                if (_Col.impactForceSum.magnitude > 0.5f)
                {
                    // Random.Range with int arguments leaves out the upper bound, so any index of
                    // HitSFX can be picked.
                    GetComponent<AudioSource>().PlayOneShot(HitSFX[Random.Range(0, HitSFX.Length)]);
                    StartCoroutine(TimeUntilNextSFX());
                }
            }
        }
    }
    void FixedUpdate()
    {
        if (JabSingleton<Player>.Instance.IsInvincible)
        {
            if ((JabSingleton<Player>.Instance.Position - Position).magnitude < 2.0f)
            {
                // Within 2 units of an invincible player the collider is turned off, so the player
                // passes through the crate.
                GetComponent<Collider>().enabled = false;
            }
        }
    }
    IEnumerator TimeUntilNextSFX()
    {
        m_allowSFX = false;
        yield return new WaitForSeconds(0.5f);
        m_allowSFX = true;
    }

}
