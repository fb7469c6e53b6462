/*
 * Flings a severed body part along with the bike. Start gives it the player's forward orbit speed,
 * a random sideways push of up to 10, an upward speed of 2 to 14 and a random spin. It is
 * destroyed after 10 seconds of game time, when it is more than 30 units from the player or below
 * a height of -50, or when the bike hits it. A bike hit also leaves a blood effect and calls
 * BloodyLense.AddBlood.
 */
using UnityEngine;

public class ZombieBodyPart : RoadProp 
{
	//$$ start static
	#region Static variables and functions

	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	#endregion
	
	//$$ start overridable
	#region Overrides
	
	protected override void Start()
	{
		base.Start();
		// Forward speed follows BikeForward's forward axis; the sideways push follows its right
		// axis.
		Vector3 vel = JabSingleton<Player>.Instance.BikeForward.forward * JabSingleton<Player>.Instance.Orbit.Speed;
		vel += JabSingleton<Player>.Instance.BikeForward.right * JabMath.RandomFloatInRange(-10.0f, 10.0f);
		vel.y += JabMath.RandomFloatInRange(2.0f, 14.0f);
		GetComponent<Rigidbody>().velocity = vel;
		GetComponent<Rigidbody>().angularVelocity = JabMath.RandomVectorInRange(-13.0f, 13.0f);
	}
	
	private void OnTriggerEnter(Collider _Col)
	{
	}
	
	protected override void Update()
	{
		base.Update();
		m_lifeTimer -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		if((Position - JabSingleton<Player>.Instance.Position).magnitude > 30.0f || 
			PosY < -50.0f || m_lifeTimer < 0.0f)
		{
			Destroy(gameObject);
		}
	}
	
	protected virtual void OnCollisionEnter(Collision _Col)
	{
		if(_Col.collider.name == "Bike")
		{
			GameObject blood = (GameObject) Instantiate(BloodEffect, Position, Quaternion.identity);
			blood.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
			JabSingleton<BloodyLense>.Instance.AddBlood();
			Destroy(gameObject);
		}
	}
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	private float m_lifeTimer = 10.0f;
	public GameObject BloodEffect;
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Component references
	#endregion
}
