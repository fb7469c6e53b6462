/*
 * Puts a new pivot at the shape's first knot and parents the shape under it. It then moves the
 * pivot to the object's old position, turned to face opposite its old forward.
 */
using UnityEngine;

public class CentralizeFirstKnotPos : JabJect
{
    // Use this for initialization
    protected void Start()
    {
        Vector3 pos = Position;
        Vector3 forward = transform.forward;
        MegaShape shape = transform.GetComponent<MegaShape>();
        Vector3 firstPos = shape.GetKnotPos(0,0);

        GameObject obj = new GameObject();
        obj.transform.position = transform.TransformPoint(firstPos);
        transform.parent = obj.transform;

        obj.transform.position = pos;
        obj.transform.forward = -forward;
	}
}
