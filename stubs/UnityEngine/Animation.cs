// Stand-in for the game engine's legacy Animation: named clips with lengths whose time runs while one
// plays. Nothing moves; the clip states are what scripts see.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The playing state of one clip.
    /// </summary>
    public class AnimationState
    {
        internal AnimationState(string _Name, float _Length)
        {
            name = _Name;
            length = _Length;
        }

        #region Properties
        public string name { get; }
        public float length { get; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }

        /// <summary>
        /// Whether the clip is playing.
        /// </summary>
        public bool enabled { get; set; }
        #endregion
    }

    /// <summary>
    /// Plays one clip at a time; the host adds the clips. A clip's time runs by its speed while the
    /// component is enabled, and a clip that reaches its end stops and rewinds.
    /// </summary>
    public class Animation : Behaviour
    {
        #region Fields
        readonly List<AnimationState> m_states = new List<AnimationState>();
        #endregion

        #region Clips
        /// <summary>
        /// Adds a clip of that name and length; the first one added is the default clip.
        /// </summary>
        public void AddClip(string _Name, float _Length)
        {
            if (this[_Name] == null)
            {
                m_states.Add(new AnimationState(_Name, _Length));
            }
        }

        /// <summary>
        /// The state of the clip of that name, or null when there is none.
        /// </summary>
        public AnimationState this[string _Name]
        {
            get
            {
                foreach (AnimationState state in m_states)
                {
                    if (state.name == _Name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Playing
        public bool isPlaying => m_states.Exists(_State => _State.enabled);

        public bool IsPlaying(string _Name)
        {
            AnimationState state = this[_Name];
            return state != null && state.enabled;
        }

        /// <summary>
        /// Plays the default clip.
        /// </summary>
        public bool Play()
        {
            return m_states.Count > 0 && Play(m_states[0].name);
        }

        /// <summary>
        /// Makes that clip the playing one, from its current time; false for an unknown name.
        /// </summary>
        public bool Play(string _Name)
        {
            AnimationState chosen = this[_Name];
            if (chosen == null)
            {
                return false;
            }
            foreach (AnimationState state in m_states)
            {
                state.enabled = ReferenceEquals(state, chosen);
            }
            return true;
        }

        /// <summary>
        /// Here the same as Play: there is no blending.
        /// </summary>
        public void CrossFade(string _Name)
        {
            Play(_Name);
        }

        public void CrossFade(string _Name, float _FadeLength)
        {
            Play(_Name);
        }

        /// <summary>
        /// Stops every clip and rewinds it.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState state in m_states)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        /// <summary>
        /// Advances the playing clip by speed x _DeltaTime; at its end it stops and rewinds.
        /// </summary>
        internal void Advance(float _DeltaTime)
        {
            foreach (AnimationState state in m_states)
            {
                if (!state.enabled)
                {
                    continue;
                }
                state.time += state.speed * _DeltaTime;
                if (state.time >= state.length)
                {
                    state.enabled = false;
                    state.time = 0f;
                }
            }
        }
        #endregion

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            base.CopyFrom(_Original, _Map);
            foreach (AnimationState original in ((Animation)_Original).m_states)
            {
                AnimationState copy = new AnimationState(original.name, original.length);
                copy.speed = original.speed;
                copy.time = original.time;
                copy.enabled = original.enabled;
                m_states.Add(copy);
            }
        }
    }
}
