/*
 * Rival kick tutorial popup that closes on the first kick, either a click on the power-button Kick
 * control or any joypad shoulder button, and unhooks its click handler when destroyed.
 */
using UnityEngine;

public class RivalKickTutorial : TutorialBit {

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate += Kick;
	}
	
	private void Kick(JabUIObj o)
	{
		GameObject.Destroy(gameObject);
	}
	
	protected override void Update()
	{
		// This replaces the base Update without calling it, so Escape does not close this popup.
		if(JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("R1") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("L1") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("R2") ||  
		JabSingleton<JabInput>.Instance.GetJoyPadButtonDown("L2"))
		{
			Kick(null);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate -= Kick;		
	}
}
