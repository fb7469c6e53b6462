/*
 * Keeps a piece of scenery hidden until its parent rises above a height of -30, then shows it and,
 * when DoYPos is set, sets PosY to -30. Start destroys it outright when the system reports under
 * 512 MB of memory.
 */
using UnityEngine;

public class BuildingScenery : JabJect 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected void Update()
	{
		// The renderer is toggled every frame, so the scenery hides again if its parent drops back
		// to -30 or below.
		if(transform.parent.position.y > -30.0f)
		{
			GetComponent<Renderer>().enabled = true;
			if(DoYPos)
			{
				PosY = -30.0f;
			}
		}
		else
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	protected void Start()
	{
		if(SystemInfo.systemMemorySize < 512)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		// Hidden from the start; from then on Update decides visibility from the parent's height.
		GetComponent<Renderer>().enabled = false;
	}
	#endregion
	
	//$$ start overridable
	#region Overrides
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Misc. data
	public bool DoYPos = true;
	#endregion
}
