/*
 * Marker that follows an enemy object and is visible only while the shotgun could hit it. Firing
 * while it is visible calls ShotgunHit on the target's Enemy and removes the marker.
 * ShotgunTargetManager creates it and sets Target and LocalOffset. Start subscribes to
 * ShotgunArm's fire event, Update attaches it to the target, and FixedUpdate decides visibility
 * and turns it to face the camera.
 */
using UnityEngine;

public class ShotgunTarget : JabJect 
{
	public GameObject Target;
	public Vector3 LocalOffset = Vector3.zero;
	
	private bool m_tapped = false;
	
	public JabJect.EventOccured OnTap;
	
	protected void Update()
	{
		// Parents the marker to the target only while it has no parent; after that it moves with
		// the target as a child.
		if(transform.parent == null)
		{
			transform.parent = Target.transform;
			transform.localPosition = LocalOffset;
		}
	}
	
	private void ShotGunFired(JabJect j, object o)
	{
		// Renderer visibility, set in FixedUpdate, serves as the hit test: a hidden marker ignores
		// shots.
		if(GetComponent<Renderer>().enabled && Target.GetComponent<Enemy>() != null)
		{
			Target.GetComponent<Enemy>().ShotgunHit();
			GameObject.Destroy(gameObject);
		}
		
		
	}
	
	// Use this for initialization
	protected void Start () 
	{
		JabSingleton<ShotgunArm>.Instance.ShotGunFired += ShotGunFired;
		
		transform.localPosition = LocalOffset;
	}
	
	void OnDestroy()
	{
		if(JabSingleton<ShotgunArm>.IsAlive)
		{
			JabSingleton<ShotgunArm>.Instance.ShotGunFired -= ShotGunFired;
		}
	}
	
	protected void FixedUpdate () 
	{

		Vector3 toUse = Target.transform.position - JabSingleton<Player>.Instance.Position;
		toUse.Normalize();
		if(JabSingleton<ShotgunArm>.Instance.Ammo <= 0)
		{
			GetComponent<Renderer>().enabled = false;
		}
		else if(Vector3.Dot(toUse, -JabSingleton<Player>.Instance.Bike.transform.forward) < JabMath.LinearInterpolate(0.99f, 0.95f, JabSingleton<ShotgunTargetManager>.Instance.UpgradeProp) 
			|| (Position - JabSingleton<Player>.Instance.Position).magnitude > JabMath.LinearInterpolate(20.0f, 40.0f, JabSingleton<ShotgunTargetManager>.Instance.UpgradeProp))
		{
			GetComponent<Renderer>().enabled = false;
		}
		else
		{
			GetComponent<Renderer>().enabled = true;
		}
		
		if(GetComponent<Renderer>().enabled)
		{
			// Points the marker's forward axis from the marker toward the game camera.
			transform.forward = JabSingleton<GameCam>.Instance.Position - Position;
		}
		
	}
}
