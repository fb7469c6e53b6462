/*
 * Puts a grabbing arm on the road. It lies still until the player comes within 40 units, then
 * swings, and it crashes the player on contact unless the player is charging or invincible. Start
 * freezes grab1 just past its first frame at speed zero, and Update treats that zero speed as "not
 * yet triggered." Once triggered, it starts grab1 plus a coroutine that crossfades to
 * grab2pingpong halfway through it. Any game reset destroys the arm.
 */
using UnityEngine;
using System.Collections;

public class ZombieArm : Enemy 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected override void Start()
	{
		GetComponent<Animation>().Play("grab1");
		GetComponent<Animation>()["grab1"].time = 0.000001f;
		GetComponent<Animation>()["grab1"].speed = 0.0f;
		
		JabSingleton<GameManager>.Instance.OnGameReset += GameReset;
		
		// Contact reaches TriggerEnter both from each JabParentCollisionInform collider and from
		// this object's own trigger, which passes null for _Me.
		foreach(JabParentCollisionInform col in Colliders)
		{
			col.TriggerEntered += TriggerEnter;
		}
	}
	
	protected void GameReset(JabJect j, object o)
	{
		Destroy(gameObject);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if(JabSingleton<GameManager>.IsAlive)
		{
			JabSingleton<GameManager>.Instance.OnGameReset -= GameReset;
		}
	}
	
	private void TriggerEnter(Collider _Col, JabParentCollisionInform _Me)
	{
		if(!JabSingleton<Player>.Instance.IsCharging && !JabSingleton<Player>.Instance.IsInvincible &&
			_Col.GetComponent<Player>())
		{
			// The crash direction is the vector from the player to the arm.
			JabSingleton<Player>.Instance.Crash(Position - JabSingleton<Player>.Instance.Position);
		}
	}
	
	protected void OnTriggerEnter(Collider _Col)
	{
		TriggerEnter(_Col, null);
	}
	#endregion
	#region Enemy overrides
	
	IEnumerator ContinueSwing()
	{
		yield return new WaitForSeconds(GetComponent<Animation>()["grab1"].length * 0.5f);
		GetComponent<Animation>().CrossFade("grab2pingpong");
	}
	
	protected override void Update()
	{
		base.Update();
		if((Position - JabSingleton<Player>.Instance.Position).magnitude < 40.0f && GetComponent<Animation>()["grab1"].speed == 0.0f)
		{
			if(!GetComponent<Animation>().isPlaying)
			{
				GetComponent<Animation>().Play();
			}
			// Setting the speed to 1 both plays the clip and stops this branch from running again.
			GetComponent<Animation>()["grab1"].speed = 1.0f;
			StartCoroutine(ContinueSwing());
		}
	}
	
	public override void Place(PathOrbiter _Orbiter)
	{
		base.Place(_Orbiter);
		PosY += 30.0f;
		JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.00001f);
		transform.Rotate(Vector3.up * Random.Range(0.0f, 360.0f));
	}
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	public JabParentCollisionInform[] Colliders;
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Component Referneces
	#endregion
}
