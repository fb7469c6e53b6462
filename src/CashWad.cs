/*
 * A cash pickup on the road. When the player touches it, it plays a sound, adds 10 cash and flies
 * to the on-screen cash counter. When it gets there it bumps CashWadCam and destroys itself. A wad
 * that is ahead of the player and more than 35 units from PlayerRoot is removed.
 */
using UnityEngine;

public class CashWad : RoadProp
{
    public AudioClip OnGrabSFX;
    /// <summary>
    /// Set once when grabbed; it stops a second grab and starts the flight in Update.
    /// </summary>
    bool m_flyingToCashWad = false;


	protected override void Update ()
    {
        transform.RotateAround(Vector3.up, 5.0f * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
        if (m_flyingToCashWad)
        {
            // Moves and rescales toward the placeholder each frame. The wad is destroyed only when
            // its position equals the placeholder's exactly.
            Position = JabMath.LinearMoveTowards(Position, JabSingleton<CashWadPlaceHolder>.Instance.Position, 30.0f);
            LocalScale = JabMath.LinearMoveTowards(LocalScale, Vector3.one, 5.0f);


            // Removes the first child each frame until none are left, so a grabbed wad loses all
            // its children over a few frames.
            if (transform.GetChildCount() > 0)
            {
                Destroy(transform.GetChild(0).gameObject);
            }

            if (Position == JabSingleton<CashWadPlaceHolder>.Instance.Position)
            {
                JabSingleton<CashWadCam>.Instance.Bump();
                Destroy(gameObject);
            }
        }
        if (!PlayerBehind)
        {
            if ((this.Position - JabSingleton<PlayerRoot>.Instance.Position).magnitude > 35.0f)
            {
                Destroy(gameObject);
            }
        }
    }
    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Player>() && !m_flyingToCashWad)
        {
            GetComponent<AudioSource>().PlayOneShot(OnGrabSFX);
            JabSingleton<Cash>.Instance.AddCash(10);
            m_flyingToCashWad = true;
            // Parented to the placeholder so the wad moves along with it while it flies toward it.
            transform.parent = JabSingleton<CashWadPlaceHolder>.Instance.transform;
        }
    }
    public override void Place(PathOrbiter _Orbiter)
    {
        base.Place(_Orbiter);
        // Raised 1 unit along its up axis and tilted 30 degrees about x after the normal
        // placement.
        Position += transform.up * 1.0f;
        transform.Rotate(Vector3.right * -30.0f);
    }

}
