// Stand-in for the game engine's player loop: frames, input, screen size and clearing; no script calls it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>Drives the world as the engine would; a frame lasts 0.02 s.</summary>
public static class EngineHost
{
    #region World
    /// <summary>The live GameObjects, in creation order.</summary>
    public static IReadOnlyList<GameObject> Objects => World.Objects.AsReadOnly();

    /// <summary>Exceptions thrown by scripts since the last Reset.</summary>
    public static IReadOnlyList<Exception> Errors => World.Errors.AsReadOnly();

    /// <summary>Destroys everything, clears input and time, sets 800 x 480, reseeds Random.</summary>
    public static void Reset(int _Seed = 1)
    {
        World.Clear();
        Input.Clear();
        Time.Clear();
        SetScreen(800, 480);
        Random.Seed(_Seed);
    }
    #endregion

    #region Frames
    /// <summary>Start, FixedUpdate, bodies, Update, animations, coroutines, destroys.</summary>
    public static void Frame()
    {
        Time.Advance();
        Input.BeginFrame();
        RunMessage("FixedUpdate");
        Physics.Step(Time.fixedDeltaTime);
        RunMessage("Update");
        foreach (Animation animation in World.SnapshotComponents<Animation>().Where(_Animation => _Animation.IsAlive && _Animation.isActiveAndEnabled))
        {
            animation.Advance(Time.deltaTime);
        }
        World.StepCoroutines();
        World.FlushDestroys();
        Input.EndFrame();
    }

    /// <summary>Runs _Seconds of game time, rounded to whole frames.</summary>
    public static void Run(float _Seconds)
    {
        int frames = (int)Math.Round(_Seconds / Time.deltaTime);
        for (int frame = 0; frame < frames; frame++)
        {
            Frame();
        }
    }

    /// <summary>Pending Starts, then _Name for each running script.</summary>
    static void RunMessage(string _Name)
    {
        World.SnapshotComponents<MonoBehaviour>().ForEach(World.EnsureStarted);
        foreach (MonoBehaviour behaviour in World.SnapshotComponents<MonoBehaviour>())
        {
            World.EnsureStarted(behaviour);
            if (World.IsRunning(behaviour))
            {
                World.Call(behaviour, _Name);
            }
        }
    }
    #endregion

    #region Input and screen
    public static void SetScreen(int _Width, int _Height) => (Screen.width, Screen.height) = (_Width, _Height);

    /// <summary>Moves the pointer and holds or releases button 0 (a touch).</summary>
    public static void SetMouse(Vector3 _Position, bool _Held) => Input.SetMouse(_Position, _Held);
    public static void SetKey(KeyCode _Key, bool _Held) => Input.SetKey(_Key, _Held);
    public static void SetJoystickNames(params string[] _Names) => Input.SetJoystickNames(_Names);
    #endregion

    #region Saved values
    /// <summary>The PlayerPrefs file; the next read loads a new one.</summary>
    public static string PrefsPath
    {
        get => PlayerPrefs.FilePath;
        set => PlayerPrefs.FilePath = value;
    }

    public static void ClearPrefs() => PlayerPrefs.ClearFile();

    /// <summary>Forgets the values in memory, as a new run would.</summary>
    public static void ReloadPrefs() => PlayerPrefs.Forget();
    #endregion
}
