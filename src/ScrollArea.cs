/*
 * Drags its own local Y with the mouse and lets it coast after release, clamped between
 * LowerOffset and UpperOffset. Each fixed step stores the latest drag as a velocity and applies
 * it, then brakes it harder the longer it coasts.
 */
using UnityEngine;

public class ScrollArea : JabUIObj
{
    public float LowerOffset = -5;
    public float UpperOffset = 5;

	private bool m_isFocused = false;
    private bool m_mouseDownLastFrame = false;
    private Vector3 m_velocityOnLetGo = Vector3.zero;
    private Vector3 m_currentVelocity = Vector3.zero;
    private float m_fAcceleratedStop = 0f;

    private Vector3 m_basePosition;
    private Vector3 m_mousePosOnDown;

    protected override void MouseDown(Vector3 _Position)
    {
        m_mousePosOnDown = _Position;
    }

    protected override void MouseUp()
    {
    }

    public void Offset(Vector3 dir)
    {
        LocalPosY += dir.y;
    }

    protected void FixedUpdate()
    {
        // On the press edge, the drag takes focus only if the first ray hits this collider. The
        // first delta is measured from the point MouseDown stored.
        if (Input.GetMouseButton(0) && m_mouseDownLastFrame == false)
        {
			RaycastHit hit;
			if (Physics.Raycast (ObjectCamera.ScreenPointToRay (Input.mousePosition), out hit, 1000000f) && hit.collider == (GetComponent<Collider> ()))
			{
                m_isFocused = true;
                m_velocityOnLetGo = hit.point - m_mousePosOnDown;
                m_mousePosOnDown = hit.point;

                m_fAcceleratedStop = 0f;
            }
        }

        RaycastHit rHit;
        if (Input.GetMouseButton(0) && m_isFocused == true && 
			Physics.Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition), out rHit, 1000000f) && rHit.collider == (GetComponent<Collider>()))
        {
            // While the button is held, the velocity is the change in hit point since the last
            // step, and braking is reset.
            m_velocityOnLetGo = rHit.point - m_mousePosOnDown;
            m_mousePosOnDown = rHit.point;

            m_fAcceleratedStop = 0f;
        }

        Offset(m_velocityOnLetGo);
        m_velocityOnLetGo = JabMath.LinearMoveTowardsDeltaTime(m_velocityOnLetGo, Vector3.zero, m_fAcceleratedStop * JabTime.Instance.FixedGameDeltaTime);
        // The braking strength climbs toward 5 at a rate scaled by the remaining vertical speed.
        // Each drag frame restarts the slowdown from zero.
        m_fAcceleratedStop = JabMath.MoveTowardsTimeDelta(m_fAcceleratedStop,5f, 5f * Mathf.Abs(m_velocityOnLetGo.y) * JabTime.Instance.FixedGameDeltaTime, 0.00001f);

        if (Input.GetMouseButton(0) == false)
            m_isFocused = false;

        

        // Hitting a bound zeroes the velocity. For example, LocalPosY 6 with UpperOffset 5 is set
        // to 5 and stops.
        if (LocalPosY > UpperOffset)
        {
            m_velocityOnLetGo = Vector3.zero;
            LocalPosY = UpperOffset;
        }
        else if (LocalPosY < LowerOffset)
        {
            m_velocityOnLetGo = Vector3.zero;
            LocalPosY = LowerOffset;
        }
        

        m_mouseDownLastFrame = Input.GetMouseButton(0);
    }

    protected void Awake()
    {
        m_basePosition = LocalPosition;
    }

}
