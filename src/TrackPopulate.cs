/*
 * Places props at a fixed 80-unit spacing, 250 units ahead of the player, with no fudge. It also
 * spawns the Rival prefab. While no RivalBike exists, travel counts m_travelDistanceToRivalSpawn
 * down. When the count crosses zero, it instantiates Rival and restarts the count at 1000 plus 500
 * per unit of the player's AdditionalSpeed. Game reset and the main menu both put the count back
 * at 500.
 */
using UnityEngine;

public class TrackPopulate : EnemyPopulate 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides

	protected void Start()
	{
		// These overwrite any inspector values before the first Update, so every spawn uses them.
		PopulateFrequency = 80.0f;
		DistanceFromPlayerToPopulate = 250.0f;
		PopulateFudge = 0.0f;
		DistanceFudge = 0.0f;
		
		JabSingleton<GameManager>.Instance.OnGameReset += OnGameReset;
		JabSingleton<GameManager>.Instance.OnMainMenu += OnGameReset;
	}
	
	private void OnDestroy()
	{
		if(JabSingleton<GameManager>.IsAlive)
		{
			JabSingleton<GameManager>.Instance.OnGameReset -= OnGameReset;
			JabSingleton<GameManager>.Instance.OnMainMenu -= OnGameReset;
		}
	}

	void OnGameReset (JabJect j, object o)
	{
		m_travelDistanceToRivalSpawn = 500.0f;
	}
	#endregion
	#region EnemyPopulate overrides
	float lastTime;
	public override RoadProp GetRandomPropToPlace()
	{
		// No prop is placed during the last 250 units before a rival spawn, nor while a living
		// rival is in any state other than INBATTLE or KICKING.
		if(m_travelDistanceToRivalSpawn < 250.0f ||
			(JabSingleton<RivalBike>.IsAlive &&
			JabSingleton<RivalBike>.Instance.BikerState != RivalBike.State.INBATTLE &&
			JabSingleton<RivalBike>.Instance.BikerState != RivalBike.State.KICKING))
		{
			return null;
		}
		lastTime = Time.timeSinceLevelLoad;
		return base.GetRandomPropToPlace();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if(m_travelDistanceToRivalSpawn > 0.0f && !JabSingleton<RivalBike>.IsAlive)
		{
			m_travelDistanceToRivalSpawn -= JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
			if(m_travelDistanceToRivalSpawn < 0.0f)
			{
				m_travelDistanceToRivalSpawn = 1000.0f + JabSingleton<Player>.Instance.AdditionalSpeed * 500.0f;
				GameObject.Instantiate(Rival);
			}
		}
	}
	#endregion
	
	//$$ start overridable
	#region Overrides
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	private float m_travelDistanceToRivalSpawn = 500.0f;
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	public Charger ZombieCharger;
	public GameObject Rival;
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Misc. data
	#endregion
}
