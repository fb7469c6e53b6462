// Stand-in for the game engine's audio: clips that "play" for their length in game time, silently.
using System;

namespace UnityEngine;

/// <summary>A sound of a given length in seconds; the host makes them.</summary>
public class AudioClip : Object
{
    public AudioClip(string _Name, float _Length) => (name, length) = (_Name, _Length);

    public float length { get; }

    internal override Object CloneAsset() => new AudioClip(name + "(Clone)", length);
}

/// <summary>isPlaying stays true until the last clip played has had its length of game time.</summary>
public class AudioSource : Behaviour
{
    double m_playingUntil = double.NegativeInfinity;

    public AudioClip clip { get; set; }
    public bool isPlaying => Time.m_time < m_playingUntil;

    public void Play() => PlayOneShot(clip);

    public void PlayOneShot(AudioClip _Clip)
    {
        if (_Clip != null)
        {
            m_playingUntil = Math.Max(m_playingUntil, Time.m_time + _Clip.length);
        }
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        base.CopyFrom(_Original, _Map);
        AudioClip original = ((AudioSource)_Original).clip;
        clip = original == null ? null : (AudioClip)_Map(original);
    }
}
