/*
 * Adds five ZombieHand entries to the prop pool once more than one rival has been knocked down in
 * a game, and strips them out again on game reset. m_props mirrors Props (it is copied in Start),
 * and every change rebuilds Props from it.
 */
using UnityEngine;
using System.Collections.Generic;
public class MiscPopulate : EnemyPopulate 
{
	//$$ start static
	#region Static variables and functions
	//$$ end static
	
	#endregion
	
	//$$ start nonstatic
	#region Unity overrides

	override protected void Update()
	{
		base.Update();
		if(!m_zombieArmAdded &&
			JabSingleton<GameManager>.Instance.NumRivalsKnockedThisGame > 1)
		{
			// Example: a three-prop pool grows to eight entries, five of them ZombieHand.
			for(int i = 0; i < 5; ++i)
			{
				m_props.Add(ZombieHand);
			}
			Props = m_props.ToArray();
			m_zombieArmAdded = true;
		}
	}
	
	private void Start()
	{
		JabSingleton<GameManager>.Instance.OnGameReset += OnGameReset;
		foreach(RoadProp rp in Props)
		{
			m_props.Add(rp);
		}
	}
	
	private void OnGameReset(JabJect _J, object _O)
	{
		if(m_zombieArmAdded)
		{
			// Remove takes out one match per call and returns false once none is left, so the loop
			// clears every copy.
			while(m_props.Remove(ZombieHand))
			{
				// delete them all
			}
			Props = m_props.ToArray();
			m_zombieArmAdded = false;
		}
	}
	#endregion
	#region EnemyPopulate overrides
	#endregion
	
	//$$ start overridable
	#region Overrides
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	private bool m_zombieArmAdded = false;
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	#endregion
	
	#region GameObject refereces
	public RoadProp ZombieHand;
	List<RoadProp> m_props = new List<RoadProp>();
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Misc. properties
	#endregion
}
