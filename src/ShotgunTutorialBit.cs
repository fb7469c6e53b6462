/*
 * Shotgun tutorial popup that spawns a practice zombie and closes on a ShotGunFire button click or
 * any joypad shoulder button.
 */
using UnityEngine;

public class ShotgunTutorialBit : TutorialBit 
{
	public Zombie TargetZombie;
	
	private Zombie m_myZombie;
	
	protected override void Start () 
	{
		base.Start();
		m_myZombie = GameObject.Instantiate(TargetZombie.gameObject).GetComponent<Zombie>();
		// Places the zombie 10 units behind the bike, the side that ShotgunTarget's backward aim
		// check accepts.
		m_myZombie.Position = JabSingleton<Player>.Instance.Position + JabSingleton<Player>.Instance.Bike.transform.forward *-10.0f;
		JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate += OnShoot;
		JabSingleton<PowerButtonManager>.Instance.RefreshButtons();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Only the click handler is removed here; the spawned zombie is left in the scene.
		JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate -= OnShoot;
	}
	
	void OnShoot(JabUIObj o)
	{
		GameObject.Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Escape is not handled here, because the base Update is replaced rather than called.
	/// </summary>
	protected override void Update()
	{
		if(JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("R1") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("L1") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("R2") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("L2"))
		{
			OnShoot(null);
		}
	}
}
