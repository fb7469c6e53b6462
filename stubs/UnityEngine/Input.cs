// Stand-in for the game engine's Input and Time: the mouse, keys and joysticks as the host sets them,
// and the fixed 0.02 s frame clock.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and buttons, numbered as the engine numbers them.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        JoystickButton0 = 330,
        JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10,
        JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15,
        JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    /// <summary>
    /// The input state the host set. A press or release shows as Down or Up during the next frame
    /// only.
    /// </summary>
    public static class Input
    {
        #region Fields
        static readonly HashSet<KeyCode> m_held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> m_pendingDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> m_pendingUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> m_frameDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> m_frameUp = new HashSet<KeyCode>();
        static string[] m_joystickNames = new string[0];
        #endregion

        public static Vector3 mousePosition { get; internal set; }

        #region Queries
        /// <summary>
        /// Button 0 is the left button (or a touch).
        /// </summary>
        public static bool GetMouseButton(int _Button) => m_held.Contains(MouseKey(_Button));
        public static bool GetMouseButtonDown(int _Button) => m_frameDown.Contains(MouseKey(_Button));
        public static bool GetMouseButtonUp(int _Button) => m_frameUp.Contains(MouseKey(_Button));
        public static bool GetKey(KeyCode _Key) => m_held.Contains(_Key);
        public static bool GetKeyDown(KeyCode _Key) => m_frameDown.Contains(_Key);
        public static bool GetKeyUp(KeyCode _Key) => m_frameUp.Contains(_Key);

        public static string[] GetJoystickNames()
        {
            return (string[])m_joystickNames.Clone();
        }

        static KeyCode MouseKey(int _Button)
        {
            return KeyCode.Mouse0 + _Button;
        }
        #endregion

        #region Host side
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

        internal static void SetJoystickNames(string[] _Names)
        {
            m_joystickNames = _Names == null ? new string[0] : (string[])_Names.Clone();
        }

        /// <summary>
        /// Presses and releases since the last frame become this frame's Down and Up.
        /// </summary>
        internal static void BeginFrame()
        {
            m_frameDown.Clear();
            m_frameUp.Clear();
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
        #endregion
    }

    /// <summary>
    /// The game clock: every frame lasts 0.02 s, and time counts frames since the last reset.
    /// </summary>
    public static class Time
    {
        #region Fields
        internal const float m_step = 0.02f;
        internal static double m_time;
        #endregion

        public static float deltaTime => m_step;
        public static float fixedDeltaTime => m_step;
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
}
