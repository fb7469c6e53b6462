using UnityEngine;

/// <summary>
/// The root of the player's rig; pickups measure their distance to the player from its Position.
/// </summary>
public class PlayerRoot : JabSingleton<PlayerRoot>
{
}
