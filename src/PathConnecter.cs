using UnityEngine;

/// <summary>
/// The road pieces that join each other through ConnectPath.PreviousPath, so an orbiter can ride
/// from one onto the next.
/// </summary>
public class PathConnecter : JabJect
{
    #region Fields
    public ConnectPath[] Paths;
    #endregion

    /// <summary>
    /// The piece that _Path follows, or null when none of Paths is its previous path.
    /// </summary>
    public ConnectPath PreviousPath(ConnectPath _Path)
    {
        if (_Path == null || _Path.PreviousPath == null)
        {
            return null;
        }
        foreach (ConnectPath path in Paths)
        {
            if (path != null && path.Shape == _Path.PreviousPath)
            {
                return path;
            }
        }
        return null;
    }

    /// <summary>
    /// The piece that follows _Path, or null when none of Paths joins onto its end.
    /// </summary>
    public ConnectPath NextPath(ConnectPath _Path)
    {
        if (_Path == null || _Path.Shape == null)
        {
            return null;
        }
        foreach (ConnectPath path in Paths)
        {
            if (path != null && path.PreviousPath == _Path.Shape)
            {
                return path;
            }
        }
        return null;
    }
}
