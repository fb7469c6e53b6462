/*
 * Runs one roadside zombie from spawn to death. Start may discard it at once; otherwise it
 * registers a shotgun target, picks a male or female model with its animation setup and faces it
 * in a random direction. It dies in one of three ways: a bike or Player-layer collision plays the
 * death clip and destroys it near the clip's end, a shotgun hit leaves gibs, cash and blood, and a
 * nearby explosion leaves blood and gibs. m_isDying keeps these paths from overlapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie : Enemy 
{
	//$$ start static
	#region Static variables and functions
	private static int NumZombies = 0;
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected void OnCollisionEnter(Collision _Col)
	{
		if(_Col.collider.name == "Bike" || 
			_Col.collider.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			// Both the playing death clip and m_isDying are checked, so a second contact during
			// the fall does nothing.
			if(!m_zombieAnim.IsPlaying("death") && !m_isDying)
			{
				GetComponent<AudioSource>().PlayOneShot(Hit);
				m_isDying = true;
				// Start may have disabled the Animation, so it is switched back on for the death
				// clip.
				m_zombieAnim.enabled = true;
				m_zombieAnim.CrossFade("death");
				// Forward becomes the direction from the player to the zombie.
				transform.forward = -(JabSingleton<Player>.Instance.Position - Position);
				// Destroying at 95% of the clip length removes the body just before the clip's
				// last frame.
				StartCoroutine(DoneDying(m_zombieAnim["death"].length * 0.95f));
				
				JabSingleton<BloodyLense>.Instance.AddBlood();
				JabSingleton<Player>.Instance.ZombieHit();
			}
		}
		else
		{
		}
	} 
	#endregion
	#region Enemy overrides
	
	public override void ShotgunHit()
	{
		if(!m_isDying)
		{
			// base.ShotgunHit clears ValidToAimAt, so the zombie stops being aimed at.
			base.ShotgunHit();
			CreateGibs();
			CashWad cw = ((GameObject) Instantiate(Cash.gameObject, Position, Quaternion.identity)).GetComponent<CashWad>();
			cw.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
			cw.PosY += 1;
			Destroy(GetComponent<Rigidbody>());
			m_isDying = true;
			m_zombieAnim.CrossFade("death");
			transform.forward = -(JabSingleton<Player>.Instance.Position - Position);
			StartCoroutine(DoneDying(m_zombieAnim["death"].length * 0.95f));
			
			GameObject blood = (GameObject) Instantiate(Blood);
			// The collider is disabled only once its centre has placed the blood, as a disabled
			// collider has empty bounds.
			blood.transform.position = GetComponent<Collider>().bounds.center;
			GetComponent<Collider>().enabled = false;
			JabSingleton<GameSettings>.Instance.NumZombiesKilled += 1;
			
			Destroy(gameObject); 	
		}
		
	}
	
	public override void ExplosionInVicinity(Vector3 _ExplosionPosition, float _ExplosionForce, float _ExplosionRadius)
	{
		// m_exploded stops overlapping explosions, and m_isDying a zombie already dying from a bike or
		// shotgun hit, from spawning gibs and blood again.
		if(m_exploded || m_isDying)
		{
			return;
		}
		m_exploded = true;
		CreateStreaks();
		m_isDying = true;
		
		GameObject blood = (GameObject) Instantiate(Blood);
		blood.transform.position = GetComponent<Collider>().bounds.center;
		// Blood and gibs take the zombie's own parent, so they outlive the zombie.
		blood.transform.parent = transform.parent;
		
		CreateGibs();
		JabSingleton<BloodyLense>.Instance.AddBlood();
		Destroy(gameObject);
	}
	#endregion
	
	//$$ start overridable
	#region Overrides
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// m_target is null when Start destroyed the zombie before registering it, so the
		// unsubscribe is guarded.
		if(m_target != null)
		{
			m_target.OnTap -= Shotgun;
		}
		
		// Only zombies that incremented NumZombies in Start decrement it, which keeps the count
		// balanced.
		if(m_counted)
		{
			--NumZombies;
		}
	}
	
	IEnumerator DoneDying(float _WaitTime)
	{
		yield return new WaitForSeconds(_WaitTime);
		Destroy(gameObject);
	}
	#endregion
	
	#region Properties
	public bool IsDying
	{
		get { return m_isDying; }
	}
	
	void CreateStreaks()
	{
		int numStreaks = JabMath.RandomIntInRange(1, 5);
		numStreaks -= 2;
		if(numStreaks <= 0)
		{
			numStreaks = 1;
		}
		for(int i = 0; i < numStreaks; i++)
		{
		}
	}
	
	void CreateGibs()
	{
		// Head, torso and arm are each rolled separately, so a death can leave any mix of them or
		// none. Head and torso start at the collider's centre; the arm starts at the zombie's
		// position.
		if(JabMath.RandomIntInRange(0, 2) == 1)
		{
			GameObject head = null;
			if(m_isFemale)
			{
				head = (GameObject) Instantiate(FemaleZombieHead);
			}
			else
			{
				head = (GameObject) Instantiate(MaleZombieHead);
			}
			head.transform.position = GetComponent<Collider>().bounds.center;
			head.transform.parent = transform.parent;
		}
		
		if(JabMath.RandomIntInRange(0, 5) == 1)
		{
			GameObject torso = null;
			if(m_isFemale)
			{
				torso = (GameObject) Instantiate(FemaleZombieTorso);
			}
			else
			{
				torso = (GameObject) Instantiate(MaleZombieTorso);
			}
			torso.transform.position = GetComponent<Collider>().bounds.center;
			torso.transform.parent = transform.parent;
		}
		
		if(JabMath.RandomIntInRange(0, 3) == 1)
		{
			GameObject arm = (GameObject) Instantiate(ZombieArm);
			arm.transform.position = Position;
			arm.transform.parent = transform.parent;
		}
	}
	
	//$$ end overridable
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	public AudioClip Hit;
	public GameObject MaleZombieHead;
	public GameObject FemaleZombieHead;
	public GameObject MaleZombieTorso;
	public GameObject FemaleZombieTorso;
	public GameObject ZombieArm;
	public GameObject[] MaleZombieModels;
	public GameObject[] FemaleZombieModels;
	private bool m_isDying = false;
	public GameObject Blood;
	public CashWad Cash;
	private bool m_exploded = false;
	private bool m_counted = false;
	#endregion
	
	#region Properties
	bool m_isFemale = false;
	/// <summary>
	/// ZombieStraightLinePopulate sets this on the zombies it places. Start counts only flagged
	/// zombies in NumZombies.
	/// </summary>
	public bool AdheredReservedCount { get; set; }
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	private ShotgunTarget m_target; // just saving reference so you can unsub from event
	/// <summary>
	/// When set, Start snaps the zombie to the floor a second time. If SetToFloor returns false, it
	/// destroys the zombie together with its shotgun target.
	/// </summary>
	public bool MakeSetToFloor = false;
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Component references
	Animation m_zombieAnim;
	#endregion
	
	#region Misc. transform data
	float m_circleWalkTimer = 0.0f;
	bool m_walkingInCircles = false;
	#endregion
	
	void Shotgun(JabJect j, object o)
	{
		ShotgunHit();
	}
	
	protected override void Start()
	{
		base.Start();
		// No zombie survives while a rival bike exists, and Random.Range(0, 2) culls about half of
		// the rest. Both checks run before the shotgun target is created.
		if(JabSingleton<RivalBike>.IsAlive)
		{
			Destroy(gameObject);
			return;
		}
		
		if(Random.Range(0, 2) == 1)
		{
			Destroy(gameObject);
			return;
		}
		
		m_target = JabSingleton<ShotgunTargetManager>.Instance.AddTarget(gameObject, Vector3.up);
		m_target.OnTap += Shotgun;		
		
		if(AdheredReservedCount)
		{
			++NumZombies;
			m_counted = true;
			if(NumZombies > 50)
			{
			}
		}
		
		GameObject zombieModel = null;
		
		// The model comes from the array of the flagged sex, as the gibs do.
		m_isFemale = JabMath.RandomIntInRange(0, 2) == 1;
		
		if(m_isFemale)
		{
			zombieModel = (GameObject) GameObject.Instantiate(FemaleZombieModels[JabMath.RandomIntInRange(0, FemaleZombieModels.Length)]);
		}
		else
		{
			zombieModel = (GameObject) GameObject.Instantiate(MaleZombieModels[JabMath.RandomIntInRange(0, MaleZombieModels.Length)]);			
		}
		
		zombieModel.transform.parent = transform;
		zombieModel.transform.localPosition = Vector3.zero;
		
		JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.0f);
		m_zombieAnim = zombieModel.GetComponent<Animation>();
		// A pct of 0 sets m_walkingInCircles and crossfades a walk clip, a pct of 1 disables the
		// Animation, and any other value leaves the defaults.
		int pct = JabMath.RandomIntInRange(0, 200000);
		
		if(pct == 0)
		{
			m_walkingInCircles = true;
			m_zombieAnim.CrossFade("walk" + JabMath.RandomIntInRange(1, 3));
		}
		else if(pct == 1)
		{
			m_zombieAnim.enabled = false;
		}
		
		Vector3 forward = JabMath.RandomVectorInRange(-1.0f, 1.0f);
		// y is flattened so the zombie faces along the ground.
		forward.y = 0.0f;
		transform.forward = forward;
		GetComponent<Rigidbody>().isKinematic = true;
		
		m_zombieAnim["attack1"].speed = 2.0f;
		// idle1 is frozen at a random time up to 5 seconds in, so neighbouring zombies hold
		// different poses.
		m_zombieAnim["idle1"].time = Random.Range(0.0f, 5.0f);
		m_zombieAnim["idle1"].speed = 0.0f;
		
		m_zombieAnim.GetComponentInChildren<SkinnedMeshRenderer>().quality = SkinQuality.Bone1;
		
		if(MakeSetToFloor)
		{
			if(!JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.00001f))
			{
				// The shotgun target's object is destroyed explicitly, because OnDestroy only
				// unsubscribes from it.
				Destroy(m_target.gameObject);
				Destroy(gameObject);
			}
			else
			{
				GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}
	protected override void Update()
	{
		base.Update();
		// A dying zombie no longer turns or moves.
		if(!m_isDying)
		{
			// Within 4 units of the player, forward is turned toward the direction pointing away
			// from the player.
			if((Position - JabSingleton<Player>.Instance.Position).magnitude < 4.0f)
			{
				transform.forward = JabMath.LinearMoveTowards(transform.forward, (Position - JabSingleton<Player>.Instance.Position).normalized, 50.0f);
			}
			else if(m_walkingInCircles)
			{
				m_circleWalkTimer += JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
				// A zombie with m_walkingInCircles set drifts backwards along its forward axis at
				// 0.5 units per second of game time.
				Position += transform.forward * -JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 0.5f;
			}
		}
	}
}
