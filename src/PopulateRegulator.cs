/*
 * Makes spawning denser as a run goes on. FixedUpdate adds each physics step's travel to
 * m_distanceTravelled and turns it into a progress value from 0 to 1 over MaxDistance. That
 * progress sets PopulateFrequency on six populates, between each one's start and final spacing. A
 * game reset sets the travel back to zero, so the next run starts at the start spacings.
 */
using UnityEngine;

public class PopulateRegulator : JabSingleton<PopulateRegulator> 
{
	/// <summary>
	/// Each start/final pair is the travel between spawns at progress 0 and at progress 1. A
	/// smaller number means denser spawning; every pair here shrinks.
	/// </summary>
	private const float m_startRoadWreckagePopulate = 100.0f;
	private const float m_finalRoadWreckagePopulate = 50.0f;
	private const float m_startZombiePopulate = 10.0f;
	private const float m_finalZombiePopulate = 1.0f;
	private const float m_startBillboardPopulate = 80.0f;
	private const float m_finalBillboardPopulate = 20.0f;
	private const float m_startLongCarPopulate = 80.0f;
	private const float m_finalLongCarPopulate = 30.0f;
	private const float m_startCratePopulate = 100.0f;
	private const float m_finalCratePopulate = 50.0f;
	private const float m_startGargoylePopulate = 4.0f;
	private const float m_finalGargoylePopulate = 0.75f;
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
	private float m_distanceTravelled = 0.0f;

	void Start()
	{
		JabSingleton<GameManager>.Instance.OnGameReset += OnGameReset;
	}

	void OnGameReset(JabJect _J, object _O)
	{
		m_distanceTravelled = 0.0f;
	}

	/// <summary>
	/// Moves each regulated spacing from its start figure to its final one as the travel reaches
	/// MaxDistance; the other populates keep their own.
	/// </summary>
	void FixedUpdate()
	{
		m_distanceTravelled += JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
		// Example: after 2500 units the progress is 0.25. Beyond 10000 the clamp holds it at 1,
		// which keeps every spacing at its final value.
		float progress = Mathf.Clamp01(m_distanceTravelled / MaxDistance);
		SetFrequency(RoadWreckagePopulate, m_startRoadWreckagePopulate, m_finalRoadWreckagePopulate, progress);
		SetFrequency(ZombiePopulate, m_startZombiePopulate, m_finalZombiePopulate, progress);
		SetFrequency(BillboardPopulate, m_startBillboardPopulate, m_finalBillboardPopulate, progress);
		SetFrequency(LongCarPopulate, m_startLongCarPopulate, m_finalLongCarPopulate, progress);
		SetFrequency(CratesPopulate, m_startCratePopulate, m_finalCratePopulate, progress);
		SetFrequency(GargoylePopulate, m_startGargoylePopulate, m_finalGargoylePopulate, progress);
	}

	/// <summary>
	/// An unassigned populate is skipped, so any of the six may be left out of the scene.
	/// </summary>
	void SetFrequency(EnemyPopulate _Populate, float _Start, float _Final, float _Progress)
	{
		if(_Populate != null)
		{
			_Populate.PopulateFrequency = JabMath.LinearInterpolate(_Start, _Final, _Progress);
		}
	}
}
