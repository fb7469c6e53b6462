using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Points on and beside the road that rival bikers can be knocked into.
/// </summary>
public class RivalHitTargets : JabSingleton<RivalHitTargets>
{
    /// <summary>
    /// One target; its owner may move Target as it moves.
    /// </summary>
    public class RivalTargets
    {
        public Vector3 Target;
    }

    #region Fields
    public List<RivalTargets> Targets = new List<RivalTargets>();
    #endregion

    public RivalTargets AddTarget(Vector3 _Target)
    {
        RivalTargets target = new RivalTargets();
        target.Target = _Target;
        Targets.Add(target);
        return target;
    }
}
