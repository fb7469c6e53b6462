/*
 * Spawns road props at intervals of travelled distance. FixedUpdate counts m_distanceToNextProp
 * down by each physics step's travel. When Update finds it below zero, it resets the countdown to
 * PopulateFrequency plus a random fudge. It then moves this object's PathOrbiter onto the player's
 * path at the player's alpha and offsets it by about DistanceFromPlayerToPopulate. Finally it
 * instantiates a prop there, parented to PopulateTarget.
 */
using UnityEngine;

public class EnemyPopulate : JabJect 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	virtual protected RoadProp DoPlace(PathOrbiter orbiter, RoadProp _ToMake)
	{
		if(_ToMake == null)
		{
			return null;
		}
		// The copy is moved one unit above the side path before Place gets the orbiter.
		RoadProp rp = ((GameObject) Instantiate(_ToMake.gameObject)).GetComponent<RoadProp>();
		rp.transform.position = orbiter.SidePathPosition + Vector3.up;
		rp.Place(orbiter);
		rp.transform.parent = PopulateTarget;
		
		return rp;
	}

	public virtual RoadProp GetRandomPropToPlace()
	{
		int indexToMake = JabMath.RandomIntInRange(0, Props.Length);
		if(indexToMake < 0)
		{
			return null;
		}
		if(Props.Length > 1)
		{
			// Rerolls while the pick equals the last one made.
			do
			{
				indexToMake = JabMath.RandomIntInRange(0, Props.Length);
			} while(indexToMake == m_madeLast);
		}
		m_madeLast = indexToMake;
		
		return Props[indexToMake];
	}

	virtual protected RoadProp DoPlace(PathOrbiter orbiter)
	{
		RoadProp rp = DoPlace(orbiter, GetRandomPropToPlace());
		return rp;
	}
	
	virtual protected void FixedUpdate()
	{
		m_distanceToNextProp -= JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
	}
	
	virtual protected void Update()
	{
		if(m_distanceToNextProp < 0.0f)
		{
			// Example: a PopulateFrequency of 80 and a PopulateFudge of 0.1 place the next spawn
			// after 79.9 to 80.1 units of travel.
			m_distanceToNextProp = PopulateFrequency + JabMath.RandomFloatInRange(-PopulateFudge, PopulateFudge);
			
			PathOrbiter orbiter = GetComponent<PathOrbiter>();
			
			// With no Connecter on PlayerOrbiter nothing is placed, but the countdown has already
			// restarted.
			if(PlayerOrbiter.Connecter != null)
			{
				float distance = DistanceFromPlayerToPopulate + JabMath.RandomFloatInRange(-DistanceFudge, DistanceFudge);
				orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
				orbiter.SetAlpha(JabSingleton<Player>.Instance.Orbit.Alpha);
				orbiter.OffsetByAlphaGuesstimate(distance);
				
				DoPlace(orbiter);
			}
			// The orbiter is left with zero speed whether or not a prop was placed.
			orbiter.Speed = 0.0f;
		}
	}
	#endregion
	#region Events
	
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	private int m_madeLast = -1;
	public float PopulateFrequency = 1.0f;
	private float m_distanceToNextProp = 0.0f;
	public Transform PopulateTarget;
	public RoadProp[] Props;
	public PathOrbiter PlayerOrbiter;
	#endregion
	
	#region Properties
	public float DistanceFromPlayerToPopulate = 250.0f;
	public float DistanceFudge = 30.0f;
	public float PopulateFudge = 0.1f;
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
