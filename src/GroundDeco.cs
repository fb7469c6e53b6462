using UnityEngine;

/// <summary>
/// Ground decoration given a random turn about its up axis so repeated tiles look varied.
/// </summary>
public class GroundDeco : JabJect 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected void Start()
	{
		transform.Rotate(transform.up * JabMath.RandomFloatInRange(0.0f, 360.0f));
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
}
