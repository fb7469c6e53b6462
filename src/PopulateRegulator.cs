using UnityEngine;

public class PopulateRegulator : JabSingleton<PopulateRegulator> 
{
	/// <summary>
	/// Start and final spawn spacings per prop kind, in units of travel.
	/// </summary>
	private const float m_startRoadWreckagePopulate = 100.0f;
	private const float m_finalRoadWreckagePopulate = 50.0f;
	private const float m_startZombiePopulate = 10.0f;
	private const float m_finalZombiePopulate = 1.0f;
	private const float m_startBillboardPopualte = 80.0f;
	private const float m_finalBillboardPopualte = 20.0f;
	private const float m_startLongCarPopulate = 80.0f;
	private const float m_finalLongCarPopulate = 30.0f;
	private const float m_startCratePopulate = 100.0f;
	private const float m_finalCratePopulate = 50.0f;
	private const float m_startGargoylePopulate = 4.0f;
	private const float m_finalGargoylePopulate = 0.75f;
	/// <summary>
	/// Travel distance the start-to-final figures are set against.
	/// </summary>
	private const float MaxDistance = 10000.0f;
	public EnemyPopulate BikePopulate;
	public EnemyPopulate LongCarPopulate;
	public EnemyPopulate RoadWreckagePopulate;
	public EnemyPopulate ShotgunPopulate;
	public EnemyPopulate ZombiePopulate;
	public EnemyPopulate GargoylePopulate;
	public EnemyPopulate BillboardPopulate;
	public EnemyPopulate CratesPopulate;
	public EnemyPopulate RampPopulate;
	private float m_playerTravelBeforeRivalSpawn = 300.0f;

	void FixedUpdate()
	{
	}
}
