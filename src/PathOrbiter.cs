using UnityEngine;

/// <summary>
/// Rides along a road piece by length: Alpha runs from 0 at the piece's start to 1 at its end, and
/// moving past either end carries on along the next or previous piece through Connecter, stopping
/// at an end that joins nothing. The transform stands on the path point after every move.
/// </summary>
public class PathOrbiter : JabJect
{
    #region Fields
    public ConnectPath Path;
    public PathConnecter Connecter;
    /// <summary>
    /// Units a second along the path while enabled; negative goes back.
    /// </summary>
    public float Speed = 0.0f;
    /// <summary>
    /// Sideways distance from the path, positive to the right of PathForward.
    /// </summary>
    public float SideDistance = 0.0f;
    private float m_alpha = 0.0f;
    #endregion

    #region Properties
    public float Alpha
    {
        get { return m_alpha; }
    }

    /// <summary>
    /// Unit direction of the path at Alpha.
    /// </summary>
    public Vector3 PathForward
    {
        get { return Path.Shape.FindForwardAtAlphaWorld(m_alpha); }
    }

    /// <summary>
    /// The path point at Alpha moved sideways by SideDistance.
    /// </summary>
    public Vector3 SidePathPosition
    {
        get
        {
            Vector3 side = Vector3.Cross(Vector3.up, PathForward).normalized;
            return Path.Shape.FindPositionAtAlphaWorld(m_alpha) + side * SideDistance;
        }
    }
    #endregion

    #region Unity overrides
    protected virtual void Start()
    {
        if (Path != null)
        {
            StandOnPath();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (Path != null && Speed != 0.0f)
        {
            OffsetByDistance(Speed * JabSingleton<JabTime>.Instance.FixedGameDeltaTime);
        }
    }
    #endregion

    public void SetAlpha(float _Alpha)
    {
        m_alpha = Mathf.Clamp01(_Alpha);
        StandOnPath();
    }

    public void SetSideDistance(float _SideDistance)
    {
        SideDistance = _SideDistance;
    }

    /// <summary>
    /// Moves _Distance units along the road (negative goes back), carrying the rest onto the next
    /// or previous piece when it runs past an end.
    /// </summary>
    public void OffsetByDistance(float _Distance)
    {
        float remaining = _Distance;
        while (true)
        {
            float length = Path.Shape.CalcLengthOnce;
            if (length <= 0.0f)
            {
                break;
            }
            float target = m_alpha + remaining / length;
            if (target > 1.0f)
            {
                ConnectPath next = Connecter != null ? Connecter.NextPath(Path) : null;
                if (next == null)
                {
                    m_alpha = 1.0f;
                    break;
                }
                remaining = (target - 1.0f) * length;
                Path = next;
                m_alpha = 0.0f;
            }
            else if (target < 0.0f)
            {
                ConnectPath previous = Connecter != null ? Connecter.PreviousPath(Path) : null;
                if (previous == null)
                {
                    m_alpha = 0.0f;
                    break;
                }
                remaining = target * length;
                Path = previous;
                m_alpha = 1.0f;
            }
            else
            {
                m_alpha = target;
                break;
            }
        }
        StandOnPath();
    }

    /// <summary>
    /// Moves about _Distance units along the road; the same walk as OffsetByDistance.
    /// </summary>
    public void OffsetByAlphaGuesstimate(float _Distance)
    {
        OffsetByDistance(_Distance);
    }

    private void StandOnPath()
    {
        Position = Path.Shape.FindPositionAtAlphaWorld(m_alpha);
    }
}
