using UnityEngine;

/// <summary>
/// The camera shown while the game is paused; PauseIsTutorial marks a pause held by a tutorial.
/// </summary>
public class PauseCam : JabSingleton<PauseCam>
{
    #region Fields
    public bool PauseIsTutorial = false;
    #endregion
}
