/*
 * Base for tutorial popups. While a popup exists, game time is paused and PauseCam is flagged as a
 * tutorial pause. Escape destroys the popup, and destroying it undoes both, unless either
 * singleton is already gone.
 */
using UnityEngine;

public class TutorialBit : JabJect 
{
	
	protected virtual void Start () 
	{
		JabSingleton<PauseCam>.Instance.PauseIsTutorial = true;
		JabSingleton<JabTime>.Instance.IsPaused = true;
	}
	
	protected virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	protected virtual void OnDestroy()
	{
		if(JabSingleton<JabTime>.IsAlive && JabSingleton<PauseCam>.IsAlive)
		{
			JabSingleton<JabTime>.Instance.IsPaused = false;
			JabSingleton<PauseCam>.Instance.PauseIsTutorial = false;
		}
	}
}
