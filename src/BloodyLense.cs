/*
 * Sizes this object to span its parent camera's view and scatters blood prefabs over it. AddBlood
 * clones a random Splatter under this object, either at a given point or at a random point inside
 * this object's renderer bounds.
 */
using UnityEngine;

public class BloodyLense : JabSingleton<BloodyLense> {
    public Camera ObjectCamera;
    public Splatter[] Bloods;
    
    public Transform SafeScale;
    public Vector3 TargetCamera
    {
        get
        {
            return transform.parent.position;
        }
    }
	// Use this for initialization
	protected void Start () {
        Camera ThisCam = transform.parent.GetComponent<Camera>();
        if (JabSingleton<GameCam>.IsAlive == true) {
            ThisCam.fieldOfView = JabSingleton<GameCam>.Instance.GetComponent<Camera>().fieldOfView;
        }
        // Screen corners projected 1 unit in front of the camera give the visible width and height
        // at that depth, which become the X and Y scale.
        Vector3 min = ThisCam.ScreenToWorldPoint(new Vector3(0, 0, 1));
        Vector3 max = ThisCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
        ScaleX = (max.x - min.x);
        ScaleY = (max.y - min.y);
	}
	
    public void CreateStreak(Vector3 _Pos)
    {
    }

    public void AddBlood(Vector3 _Pos)
    {
        
        tk2dSprite New = ((GameObject)Instantiate(Bloods[JabMath.RandomIntInRange(0, Bloods.Length)].gameObject)).GetComponent<tk2dSprite>();
        New.transform.parent = transform;
        New.transform.forward = JabSingleton<GameCam>.Instance.Position - Position;
        New.transform.position = _Pos;                
    }

    public void AddBlood()
    {
        Vector3 EntitySize = GetComponent<Renderer>().bounds.size;
        // Dividing world bounds by the local scale gives local units, because TransformPoint
        // reapplies the scale. For example, width 10 at scale 2 gives 5, so x falls within ±2.5
        // local, which is ±5 in world space: the full width.
        EntitySize.x /= LocalScale.x;
        EntitySize.y /= LocalScale.y;
        AddBlood(transform.TransformPoint(new Vector3(JabMath.RandomFloatInRange(-EntitySize.x, EntitySize.x) / 2,
        JabMath.RandomFloatInRange(-EntitySize.y, EntitySize.y) / 2, 0)));
    }
}
