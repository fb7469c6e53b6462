/*
 * Base for targets the player can shoot. Every started Enemy is kept in the static Enemies list
 * until it is destroyed. ValidToAimAt marks whether it can still be aimed at: Start sets it and a
 * shotgun hit clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : RoadProp 
{
	//$$ start static
	#region Static variables and functions
	public static List<Enemy> Enemies = new List<Enemy>();
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides
	
	protected override void Start()
	{
		base.Start();
		// Enemies is shared by all subclasses, and OnDestroy is the only place that removes from
		// it.
		Enemies.Add(this);
		ValidToAimAt = true;
	}

	public virtual void ShotgunHit()
	{
		ValidToAimAt = false;
	}
	
	#endregion
	#region Properties
	
	public bool ValidToAimAt
	{
		get; 
		set;
	}
	
	#endregion
	
	//$$ start overridable
	#region Overrides
	protected override void OnDestroy()
	{
		base.OnDestroy();
		Enemies.Remove(this);
	}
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
