using UnityEngine;

/// <summary>
/// Anything placed on the road ahead of the player. It stands where its orbiter says and is removed
/// once the player has passed it and left it far behind.
/// </summary>
public class RoadProp : JabJect
{
    #region Fields
    /// <summary>
    /// Beyond this distance from the player a passed prop is removed.
    /// </summary>
    private const float OutOfRangeDistance = 105.0f;
    public bool DoForward = true;
    protected ConnectPath m_propPath;
    #endregion

    #region Properties
    /// <summary>
    /// True while the player has not passed the prop yet: it lies ahead along the player's path.
    /// </summary>
    public virtual bool PlayerBehind
    {
        get
        {
            Player player = JabSingleton<Player>.Instance;
            return Vector3.Dot(Position - player.Position, player.Orbit.PathForward) > 0.0f;
        }
    }
    #endregion

    #region Unity overrides
    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        if (!PlayerBehind && (JabSingleton<Player>.Instance.Position - Position).magnitude > OutOfRangeDistance)
        {
            OnOutOfRangeDestroy();
        }
    }

    protected virtual void OnDestroy()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Stands on the orbiter's side position, facing along the path when DoForward.
    /// </summary>
    public virtual void Place(PathOrbiter _Orbiter)
    {
        Position = _Orbiter.SidePathPosition;
        if (DoForward)
        {
            Forward = _Orbiter.PathForward;
        }
        m_propPath = _Orbiter.Path;
    }

    protected virtual void OnOutOfRangeDestroy()
    {
        Destroy(gameObject);
    }

    public virtual void ExplosionInVicinity(Vector3 _ExplosionPosition, float _ExplosionForce, float _ExplosionRadius)
    {
    }
    #endregion
}
