/*
 * Gives every derived script direct get and set access to its transform's world and local
 * position, forward direction and local scale, with single-axis accessors that change one
 * component and leave the others as they are.
 */
using UnityEngine;

/// <summary>
/// Base behaviour of the project: shorthand properties onto its transform and the event delegate
/// that scripts raise to each other.
/// </summary>
public class JabJect : MonoBehaviour
{
    #region Events
    /// <summary>
    /// Listeners get the raising script and an untyped payload that they must cast themselves.
    /// </summary>
    public delegate void EventOccured(JabJect _Sender, object _Data);
    #endregion

    #region Properties
    public Vector3 Position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Vector3 LocalPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public Vector3 Forward
    {
        get { return transform.forward; }
        // Setting it turns the whole transform so that its forward axis points along the value.
        set { transform.forward = value; }
    }

    public Vector3 LocalScale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public float PosY
    {
        get { return transform.position.y; }
        set
        {
            // transform.position returns a copy because Vector3 is a struct, so the changed copy
            // must be assigned back or the transform would not move.
            Vector3 pos = transform.position;
            pos.y = value;
            transform.position = pos;
        }
    }

    public float LocalPosX
    {
        get { return transform.localPosition.x; }
        set
        {
            Vector3 pos = transform.localPosition;
            pos.x = value;
            transform.localPosition = pos;
        }
    }

    public float LocalPosY
    {
        get { return transform.localPosition.y; }
        set
        {
            Vector3 pos = transform.localPosition;
            pos.y = value;
            transform.localPosition = pos;
        }
    }

    public float LocalPosZ
    {
        get { return transform.localPosition.z; }
        set
        {
            Vector3 pos = transform.localPosition;
            pos.z = value;
            transform.localPosition = pos;
        }
    }

    /// <summary>
    /// This is local scale, relative to the parent, and setting it keeps y and z.
    /// </summary>
    public float ScaleX
    {
        get { return transform.localScale.x; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.x = value;
            transform.localScale = scale;
        }
    }

    public float ScaleY
    {
        get { return transform.localScale.y; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.y = value;
            transform.localScale = scale;
        }
    }
    #endregion
}
