using UnityEngine;

/// <summary>
/// Game time: the engine's frame times, held at zero while the game is paused.
/// </summary>
public class JabTime : JabSingleton<JabTime>
{
    #region Fields
    public bool IsPaused = false;
    #endregion

    #region Properties
    public float TimeGameDeltaTime
    {
        get { return IsPaused ? 0.0f : Time.deltaTime; }
    }

    public float FixedGameDeltaTime
    {
        get { return IsPaused ? 0.0f : Time.fixedDeltaTime; }
    }
    #endregion
}
