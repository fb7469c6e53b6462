/*
 * Snaps this object to the end of PreviousPath, at the world position of its last knot and facing
 * its end direction. Connected is raised whenever the linked shape changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ConnectPath : JabJect
{
    public delegate void OnConnect(ConnectPath _Path);
    public OnConnect Connected;

    public MegaShape PreviousPath;

    private MegaShape m_shape;
    private MegaShape m_previousConnectedPath;

    public MegaShape Shape
    {
        get
        {
            if (m_shape == null)
            {
                m_shape = GetComponent<MegaShape>();
            }
            return m_shape;
        }
    }

    protected void Update()
    {
        // Catches PreviousPath being edited from outside. The following Resynch sees no change, so
        // Connected fires only once.
        if (PreviousPath != m_previousConnectedPath)
        {
            ConnectTo(PreviousPath);
            Resynch();
        }
    }

    public void Resynch()
    {
        if (m_previousConnectedPath != null)
        {
            ConnectTo(m_previousConnectedPath);
        }
    }

    public void ConnectTo(MegaShape _Shape)
    {
        bool changed = false;
        if (m_previousConnectedPath != _Shape)
        {
            changed = true;
            PreviousPath = _Shape;
        }
        m_previousConnectedPath = _Shape;

        // A null shape clears the link without moving the object, though Connected still fires if
        // a link existed before.
        if (_Shape != null)
        {
            Position = m_previousConnectedPath.transform.TransformPoint(m_previousConnectedPath.GetKnotPos(0, m_previousConnectedPath.splines[0].knots.Count - 1));
            transform.forward = m_previousConnectedPath.FindForwardAtAlphaWorld(1f);
        }

        if (changed && Connected != null)
            Connected(this);
    }
}
