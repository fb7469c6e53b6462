// Stand-in for the game engine's Input and Time: input as the host sets it, and a fixed 0.02 s frame clock.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Keys and buttons the game reads, numbered as the engine does.</summary>
public enum KeyCode
{
    None = 0,
    Escape = 27,
    Mouse0 = 323,
    JoystickButton4 = 334,
    JoystickButton5 = 335,
    JoystickButton6 = 336,
    JoystickButton7 = 337
}

/// <summary>Input as the host set it; a press or release shows during the next frame only.</summary>
public static class Input
{
    static readonly HashSet<KeyCode> m_held = new(), m_pendingDown = new(), m_pendingUp = new(), m_frameDown = new(), m_frameUp = new();
    static string[] m_joystickNames = new string[0];

    public static Vector3 mousePosition { get; private set; }

    public static bool GetMouseButton(int _Button) => m_held.Contains(KeyCode.Mouse0 + _Button);
    public static bool GetMouseButtonDown(int _Button) => m_frameDown.Contains(KeyCode.Mouse0 + _Button);
    public static bool GetMouseButtonUp(int _Button) => m_frameUp.Contains(KeyCode.Mouse0 + _Button);
    public static bool GetKeyDown(KeyCode _Key) => m_frameDown.Contains(_Key);
    public static string[] GetJoystickNames() => (string[])m_joystickNames.Clone();

    internal static void SetKey(KeyCode _Key, bool _Held)
    {
        if (_Held && m_held.Add(_Key))
        {
            m_pendingDown.Add(_Key);
        }
        else if (!_Held && m_held.Remove(_Key))
        {
            m_pendingUp.Add(_Key);
        }
    }

    internal static void SetMouse(Vector3 _Position, bool _Held)
    {
        mousePosition = _Position;
        SetKey(KeyCode.Mouse0, _Held);
    }

    internal static void SetJoystickNames(string[] _Names) => m_joystickNames = _Names == null ? new string[0] : (string[])_Names.Clone();

    internal static void BeginFrame()
    {
        EndFrame();
        m_frameDown.UnionWith(m_pendingDown);
        m_frameUp.UnionWith(m_pendingUp);
        m_pendingDown.Clear();
        m_pendingUp.Clear();
    }

    internal static void EndFrame()
    {
        m_frameDown.Clear();
        m_frameUp.Clear();
    }

    internal static void Clear()
    {
        m_held.Clear();
        m_pendingDown.Clear();
        m_pendingUp.Clear();
        EndFrame();
        m_joystickNames = new string[0];
        mousePosition = Vector3.zero;
    }
}

/// <summary>The game clock: every frame lasts 0.02 s from the last reset.</summary>
public static class Time
{
    internal static double m_time;

    public static float deltaTime => 0.02f;
    public static float fixedDeltaTime => 0.02f;
    public static float time => (float)m_time;
    public static float timeSinceLevelLoad => (float)m_time;
    public static int frameCount { get; private set; }

    internal static void Advance()
    {
        frameCount++;
        m_time = frameCount * 0.02;
    }

    internal static void Clear()
    {
        frameCount = 0;
        m_time = 0.0;
    }
}
