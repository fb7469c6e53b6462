// Stand-in for the game engine's audio: clips with lengths and a source that "plays" them for that
// long in game time. No sound is made.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A sound of a given length in seconds; the host makes them.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string _Name, float _Length)
        {
            name = _Name;
            length = _Length;
        }

        public float length { get; }

        internal override Object CloneAsset()
        {
            return new AudioClip(name + "(Clone)", length);
        }
    }

    /// <summary>
    /// Plays clips: isPlaying stays true until the last clip played has had its length of game
    /// time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        #region Fields
        double m_playingUntil = double.NegativeInfinity;
        #endregion

        #region Properties
        public AudioClip clip { get; set; }
        public bool isPlaying => Time.m_time < m_playingUntil;
        #endregion

        #region Playing
        public void Play()
        {
            if (clip != null)
            {
                StartClip(clip);
            }
        }

        public void PlayOneShot(AudioClip _Clip)
        {
            if (_Clip != null)
            {
                StartClip(_Clip);
            }
        }

        public void Stop()
        {
            m_playingUntil = double.NegativeInfinity;
        }

        void StartClip(AudioClip _Clip)
        {
            m_playingUntil = Math.Max(m_playingUntil, Time.m_time + _Clip.length);
        }
        #endregion

        internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
        {
            base.CopyFrom(_Original, _Map);
            AudioSource original = (AudioSource)_Original;
            clip = original.clip == null ? null : (AudioClip)_Map(original.clip);
        }
    }
}
