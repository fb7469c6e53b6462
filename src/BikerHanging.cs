/*
 * Gives each hanging biker a random facing and drop length, then switches its puppet hierarchy on.
 */
using UnityEngine;

public class BikerHanging : JabJect
{
    protected void Start()
    {
        transform.Rotate(Vector3.up, JabMath.RandomFloatInRange(0.0f, 180.0f));
        Transform Puppet = transform.GetChild(0).GetChild(0);
        // The puppet is the first grandchild, lowered by 1 to 3 units so hanging bikers don't all
        // share one height.
        Puppet.localPosition = Vector3.up * JabMath.RandomFloatInRange(-1.0f, -3.0f);
        transform.GetChild(0).gameObject.SetActiveRecursively(true);
    }

}
