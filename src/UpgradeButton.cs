/*
 * Buy button for one upgrade row. Cost looks up the next price in the parent UpgradeRoot's Costs,
 * using the level stored in PlayerPrefs. Clicked deducts that price from GameSettings cash and
 * raises the level by one. SetCost refreshes the price label, tint and collider after each
 * purchase and whenever the button is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeButton : JabJect {
    public tk2dTextMesh CostText;
    
	// Use this for initialization
	protected void Awake () {
        // The UI object uses the UpgradeScreen singleton's camera, so that singleton must exist
        // before this Awake runs.
        GetComponent<JabUIObj>().ObjectCamera = JabSingleton<UpgradeScreen>.Instance.gameObject.GetComponent<Camera>();
        GetComponent<JabUIObj>().ReleasedDelegate += Clicked;
        SetCost();
	}

    void FixedUpdate()
    {
        if (JabSingleton<GameManager>.Instance.State != GameManager.GameState.Upgrades)
        {
            return;
        }
    }

    void Clicked(JabUIObj obj)
    {
        // Commodities have no level cap: they stay at the first price and can be bought as long as
        // cash covers it.
        if (transform.parent.GetComponent<UpgradeRoot>().IsCommodity)
        {
            int val = PlayerPrefs.GetInt(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString());

            if (Cost > JabSingleton<GameSettings>.Instance.TotalSavedCash)
            {
                return;
            }

            JabSingleton<GameSettings>.Instance.TotalSavedCash = JabSingleton<GameSettings>.Instance.TotalSavedCash - Cost;
            JabSingleton<GameSettings>.Instance.SetUpgradeValue(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString(), val + 1);

            SetCost();
        }
        else
        {
            int val = PlayerPrefs.GetInt(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString());

            // Regular upgrades stop at NumBars levels. A zero cost also refuses the purchase; Cost
            // returns zero once the level passes the last price.
            if (val >= transform.parent.GetComponent<UpgradeRoot>().NumBars)
            {
                return;
            }

            if ((Cost > JabSingleton<GameSettings>.Instance.TotalSavedCash) || Cost == 0)
            {
                if (Cost > JabSingleton<GameSettings>.Instance.TotalSavedCash)
                {
                }
                return;
            }

            JabSingleton<GameSettings>.Instance.TotalSavedCash = JabSingleton<GameSettings>.Instance.TotalSavedCash - Cost;
            JabSingleton<GameSettings>.Instance.SetUpgradeValue(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString(), val + 1);

            SetCost();
        }
    }

    void OnEnable()
    {
        SetCost();
    }

    string UpgradeName
    {
        get
        {
            return transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString();
        }
    }

    public int Cost
    {
        get
        {
            // With Costs [100, 250, 500], for example, level 0 costs 100, level 2 costs 500, and
            // level 3 or higher returns 0, meaning maxed out.
            if (transform.parent.GetComponent<UpgradeRoot>().IsCommodity)
            {
                return Costs[0];
            }
            else
            {
                if (PlayerPrefs.GetInt(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString()) < Costs.Count)
                {
                    return Costs[PlayerPrefs.GetInt(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString())];
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    List<int> Costs
    {
        get
        {
            return transform.parent.GetComponent<UpgradeRoot>().Costs;
        }
    }

    public void SetCost()
    {
        CostText.text = "$" + Cost.ToString();
        // A zero price shows no label rather than "$0".
        if (CostText.text == "$0")
        {
            CostText.text = string.Empty;            
        }
        CostText.Commit();
        if (transform.parent.GetComponent<UpgradeRoot>().IsCommodity)
        {
            GetComponent<tk2dSprite>().color = Color.white;
        }
        else
        {
            if (Cost == 0)
            {
                GetComponent<tk2dSprite>().color = Color.black;
            }
            // A maxed upgrade is tinted grey and anything else white. The colour check below
            // disables the collider for any non-white tint, so maxed rows stop receiving clicks.
            if (PlayerPrefs.GetInt(transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString()) >= transform.parent.GetComponent<UpgradeRoot>().NumBars)
            {
                GetComponent<tk2dSprite>().color = Color.grey;
            }
            else
            {
                GetComponent<tk2dSprite>().color = Color.white;
            }
        }

        if (GetComponent<tk2dSprite>().color != Color.white)
        {
            GetComponent<Collider>().enabled = false;
        }
        else
        {
            GetComponent<Collider>().enabled = true;
        }
    }	
}
