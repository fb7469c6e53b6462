using UnityEngine;

/// <summary>
/// A rival biker: rides up from behind beside the player, fights him until the kick button knocks
/// it off the road, then goes.
/// </summary>
public class RivalBike : JabSingleton<RivalBike>
{
    //$$ start static
    #region Static variables and functions
    public enum State
    {
        APPROACHING,
        INBATTLE,
        KICKING,
        KNOCKED
    }
    //$$ end static

    #endregion

    //$$ start nonstatic
    #region Unity overrides
    protected void Start()
    {
        m_distanceBehind = StartDistanceBehind;
        m_sideOffset = SideOffset;
        BikerState = State.APPROACHING;
        JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate += OnKick;
        StandBesidePlayer();
    }

    protected void OnDestroy()
    {
        if (JabSingleton<PowerButtonManager>.IsAlive)
        {
            JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate -= OnKick;
        }
    }

    protected void Update()
    {
        float delta = JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
        switch (BikerState)
        {
            case State.APPROACHING:
                m_distanceBehind = JabMath.LinearMoveTowards(m_distanceBehind, 0.0f, ClosingSpeed);
                if (m_distanceBehind == 0.0f)
                {
                    BikerState = State.INBATTLE;
                    JabSingleton<TutorialManager>.Instance.DoRivalKickTutorial();
                }
                break;
            case State.KICKING:
                // Knocked off the road: it drifts outwards and falls behind, then goes.
                m_sideOffset += Mathf.Sign(SideOffset) * KnockSpeed * delta;
                m_distanceBehind += KnockSpeed * delta;
                m_knockTimer -= delta;
                if (m_knockTimer <= 0.0f)
                {
                    BikerState = State.KNOCKED;
                    Destroy(gameObject);
                }
                break;
        }
        StandBesidePlayer();
    }
    #endregion

    #region Battle
    void OnKick(JabUIObj _Button)
    {
        if (BikerState != State.INBATTLE)
        {
            return;
        }
        BikerState = State.KICKING;
        m_knockTimer = KnockTime;
        JabSingleton<GameManager>.Instance.NumRivalsKnockedThisGame += 1;
    }

    /// <summary>
    /// Stands m_sideOffset sideways of the player's path point and m_distanceBehind back along the
    /// path, facing along it.
    /// </summary>
    void StandBesidePlayer()
    {
        PathOrbiter orbit = JabSingleton<Player>.Instance.Orbit;
        Vector3 forward = orbit.PathForward;
        Vector3 side = Vector3.Cross(Vector3.up, forward).normalized;
        Position = orbit.Position - forward * m_distanceBehind + side * m_sideOffset;
        Forward = forward;
    }
    #endregion

    //$$ start Exclude from code generation
    #region Fields
    private float m_distanceBehind = 0.0f;
    private float m_sideOffset = 0.0f;
    private float m_knockTimer = 0.0f;
    public float StartDistanceBehind = 30.0f;
    public float ClosingSpeed = 10.0f;
    public float SideOffset = 3.0f;
    public float KnockSpeed = 15.0f;
    public float KnockTime = 1.0f;
    #endregion

    #region Properties
    public State BikerState
    {
        get;
        private set;
    }
    #endregion
}
