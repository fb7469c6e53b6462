/*
 * Adds a random set of barb decorations once. Start shuffles Barbs, clones some of them under this
 * object at local (0, 0, -1) with unit scale and this layer, then disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeBarbs : JabJect {

    public tk2dSprite[] Barbs;
	// Use this for initialization
	void Start () {
        List<tk2dSprite> Bars = new List<tk2dSprite>();
        Bars.AddRange(Barbs);
        List<tk2dSprite> AlternateBars = new List<tk2dSprite>();
        while(Bars.Count > 0)
        {
            int rand = Random.Range(0, Bars.Count);
            AlternateBars.Add(Bars[rand]);
            Bars.RemoveAt(rand);
        }

        // Each barb is cloned with probability chance, which resets to 0.6 on a hit and rises by
        // 0.1 per miss, so after four misses in a row the next barb is all but certain.
        float chance = 0.6f;
        for(int i = 0; i < AlternateBars.Count; i++)
        {
            if (Random.RandomRange(0, 1f) < chance)
            {
                chance = 0.6f;
                tk2dSprite New = ((GameObject)Instantiate(AlternateBars[i].gameObject)).GetComponent<tk2dSprite>();

                New.transform.parent = transform;
                New.transform.localPosition = Vector3.zero - Vector3.forward;
                New.transform.localScale = Vector3.one;
                New.gameObject.layer = gameObject.layer;
            }
            else
            {
                chance += 0.1f;
            }
        }
        enabled = false;
	}	
}
