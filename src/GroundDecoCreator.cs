/*
 * Lays a 6 by 6 grid of GroundDeco copies, 200 units apart at height -30, as children of this
 * object. Each frame it snaps the object to the player's x and z rounded to 200, so the grid
 * follows the player in whole cells.
 */
using UnityEngine;

public class GroundDecoCreator : JabSingleton<GroundDecoCreator> 
{
	
	//$$ start nonstatic
	#region Unity overrides

	protected void Start()
	{
		if(SystemInfo.systemMemorySize < 512)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		
		// i and j run from -3 to 2, so the grid spans -600 to 400 on each axis around the parent.
		for(int i = -3; i < 3; i++)
		{
			for(int j = -3; j < 3; j++)
			{
				// instantiate
				Vector3 pos = new Vector3(i * 200, -30, j * 200);
				GameObject gd = (GameObject) GameObject.Instantiate(GroundDeco.gameObject);
				gd.transform.position = pos;
				gd.transform.parent = transform;
			}
		}
	}

	protected void Update()
	{
		// placement
		Vector3 pos = JabSingleton<Player>.Instance.Position;
		pos.y = PosY;
		pos.x = JabMath.RoundToNearest(pos.x, 200);
		pos.z = JabMath.RoundToNearest(pos.z, 200);
		Position = pos;
	}
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	public GameObject GroundDeco;
	#endregion
}
