// Stand-in for the game engine's player loop: the one entry a run uses to advance frames, set input
// and screen size, and clear the world. No script calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives the world the way the engine would. Each Frame: Start for scripts not yet started,
    /// FixedUpdate, the rigid body step, Update, animation time, coroutines, then the frame's
    /// Destroy calls. A frame lasts 0.02 s of game time.
    /// </summary>
    public static class EngineHost
    {
        #region World
        /// <summary>
        /// The live GameObjects, in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => World.Objects.AsReadOnly();

        /// <summary>
        /// Exceptions thrown by scripts since the last Reset; each was also printed, and the frame
        /// went on, as in the engine.
        /// </summary>
        public static IReadOnlyList<Exception> Errors => World.Errors.AsReadOnly();

        /// <summary>
        /// Destroys every object now (OnDestroy runs), drops queued destroys and coroutines, clears
        /// input, sets time to 0 and the screen to 800 x 480, and reseeds Random.
        /// </summary>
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
        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();

            StartPending();
            foreach (MonoBehaviour behaviour in World.SnapshotBehaviours())
            {
                RunMessage(behaviour, "FixedUpdate");
            }
            Physics.Step(Time.fixedDeltaTime);

            StartPending();
            foreach (MonoBehaviour behaviour in World.SnapshotBehaviours())
            {
                RunMessage(behaviour, "Update");
            }
            foreach (Animation animation in World.SnapshotComponents<Animation>())
            {
                if (animation.IsAlive && animation.isActiveAndEnabled)
                {
                    animation.Advance(Time.deltaTime);
                }
            }

            World.StepCoroutines();
            World.FlushDestroys();
            Input.EndFrame();
        }

        /// <summary>
        /// Runs frames for _Seconds of game time (rounded to whole frames).
        /// </summary>
        public static void Run(float _Seconds)
        {
            int frames = (int)Math.Round(_Seconds / Time.deltaTime);
            for (int frame = 0; frame < frames; frame++)
            {
                Frame();
            }
        }

        static void StartPending()
        {
            foreach (MonoBehaviour behaviour in World.SnapshotBehaviours())
            {
                World.EnsureStarted(behaviour);
            }
        }

        /// <summary>
        /// FixedUpdate or Update for an enabled script on an active object, after its Start.
        /// </summary>
        static void RunMessage(MonoBehaviour _Behaviour, string _Name)
        {
            if (World.IsRunning(_Behaviour))
            {
                World.EnsureStarted(_Behaviour);
                if (World.IsRunning(_Behaviour))
                {
                    World.Call(_Behaviour, _Name);
                }
            }
        }
        #endregion

        #region Input and screen
        public static void SetScreen(int _Width, int _Height)
        {
            Screen.width = _Width;
            Screen.height = _Height;
        }

        /// <summary>
        /// Moves the pointer and holds or releases mouse button 0 (a touch).
        /// </summary>
        public static void SetMouse(Vector3 _Position, bool _Held)
        {
            Input.SetMouse(_Position, _Held);
        }

        public static void SetKey(KeyCode _Key, bool _Held)
        {
            Input.SetKey(_Key, _Held);
        }

        public static void SetJoystickNames(params string[] _Names)
        {
            Input.SetJoystickNames(_Names);
        }
        #endregion

        #region Saved values
        /// <summary>
        /// The PlayerPrefs file; changing it makes the next read load the new file.
        /// </summary>
        public static string PrefsPath
        {
            get { return PlayerPrefs.FilePath; }
            set { PlayerPrefs.FilePath = value; }
        }

        /// <summary>
        /// Forgets every saved value and deletes the file.
        /// </summary>
        public static void ClearPrefs()
        {
            PlayerPrefs.ClearFile();
        }

        /// <summary>
        /// Forgets the values in memory so that the next read loads the file, as a new run would.
        /// </summary>
        public static void ReloadPrefs()
        {
            PlayerPrefs.Forget();
        }
        #endregion
    }
}
