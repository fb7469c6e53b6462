using UnityEngine;

/// <summary>
/// A limb of the rider's body; Root is the transform of the body it belongs to.
/// </summary>
public class PlayerLimb : JabJect
{
    #region Fields
    public Transform Root;
    #endregion
}
