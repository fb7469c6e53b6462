using UnityEngine;

/// <summary>
/// Measures how far the player moved in each fixed step.
/// </summary>
public class DistanceCounter : JabSingleton<DistanceCounter>
{
    #region Fields
    private Vector3 m_lastPosition;
    private float m_distanceTravelled = 0.0f;
    #endregion

    #region Properties
    /// <summary>
    /// The player's travel in the last fixed step.
    /// </summary>
    public float DistanceTravelledLastFixedUpdate
    {
        get { return m_distanceTravelled; }
    }
    #endregion

    #region Unity overrides
    protected void Start()
    {
        m_lastPosition = JabSingleton<Player>.Instance.Position;
    }

    protected void FixedUpdate()
    {
        Vector3 position = JabSingleton<Player>.Instance.Position;
        m_distanceTravelled = (position - m_lastPosition).magnitude;
        m_lastPosition = position;
    }
    #endregion
}
