using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stretches of road that something stands across, kept so that riders can steer around them.
/// </summary>
public class PathNavigation : JabSingleton<PathNavigation>
{
    /// <summary>
    /// An obstacle Width units wide, centred Side units sideways from the path at Alpha.
    /// </summary>
    public class PathBlocker
    {
        public ConnectPath Path;
        public float Alpha;
        public float Side;
        public float Width;
        public GameObject Owner;
    }

    #region Fields
    public List<PathBlocker> Blockers = new List<PathBlocker>();
    #endregion

    public PathBlocker AddBlocker(ConnectPath _Path, float _Alpha, float _Side, float _Width, GameObject _Owner)
    {
        PathBlocker blocker = new PathBlocker();
        blocker.Path = _Path;
        blocker.Alpha = _Alpha;
        blocker.Side = _Side;
        blocker.Width = _Width;
        blocker.Owner = _Owner;
        Blockers.Add(blocker);
        return blocker;
    }

    public void RemoveBlocker(PathBlocker _Blocker)
    {
        Blockers.Remove(_Blocker);
    }
}
