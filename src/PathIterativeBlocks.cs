using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lanes taken on the road: a lane is a whole number of LaneWidth units sideways from the path, and
/// a block holds its lane for BlockLength units either side of its point along the path.
/// </summary>
public class PathIterativeBlocks : JabSingleton<PathIterativeBlocks>
{
    /// <summary>
    /// One taken lane at one point of a path.
    /// </summary>
    public class NavBlock
    {
        public Vector3 Position;
        public ConnectPath Path;
        public float Alpha;
        public int Lane;
    }

    #region Fields
    public const float LaneWidth = 1.0f;
    public const float BlockLength = 10.0f;
    public List<NavBlock> Blocks = new List<NavBlock>();
    #endregion

    public NavBlock AddBlock(ConnectPath _Path, float _Alpha, int _Lane)
    {
        Vector3 forward;
        return AddBlock(_Path, _Alpha, _Lane, out forward);
    }

    /// <summary>
    /// Takes lane _Lane of _Path at _Alpha, or returns null when a block on that path already holds
    /// that lane within BlockLength; _Forward is the path's direction there.
    /// </summary>
    public NavBlock AddBlock(ConnectPath _Path, float _Alpha, int _Lane, out Vector3 _Forward)
    {
        MegaShape shape = _Path.Shape;
        _Forward = shape.FindForwardAtAlphaWorld(_Alpha);
        float length = shape.CalcLengthOnce;
        foreach (NavBlock block in Blocks)
        {
            if (block.Path == _Path && block.Lane == _Lane && Mathf.Abs(block.Alpha - _Alpha) * length < BlockLength)
            {
                return null;
            }
        }

        NavBlock newBlock = new NavBlock();
        newBlock.Path = _Path;
        newBlock.Alpha = _Alpha;
        newBlock.Lane = _Lane;
        Vector3 side = Vector3.Cross(Vector3.up, _Forward).normalized;
        newBlock.Position = shape.FindPositionAtAlphaWorld(_Alpha) + side * (_Lane * LaneWidth);
        Blocks.Add(newBlock);
        return newBlock;
    }

    public void RemoveBlock(NavBlock _Block)
    {
        Blocks.Remove(_Block);
    }
}
