using UnityEngine;

/// <summary>
/// Marker type only, with no behaviour of its own.
/// </summary>
public class ZombieLineTarget : RoadProp 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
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
	
	#region Component references
	#endregion
	
	#region Misc. data
	#endregion
}
