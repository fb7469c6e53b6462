// Stand-in for the game engine's legacy Animation: named clips whose time runs while one plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>The playing state of one clip.</summary>
public class AnimationState
{
    internal AnimationState(string _Name, float _Length) => (name, length) = (_Name, _Length);

    public string name { get; }
    public float length { get; }
    public float speed { get; set; } = 1f;
    public float time { get; set; }

    /// <summary>Whether the clip is playing.</summary>
    public bool enabled { get; set; }
}

/// <summary>Plays one clip at a time; a clip at its end stops and rewinds.</summary>
public class Animation : Behaviour
{
    readonly List<AnimationState> m_states = new();

    /// <summary>Adds a clip; the first one added is the default clip.</summary>
    public void AddClip(string _Name, float _Length)
    {
        if (this[_Name] == null)
        {
            m_states.Add(new AnimationState(_Name, _Length));
        }
    }

    /// <summary>The clip of that name, or null.</summary>
    public AnimationState this[string _Name] => m_states.FirstOrDefault(_State => _State.name == _Name);

    public bool isPlaying => m_states.Exists(_State => _State.enabled);
    public bool IsPlaying(string _Name) => this[_Name]?.enabled == true;

    public bool Play() => m_states.Count > 0 && Play(m_states[0].name);

    /// <summary>Plays that clip from its current time; false for an unknown name.</summary>
    public bool Play(string _Name)
    {
        AnimationState chosen = this[_Name];
        if (chosen == null)
        {
            return false;
        }
        m_states.ForEach(_State => _State.enabled = ReferenceEquals(_State, chosen));
        return true;
    }

    /// <summary>As Play: there is no blending.</summary>
    public void CrossFade(string _Name) => Play(_Name);
    public void CrossFade(string _Name, float _FadeLength) => Play(_Name);

    internal void Advance(float _DeltaTime)
    {
        foreach (AnimationState state in m_states.Where(_State => _State.enabled))
        {
            state.time += state.speed * _DeltaTime;
            if (state.time >= state.length)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }
    }

    internal override void CopyFrom(Component _Original, Func<Object, Object> _Map)
    {
        base.CopyFrom(_Original, _Map);
        foreach (AnimationState original in ((Animation)_Original).m_states)
        {
            m_states.Add(new AnimationState(original.name, original.length) { speed = original.speed, time = original.time, enabled = original.enabled });
        }
    }
}
