/*
 * Animates one blood drop cloned by BloodyLense. Start picks a random opacity between 0.5 and 1,
 * sets zero scale and plays a thud plus a random splat clip. Update grows the drop toward unit
 * scale, waits out a one-second delay, then fades its alpha and destroys it once the alpha reaches
 * zero.
 */
using UnityEngine;

public class Splatter : JabJect {

    public AudioClip[] OnSplat;
    public AudioClip Thud;

	tk2dSprite m_sprite;
    Vector3 m_targetScale = Vector3.one;

    /// <summary>
    /// Game-time seconds before fading begins; the grow animation runs during this time.
    /// </summary>
    float m_initialDelay = 1.0f;

	// Use this for initialization
	protected void Start () {
	    m_sprite = GetComponent<tk2dSprite>();
        SpriteBrightness = JabMath.RandomFloatInRange(0.5f, 1.0f);
        LocalScale = Vector3.zero;
        GetComponent<AudioSource>().PlayOneShot(Thud);
        GetComponent<AudioSource>().PlayOneShot(OnSplat[JabMath.RandomIntInRange(0, OnSplat.Length)]);
	}
	
	// Update is called once per frame
    protected void Update()
    {        
        LocalScale = JabMath.LinearMoveTowardsDeltaTime(LocalScale, m_targetScale, 15 * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
        m_initialDelay = JabMath.LinearMoveTowardsDeltaTime(m_initialDelay, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
        if (m_initialDelay > 0)
        {
        }
        else
        {
            SpriteBrightness = JabMath.LinearMoveTowardsDeltaTime(SpriteBrightness, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
            if (SpriteBrightness == 0)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Named brightness, but it reads and writes only the sprite's alpha channel.
    /// </summary>
    float SpriteBrightness
    {
        get
        {
            return m_sprite.color.a;
        }
        set
        {
            Color c = m_sprite.color;
            c.a = value;
            m_sprite.color = c;
        }
    }
}
