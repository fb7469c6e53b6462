/*
 * Holds one upgrade row's id, commodity flag and price list, which UpgradeTypes sets. Write-only
 * setters push title, description and icon into named children.
 */
using UnityEngine;
using System.Collections.Generic;


public class UpgradeRoot : JabJect {
    public bool IsCommodity;
    /// <summary>
    /// There is one bar per price, so both the bar count and the level cap follow the length of
    /// Costs.
    /// </summary>
    public int NumBars
    {
        get
        {
            return Costs.Count;
        }
    }

    public string Title
    {
        set
        {
            // Looks up the child by the exact name "Title" on every set and commits the text mesh
            // so the change is rebuilt.
            transform.FindChild("Title").GetComponent<tk2dTextMesh>().text = value;
            transform.FindChild("Title").GetComponent<tk2dTextMesh>().Commit();
        }
    }

    public string Description
    {
        set
        {
            transform.FindChild("Description").GetComponent<tk2dTextMesh>().text = value;
            transform.FindChild("Description").GetComponent<tk2dTextMesh>().Commit();
        }
    }

    public UpgradeTypes.UpgradeEnum UpgradeName = 0;

    public JabUIObj Button
    {
        get
        {
            return transform.FindChild("Button").GetComponent<JabUIObj>();
        }
    }

    public tk2dSprite IconSprite;
    public string IconSpriteName
    {
        set
        {
            IconSprite.spriteId = IconSprite.GetSpriteIdByName(value);
        }
    }

    public List<int> Costs;

    void OnEnable()
    {
        JabSingleton<JabberStats>.Instance.LogEvent("UpgradeRootStarted", false);
    }
}
