/*
 * Shows each tutorial popup at most once per saved profile. Each Do method instantiates its prefab
 * only while its done flag is clear, then sets the flag and stores 1 under its PlayerPrefs key so
 * it stays done in later sessions. Start loads the flags from PlayerPrefs, and ResetTutorial
 * writes 0 to every key and clears every flag. The shotgun tutorial keeps separate flags for
 * custom-controller play and touch play.
 */
using UnityEngine;

public class TutorialManager : JabSingleton<TutorialManager> 
{
	private const string ShotgunTutorialPref = "ShotgunTutorialPref";
	private const string ShotgunTutorialPrefController = "ShotgunTutorialPrefController";
	private const string HealthTutorialPref = "HealthTutorialPref";
	private const string RivalKickTutorialPref = "RivalKickTutorialPref";
	private const string RivalKickTutorialPrefController = "RivalKickTutorialPrefController";
	private const string StompTutorialPref = "StompTutorialPref";
	private const string ChargeDoneTutorialPref = "ChargeDoneTutorialPref";
	
	public ShotgunTutorialBit ZombieBit;
	public HealthTutorial HealthTutorial;
	public RivalKickTutorial RivalKick;
	/// <summary>
	/// These are typed HealthTutorial, so their prefabs get the same close-on-Continue behavior.
	/// </summary>
	public HealthTutorial StompTutorial;
	public HealthTutorial ChargeTutorial;
	
	private bool m_shotgunDone = false;
	private bool m_healthDone = false;
	private bool m_rivalKickDone = false;
	private bool m_stompDone = false;
	private bool m_rivalKickControllerDone = false;
	private bool m_shotgunControllerDone = false;
	private bool m_chargeDone = false;
	

	protected void Start()
	{
		// GetInt returns 0 for a missing key, so on a fresh install every tutorial counts as not
		// done.
		m_shotgunDone = PlayerPrefs.GetInt(ShotgunTutorialPref) == 1;
		m_healthDone =  PlayerPrefs.GetInt(HealthTutorialPref) == 1;
		m_rivalKickDone = PlayerPrefs.GetInt(RivalKickTutorialPref) == 1;
		m_stompDone = PlayerPrefs.GetInt(StompTutorialPref) == 1;
		m_chargeDone = PlayerPrefs.GetInt(ChargeDoneTutorialPref) == 1;
		
		m_rivalKickControllerDone = PlayerPrefs.GetInt(RivalKickTutorialPrefController) == 1;
		m_shotgunControllerDone = PlayerPrefs.GetInt(ShotgunTutorialPrefController) == 1;
	}
	
	/// <summary>
	/// Only the rival kick flag is exposed to other code.
	/// </summary>
	public bool IsKickTutorialDone
	{
		get{return m_rivalKickDone;}
	}
	
	public void DoChargeTutorial()
	{
		
		
		if(!m_chargeDone)
		{
			// The new popup pauses the game itself in TutorialBit.Start.
			GameObject.Instantiate(ChargeTutorial.gameObject);
			m_chargeDone = true;
			PlayerPrefs.SetInt(ChargeDoneTutorialPref,1);
		}
	}
	
	
	public void DoShotgunTutorial()
	{
		// With a custom controller, the tutorial is shown once for controller play, and only while
		// no RivalBike exists. Otherwise it needs the shotgun power to be active. Because the two
		// flags are independent, switching input methods can show it a second time.
		if(JabSingleton<JabInput>.Instance.CustomControllerConnected)
		{
			if(!m_shotgunControllerDone && !JabSingleton<RivalBike>.IsAlive)
			{
				GameObject.Instantiate(ZombieBit.gameObject);
				m_shotgunControllerDone = true;
				PlayerPrefs.SetInt(ShotgunTutorialPrefController,1);
			}
		}
		else if(!m_shotgunDone && JabSingleton<PowerButtonManager>.Instance.ShotgunActive)
		{
			GameObject.Instantiate(ZombieBit.gameObject);
			m_shotgunDone = true;
			PlayerPrefs.SetInt(ShotgunTutorialPref,1);
		}
	}
	
	public void DoRivalKickTutorial()
	{
		if(!m_rivalKickDone)
		{
			GameObject.Instantiate(RivalKick.gameObject);
			m_rivalKickDone = true;
			PlayerPrefs.SetInt(RivalKickTutorialPref,1);
		}
	}
	public void DoStompTutorial()
	{
		
		if(!m_stompDone)
		{
			GameObject.Instantiate(StompTutorial.gameObject);
			m_stompDone = true;
			PlayerPrefs.SetInt(StompTutorialPref,1);
		}
	}
	
	public void DoHealthTutorial()
	{
		if(!m_healthDone)
		{
			GameObject.Instantiate(HealthTutorial.gameObject);
			m_healthDone = true;
			PlayerPrefs.SetInt(HealthTutorialPref,1);
		}
	}
	
	/// <summary>
	/// Clears only the stored progress; any popup already open stays open.
	/// </summary>
	public void ResetTutorial()
	{
		PlayerPrefs.SetInt(ShotgunTutorialPref,0);
		m_shotgunDone = false;
		
		PlayerPrefs.SetInt(HealthTutorialPref,0);
		m_healthDone = false;
		
		PlayerPrefs.SetInt(RivalKickTutorialPref,0);
		m_rivalKickDone = false;
		
		PlayerPrefs.SetInt(ShotgunTutorialPrefController,0);
		m_shotgunControllerDone = false;
		
		PlayerPrefs.SetInt(RivalKickTutorialPrefController,0);
		m_rivalKickControllerDone = false;
		
		PlayerPrefs.SetInt(ChargeDoneTutorialPref,0);
		m_chargeDone = false;
		
		PlayerPrefs.SetInt(StompTutorialPref,0);
		m_stompDone = false;
	}
	
}
