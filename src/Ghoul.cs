/*
 * A ghoul enemy that strafes from side to side between local x of -5 and 5 and keeps itself on the
 * floor. When the player touches it without charging, it plays a fast "attack1" and spawns a
 * GroundSlam part way through. The strafe then starts again. Each player collider can set off at
 * most one attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ghoul : Enemy
{
    enum State
    {
        MOVING,
        ATTACKING
    }
    State m_state = State.MOVING;
    /// <summary>
    /// Colliders that have already set off an attack. Entries are only added, so the same collider
    /// never attacks twice.
    /// </summary>
    List<Collider> m_collidersExploded = new List<Collider>();

    public GameObject GroundSlam;
    float m_strafeSpeed = 4.0f;
    /// <summary>
    /// The start direction is random per ghoul; GhoulCongo can override it through GoingRight.
    /// </summary>
    bool m_goingRight = JabMath.RandomIntInRange(0,2) == 1;
    public bool GoingRight { get { return m_goingRight; } set { m_goingRight = value; } }

    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SetSideDistance(0.0f);
        base.Place(_Orbiter);
    }
    protected override void Update()
    {
        base.Update();
        if (m_state == State.MOVING)
        {
            if (m_goingRight)
            {
                LocalPosition += Vector3.right * m_strafeSpeed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
                // The direction flips once local x passes 5 or -5, so the ghoul goes back and
                // forth across a 10-unit band.
                if (LocalPosX > 5.0f)
                {
                    m_goingRight = false;
                }
            }
            else
            {
                LocalPosition -= Vector3.right * m_strafeSpeed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
                if (LocalPosX < -5.0f)
                {
                    m_goingRight = true;
                }
            }
            if (m_goingRight)
            {
                if (!GetComponent<Animation>().IsPlaying("strafe_right"))
                {
                    GetComponent<Animation>().Play("strafe_right");
                }
                // The animation speed matches m_strafeSpeed, so the feet keep pace with the 4
                // units per second of sliding.
                GetComponent<Animation>()["strafe_right"].speed = m_strafeSpeed;
            }
            else
            {
                if (!GetComponent<Animation>().IsPlaying("strafe_left"))
                {
                    GetComponent<Animation>().Play("strafe_left");
                }
                GetComponent<Animation>()["strafe_left"].speed = m_strafeSpeed;
            }
           
        }
        // Runs in both states, so an attacking ghoul stays on the floor as well.
        JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.001f);

    }
    IEnumerator CrashWhenDone()
    {
        // Waits 70% of the attack clip's play time. For example, a 1.2 second clip at speed 6
        // lasts 0.2 seconds, so the wait is 0.14 seconds.
        yield return new WaitForSeconds(GetComponent<Animation>()["attack1"].length / GetComponent<Animation>()["attack1"].speed * 0.7f);
        // The slam spawns 1 unit in front and is parented to the ghoul.
        GameObject Slam = (GameObject)Instantiate(GroundSlam, Position + transform.forward * 1.0f, Quaternion.identity);
        Slam.transform.parent = transform;
        m_state = State.MOVING;
    }
    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Player>())
        {
            if (m_collidersExploded.IndexOf(_Col) >= 0)
            {
                return;
            }
            m_collidersExploded.Add(_Col);
            // A charging player passes through without an attack, but the collider is still
            // recorded above.
            if (!JabSingleton<Player>.Instance.IsCharging)
            {
                GetComponent<Animation>()["attack1"].speed = 6.0f;
                m_state = State.ATTACKING;
                if (!GetComponent<Animation>().IsPlaying("attack1"))
                {
                    GetComponent<Animation>().Play("attack1");
                }
                StartCoroutine(CrashWhenDone());
            }
        }
    }
}
