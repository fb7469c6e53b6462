/*
 * Runs a cardboard zombie built from DestroyableNode pieces. A shotgun hit disables its collider,
 * moves each piece to the Player layer and blasts the pieces from a point 3 units toward the
 * player. A Horn trigger blasts them far harder from the horn's position and calls
 * Player.ZombieHit. NumCardboardZombies counts cutouts flagged with AdhereReserveCount: Start adds
 * them and OnDestroy removes them.
 */
using UnityEngine;

public class ZombieCardboard : Enemy
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected override void Start()
	{
		base.Start();
		JabSingleton<ShotgunTargetManager>.Instance.AddTarget(gameObject, Vector3.up);
		if(AdhereReserveCount)
		{
			++NumCardboardZombies;
		}
	}

	public override void Place(PathOrbiter _Orbiter)
	{
		base.Place(_Orbiter);
	}

	#endregion
	#region Enemy overrides

	public override void ShotgunHit()
	{
		base.ShotgunHit();
		GetComponent<Collider>().enabled = false;
		foreach(DestroyableNode des in GetComponentsInChildren<DestroyableNode>())
		{
			des.gameObject.layer = LayerMask.NameToLayer("Player");
			// The blast centre sits between the cutout and the player, so the pieces are pushed
			// away from the player.
			des.ExplosionInVicinity(Position + (JabSingleton<Player>.Instance.Position - Position).normalized * 3.0f, 500.0f, 500.0f);
		}
	} 
	#endregion
	
	//$$ start overridable
	#region Overrides
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if(AdhereReserveCount)
		{
			--NumCardboardZombies;
		}
	}
	
	protected void OnTriggerEnter(Collider _Col)
	{
		if(_Col.name == "Horn")
		{
			foreach(DestroyableNode des in GetComponentsInChildren<DestroyableNode>())
			{
				// A force and radius of 10000 frees and scatters every piece, however far it is
				// from the horn.
				des.ExplosionInVicinity(_Col.transform.position, 10000.0f, 10000.0f);
			}
			
			JabSingleton<Player>.Instance.ZombieHit();
		}
	}
	#endregion
	#region Properties
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	#endregion
	
	#region Properties
	public bool AdhereReserveCount
	{
		get;
		set;
	}
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	public Zombie ZombiePrefab;
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Component references
	#endregion
	
	#region Misc. data
	static int NumCardboardZombies = 0;
	#endregion
}
