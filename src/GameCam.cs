using UnityEngine;

/// <summary>
/// The camera that shows the game world; its Camera is a component on the same object.
/// </summary>
public class GameCam : JabSingleton<GameCam>
{
}
