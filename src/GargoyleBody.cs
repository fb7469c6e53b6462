/*
 * Drives a gargoyle's body along the parent Gargoyle's PathOrbiter. When the player comes within
 * 20 units and the two lanes are within 2 of each other, Run starts the land animation and then
 * the run animation, and from then on the body can crash a player who isn't invincible. While the
 * "eat" animation plays, the orbiter slows to a stop and is switched off. Once behind the player,
 * the body is destroyed after it is more than 15 units away and not being rendered.
 */
using UnityEngine;
using System.Collections;

public class GargoyleBody : JabJect
{
    /// <summary>
    /// True from the moment Run starts landing; TriggerEnter only crashes the player while this is
    /// true.
    /// </summary>
    bool m_onFloor = false;

    SkinnedMeshRenderer m_renderer;
    PathOrbiter m_orbiter;


    protected void Start()
    {
        m_orbiter = transform.parent.GetComponent<PathOrbiter>();
        m_renderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        GetComponent<Animation>()["land"].speed = 1.0f;
        GetComponent<Animation>()["takeoff"].speed = 1.0f;
        // Collisions arrive from a child through JabParentCollisionInform, not from this object's
        // own trigger callbacks.
        transform.GetComponentInChildren<JabParentCollisionInform>().TriggerEntered += TriggerEnter;
    }
    void TriggerEnter(Collider _Col, JabParentCollisionInform _Horn)
    {
        if (m_onFloor && _Col == JabSingleton<Player>.Instance.GetComponent<Collider>())
        {
            if (!JabSingleton<Player>.Instance.IsInvincible)
            {

                JabSingleton<Player>.Instance.Crash(transform.forward * 5.0f + Vector3.up * 3.0f);
            }
        }
    }


	protected void Update ()
    {
        // The body copies the orbiter's side position and path forward every frame instead of
        // moving by itself.
        Position = m_orbiter.SidePathPosition;
        Forward = m_orbiter.PathForward;
        if (m_orbiter.Alpha < JabSingleton<Player>.Instance.Orbit.Alpha)
        {
            if ((m_orbiter.Path == JabSingleton<Player>.Instance.Orbit.Path ||
                m_orbiter.Connecter.PreviousPath(JabSingleton<Player>.Instance.Orbit.Path)) == m_orbiter.Path)
            { 
                // Both checks are needed: a far gargoyle that is still rendered stays, so it
                // doesn't vanish on screen.
                if ((JabSingleton<Player>.Instance.Position - Position).magnitude > 15.0f && !m_renderer.isVisible)
                {
                    Destroy(gameObject);
                }
            }
        }
        if (!GetComponent<Animation>().IsPlaying("eat"))
        {
            // Both the 20-unit distance and a lane gap under 2 are needed. For example, lanes 3
            // and 4.5 trigger, lanes 3 and 5 don't.
            if ((Position - JabSingleton<Player>.Instance.Position).magnitude < 20.0f &&
                Mathf.Abs(m_orbiter.SideDistance - JabSingleton<Player>.Instance.Orbit.SideDistance) < 2.0f)
            {
                Run();
            }
        }
        else
        {
            // Speed stops at -0.00001 rather than 0, and the orbiter is switched off only when it
            // equals that value exactly.
            m_orbiter.Speed = JabMath.LinearMoveTowards(m_orbiter.Speed, -0.00001f, 10.0f);
            if (m_orbiter.Speed == -0.00001f)
            {
                m_orbiter.enabled = false;
            }
        }
    }
    void Run()
    {
        // The flag stops Run from restarting the land coroutine on every frame the player stays
        // close.
        if (!m_onFloor)
        {
            m_onFloor = true;
            StartCoroutine(Land());
        }
    }
    void Eat()
    {
        if (!GetComponent<Animation>().IsPlaying("eat"))
        {
            GetComponent<Animation>().CrossFade("eat",3.0f);
        }
    }
    void Fly()
    {
        if (m_onFloor)
        {
            m_onFloor = false;
            StartCoroutine(TakeOff());
        }
    }
    IEnumerator TakeOff()
    {
        GetComponent<Animation>()["takeoff"].time = 0.0f;
        GetComponent<Animation>().CrossFade("takeoff");
        // Waits one full pass of the clip: length divided by playback speed.
        yield return new WaitForSeconds(GetComponent<Animation>()["takeoff"].length / GetComponent<Animation>()["takeoff"].speed);
        GetComponent<Animation>().CrossFade("flyingfast");
    }
    IEnumerator Land()
    {
        GetComponent<Animation>()["land"].time = 0.0f;
        GetComponent<Animation>().Play("land");
        // With speed 1 from Start this is the clip length; then the run loop takes over.
        yield return new WaitForSeconds(GetComponent<Animation>()["land"].length / GetComponent<Animation>()["land"].speed);
        GetComponent<Animation>().CrossFade("run");
    }
}
