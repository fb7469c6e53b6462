using UnityEngine;

/// <summary>
/// Wreck lying on the road: billboards, crashed cars and long rubble.
/// </summary>
public class RoadWreckage : RoadProp
{
}
