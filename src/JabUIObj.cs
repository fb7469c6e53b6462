using UnityEngine;

/// <summary>
/// Clickable object seen through ObjectCamera: a press on its own collider raises ClickedDelegate,
/// and the release that follows raises ReleasedDelegate when it is over the collider too.
/// </summary>
public class JabUIObj : JabJect
{
    #region Fields
    public Camera ObjectCamera;
    private bool m_pressed = false;
    #endregion

    #region Events
    public delegate void UIDelegate(JabUIObj _Obj);
    public UIDelegate ClickedDelegate;
    public UIDelegate ReleasedDelegate;
    #endregion

    #region Unity overrides
    protected virtual void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && RayHitsCollider(out hit))
        {
            m_pressed = true;
            MouseDown(hit.point);
            if (ClickedDelegate != null)
            {
                ClickedDelegate(this);
            }
        }
        if (m_pressed && Input.GetMouseButtonUp(0))
        {
            m_pressed = false;
            MouseUp();
            if (RayHitsCollider(out hit) && ReleasedDelegate != null)
            {
                ReleasedDelegate(this);
            }
        }
    }
    #endregion

    #region Overrides
    protected virtual void MouseDown(Vector3 _Position)
    {
    }

    protected virtual void MouseUp()
    {
    }
    #endregion

    /// <summary>
    /// Rays the mouse through ObjectCamera at this object's own enabled collider.
    /// </summary>
    private bool RayHitsCollider(out RaycastHit _Hit)
    {
        _Hit = new RaycastHit();
        Collider col = GetComponent<Collider>();
        if (ObjectCamera == null || col == null || !col.enabled)
        {
            return false;
        }
        return col.Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition), out _Hit, 1000000f);
    }
}
