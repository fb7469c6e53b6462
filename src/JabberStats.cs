using UnityEngine;

/// <summary>
/// Event log for play statistics; with no stats service joined, each event is printed.
/// </summary>
public class JabberStats : JabSingleton<JabberStats>
{
    /// <summary>
    /// Logs the event _Name; _Timed marks an event that lasts until it is ended.
    /// </summary>
    public void LogEvent(string _Name, bool _Timed)
    {
        print("Stats event: " + _Name + (_Timed ? " (timed)" : ""));
    }
}
