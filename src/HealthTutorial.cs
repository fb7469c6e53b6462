/*
 * Tutorial popup that pauses play through TutorialBit and destroys itself once its Continue button
 * is clicked.
 */
using UnityEngine;

public class HealthTutorial : TutorialBit {

	public JabUIObj Continue;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		Continue.ClickedDelegate += ContinueGame;
	}
	
	void ContinueGame(JabUIObj o)
	{
		GameObject.Destroy(gameObject);
	}
	
}
