/*
 * Spawns only its chosen prefab through the base distance timer; Start sets that prefab to
 * ZombieNormal. It flags each placed zombie or cardboard cutout so the piece counts toward its own
 * class's reserve count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieStraightLinePopulate : EnemyPopulate 
{
	//$$ start static
	#region Static variables and functions
	public static bool AdhereReserveCount = true;
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides

	protected override RoadProp DoPlace(PathOrbiter orbiter)
	{
		// Skips GetRandomPropToPlace, so Props is not consulted.
		RoadProp placed = DoPlace(orbiter, m_zombieToUse);
		Zombie zom = placed as Zombie;
		if(zom != null)
		{
			// The flag is set right after instantiation, before the zombie's Start runs and reads
			// it.
			zom.AdheredReservedCount = true;
		}
		else
		{
			(placed as ZombieCardboard).AdhereReserveCount = true;
		}
		
		AdhereReserveCount = true;
		return null;
	}
	void OnDrawGizmos()
	{
	}
	
	protected override void Update()
	{
		base.Update();
		m_timerBeforeAnotherStraightLine -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
	}
	
	protected void Start()
	{
		m_zombieToUse = ZombieNormal;
	}
	#endregion
	
	//$$ start overridable
	#region Overrides
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	private List<Vector3> pos = new List<Vector3>();
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	public RoadProp ZombieNormal;
	public RoadProp ZombieCardboard;
	private RoadProp m_zombieToUse;
	public ZombieLineTarget Target;
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Misc. data
	private float m_timerBeforeAnotherStraightLine;
	#endregion
}
