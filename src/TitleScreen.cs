/*
 * Fades the title screen's child sprites and text meshes. Once the game leaves the Initializing
 * state they fade out and are deactivated at zero alpha. If the state returns to Initializing,
 * they fade back in and are reactivated as soon as their alpha rises above zero. Start collects
 * the children once, and RemoveObject drops a sprite so that later fades leave it alone.
 */
using UnityEngine;

public class TitleScreen : ScreenBase 
{
	private tk2dTextMesh[] m_childMeshes = null;
	private tk2dSprite[] m_childSprites = null;
	
	
	// Update is called once per frame
	protected void Update () 
	{
		// The first sprite's active flag gates the fade-out, so this requires at least one child
		// sprite. Once that sprite is deactivated, the branch stops running.
		if(JabSingleton<GameManager>.Instance.State != GameManager.GameState.Initializing &&
		m_childSprites[0].gameObject.activeSelf == true)
		{
			foreach(tk2dSprite spr in m_childSprites)
			{
				Color newC = spr.color;
				// Alpha moves toward 0 by a step scaled by 8 times the game delta time.
				newC.a = JabMath.MoveTowardsTimeDelta(newC.a, 0.0f,JabSingleton<JabTime>.Instance.TimeGameDeltaTime *8.0f, 0.01f);
				spr.color = newC;
				if(newC.a == 0.0f)
				{
					spr.gameObject.SetActive(false);
				}
			}
			
			foreach(tk2dTextMesh mesh in m_childMeshes)
			{
				Color newC = mesh.color;
				newC.a = JabMath.MoveTowardsTimeDelta(newC.a, 0.0f,JabSingleton<JabTime>.Instance.TimeGameDeltaTime *8.0f, 0.01f);
				mesh.color = newC;
				// tk2dTextMesh only applies a changed color after Commit.
				mesh.Commit();
				if(newC.a == 0.0f)
				{
					mesh.gameObject.SetActive(false);
				}
			}
		}
		else if(JabSingleton<GameManager>.Instance.State == GameManager.GameState.Initializing)
		{
			// The fade-in runs only until the first sprite's alpha reaches exactly 1.
			if(m_childSprites[0].color.a != 1.0f)
			{
				foreach(tk2dSprite spr in m_childSprites)
				{
					Color newC = spr.color;
					newC.a = JabMath.MoveTowardsTimeDelta(newC.a, 1.0f,JabSingleton<JabTime>.Instance.TimeGameDeltaTime *8.0f, 0.01f);
					spr.color = newC;
					if(newC.a > 0.0f)
					{
						spr.gameObject.SetActive(true);
					}
				}
				
				foreach(tk2dTextMesh mesh in m_childMeshes)
				{
					Color newC = mesh.color;
					newC.a = JabMath.MoveTowardsTimeDelta(newC.a, 1.0f,JabSingleton<JabTime>.Instance.TimeGameDeltaTime *8.0f, 0.01f);
					mesh.color = newC;
					mesh.Commit();
					if(newC.a > 0.0f)
					{
						mesh.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the array without any entry equal to _Sprite; a sprite that isn't in the array
	/// leaves a copy unchanged. Removing element 0 changes which sprite gates both fades.
	/// </summary>
	public void RemoveObject(tk2dSprite _Sprite)
	{
		
		System.Collections.Generic.List<tk2dSprite> newList = new System.Collections.Generic.List<tk2dSprite>();
		for(int i = 0; i < m_childSprites.Length; i++)
		{
			if(m_childSprites[i] != _Sprite)
			{
				newList.Add(m_childSprites[i]);
			}
		}
		m_childSprites = new tk2dSprite[newList.Count];
		for(int i = 0; i < newList.Count; i++)
		{
			m_childSprites[i] = newList[i];
		}
	}
	
	protected void Start()
	{
		// By default GetComponentsInChildren skips inactive children, so sprites that start
		// inactive are never faded.
		m_childSprites = GetComponentsInChildren<tk2dSprite>();
		m_childMeshes = GetComponentsInChildren<tk2dTextMesh>();
	}
}
