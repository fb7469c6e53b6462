using UnityEngine;

/// <summary>
/// Measures how far the player moved in each fixed step.
/// </summary>
public class DistanceCounter : JabSingleton<DistanceCounter>
{
    #region Fields
    private Vector3 m_lastPosition;
    private bool m_measured = false;
    private float m_distanceTravelled = 0.0f;
    #endregion

    #region Properties
    /// <summary>
    /// The player's travel in the last fixed step; 0 on the first step.
    /// </summary>
    public float DistanceTravelledLastFixedUpdate
    {
        get { return m_distanceTravelled; }
    }
    #endregion

    #region Unity overrides
    protected void FixedUpdate()
    {
        Vector3 position = JabSingleton<Player>.Instance.Position;
        m_distanceTravelled = m_measured ? (position - m_lastPosition).magnitude : 0.0f;
        m_lastPosition = position;
        m_measured = true;
    }
    #endregion
}
