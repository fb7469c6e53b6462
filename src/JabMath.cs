using UnityEngine;

/// <summary>
/// Interpolation, moves towards a target and random ranges shared by the scripts. The moves that
/// take a speed run on game time, so they stop while the game is paused.
/// </summary>
public static class JabMath
{
    public const float PI = Mathf.PI;

    #region Interpolation
    /// <summary>
    /// _A at 0, _B at 1.
    /// </summary>
    public static float LinearInterpolate(float _A, float _B, float _T)
    {
        return _A + (_B - _A) * _T;
    }

    public static Vector3 LinearInterpolate(Vector3 _A, Vector3 _B, float _T)
    {
        return _A + (_B - _A) * _T;
    }
    #endregion

    #region Moves
    /// <summary>
    /// Moves at most _Speed x game delta time, landing exactly on the target.
    /// </summary>
    public static float LinearMoveTowards(float _Current, float _Target, float _Speed)
    {
        return LinearMoveTowardsDeltaTime(_Current, _Target, _Speed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
    }

    public static Vector3 LinearMoveTowards(Vector3 _Current, Vector3 _Target, float _Speed)
    {
        return LinearMoveTowardsDeltaTime(_Current, _Target, _Speed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
    }

    /// <summary>
    /// Moves at most _Step, landing exactly on the target.
    /// </summary>
    public static float LinearMoveTowardsDeltaTime(float _Current, float _Target, float _Step)
    {
        if (Mathf.Abs(_Target - _Current) <= _Step)
        {
            return _Target;
        }
        return _Current + Mathf.Sign(_Target - _Current) * _Step;
    }

    public static Vector3 LinearMoveTowardsDeltaTime(Vector3 _Current, Vector3 _Target, float _Step)
    {
        Vector3 toTarget = _Target - _Current;
        float distance = toTarget.magnitude;
        if (distance <= _Step)
        {
            return _Target;
        }
        return _Current + toTarget / distance * _Step;
    }

    /// <summary>
    /// Eases by _Rate x game delta time of the remaining gap, snapping to the target within
    /// _Epsilon.
    /// </summary>
    public static float MoveTowards(float _Current, float _Target, float _Rate, float _Epsilon)
    {
        return MoveTowardsTimeDelta(_Current, _Target, _Rate * JabSingleton<JabTime>.Instance.TimeGameDeltaTime, _Epsilon);
    }

    /// <summary>
    /// Eases by _Factor of the remaining gap, snapping to the target within _Epsilon.
    /// </summary>
    public static float MoveTowardsTimeDelta(float _Current, float _Target, float _Factor, float _Epsilon)
    {
        float moved = _Current + (_Target - _Current) * Mathf.Clamp01(_Factor);
        if (Mathf.Abs(_Target - moved) < _Epsilon)
        {
            return _Target;
        }
        return moved;
    }
    #endregion

    #region Random
    /// <summary>
    /// _Max is excluded; an empty range gives -1.
    /// </summary>
    public static int RandomIntInRange(int _Min, int _Max)
    {
        if (_Max <= _Min)
        {
            return -1;
        }
        return Random.Range(_Min, _Max);
    }

    public static float RandomFloatInRange(float _Min, float _Max)
    {
        return Random.Range(_Min, _Max);
    }

    /// <summary>
    /// Each axis drawn on its own.
    /// </summary>
    public static Vector3 RandomVectorInRange(float _Min, float _Max)
    {
        return new Vector3(Random.Range(_Min, _Max), Random.Range(_Min, _Max), Random.Range(_Min, _Max));
    }

    public static float RoundToNearest(float _Value, float _Step)
    {
        return Mathf.Round(_Value / _Step) * _Step;
    }
    #endregion
}
