using UnityEngine;

/// <summary>
/// Stands objects on the RunningFloor layer below them.
/// </summary>
public class PushToFloor : JabSingleton<PushToFloor>
{
    #region Fields
    /// <summary>
    /// How far above the object the downward ray starts, so floor above its pivot is found too.
    /// </summary>
    private const float RayStartHeight = 100.0f;
    #endregion

    /// <summary>
    /// Rays straight down over _Object onto the RunningFloor layer and stands it _Height above the
    /// hit, keeping x and z; false, leaving it where it is, when there is no floor.
    /// </summary>
    public bool SetToFloor(GameObject _Object, float _Height)
    {
        Vector3 position = _Object.transform.position;
        RaycastHit hit;
        if (Physics.Raycast(position + Vector3.up * RayStartHeight, Vector3.down, out hit, 1000.0f, 1 << LayerMask.NameToLayer("RunningFloor")))
        {
            position.y = hit.point.y + _Height;
            _Object.transform.position = position;
            return true;
        }
        return false;
    }
}
