using UnityEngine;

/// <summary>
/// Passes its trigger contacts on to whoever listens, usually a script on a parent object.
/// </summary>
public class JabParentCollisionInform : JabJect
{
    #region Events
    public delegate void TriggerDelegate(Collider _Col, JabParentCollisionInform _Sender);
    public TriggerDelegate TriggerEntered;
    #endregion

    #region Unity overrides
    void OnTriggerEnter(Collider _Col)
    {
        if (TriggerEntered != null)
        {
            TriggerEntered(_Col, this);
        }
    }
    #endregion
}
