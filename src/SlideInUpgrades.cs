using UnityEngine;

/// <summary>
/// Slides the upgrade screen's content in from the side and back out, on real time so that it
/// moves while the game is paused. OnSlideComplete is raised with (float)0 after sliding in and
/// (float)1 after sliding out.
/// </summary>
public class SlideInUpgrades : JabJect
{
    #region Fields
    public float SlideWidth = 30.0f;
    public float SlideRate = 6.0f;
    private float m_inPosX = 0.0f;
    private bool m_hasInPos = false;
    private bool m_slidingIn = false;
    private bool m_moving = false;
    private bool m_out = false;
    #endregion

    #region Events
    public JabJect.EventOccured OnSlideComplete;
    #endregion

    #region Properties
    /// <summary>
    /// True while in or sliding in.
    /// </summary>
    public bool SlidingIn
    {
        get { return m_slidingIn; }
    }

    /// <summary>
    /// True once fully out.
    /// </summary>
    public bool SlidedOut
    {
        get { return m_out; }
    }

    float OutPosX
    {
        get { return m_inPosX + SlideWidth; }
    }
    #endregion

    #region Unity overrides
    protected void Start()
    {
        TakeStartPosition();
    }

    protected void Update()
    {
        if (!m_moving)
        {
            return;
        }
        float target = m_slidingIn ? m_inPosX : OutPosX;
        float x = JabMath.MoveTowardsTimeDelta(LocalPosX, target, SlideRate * Time.deltaTime, 0.001f);
        LocalPosX = x;
        if (x == target)
        {
            m_moving = false;
            m_out = !m_slidingIn;
            if (OnSlideComplete != null)
            {
                OnSlideComplete(this, m_slidingIn ? 0.0f : 1.0f);
            }
        }
    }
    #endregion

    #region Sliding
    public void SlideIn()
    {
        TakeStartPosition();
        m_slidingIn = true;
        m_moving = true;
        m_out = false;
    }

    public void SlideOut()
    {
        TakeStartPosition();
        m_slidingIn = false;
        m_moving = true;
    }

    /// <summary>
    /// Straight to the out position, with no event.
    /// </summary>
    public void PushOut()
    {
        TakeStartPosition();
        LocalPosX = OutPosX;
        m_slidingIn = false;
        m_moving = false;
        m_out = true;
    }

    /// <summary>
    /// The in position is where the content stands when the slider is first used; the out position
    /// lies SlideWidth to the side of it.
    /// </summary>
    void TakeStartPosition()
    {
        if (!m_hasInPos)
        {
            m_inPosX = LocalPosX;
            m_hasInPos = true;
        }
    }
    #endregion
}
