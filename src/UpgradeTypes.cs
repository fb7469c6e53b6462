/*
 * Builds the upgrade list from serialized config. Start passes Upgrades to GameSettings, then
 * clones the UpgradeControl row once per entry and fills in its id, prices, commodity flag, texts
 * and icon. It stacks each row under the scroll area and hands every row's button sprite to column
 * 1 of the gamepad navigator.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeTypes : JabSingleton<UpgradeTypes> {

    public enum UpgradeEnum
    {
        /// <summary>
        /// The upgrade rows use member names as PlayerPrefs keys through ToString, so renaming a
        /// member loses its stored level.
        /// </summary>
        ChargeVolume = 0,
        ShotgunAimAndRadius = 1,
        KickPowerUpgrade = 2,
        ShotgunCocker = 3,
        ChargeTanks = 4        
    }

    public UnityEngine.Transform PortionScrollAreaRoot;
    public UpgradeRoot UpgradeControl;
    public GamepadScreenNave Navigator;

    [System.Serializable]
    public class UpgradeNames
    {
        public UpgradeEnum UpgradeName = 0;
        public string UpgradeDisplayName;
        public string Description;
        public int[] Costs;
        public bool Commodity = false;
        public string UpgradeIcon;
    }

    public UpgradeNames[] Upgrades;
    public UpgradeNames GetUpgrade(UpgradeEnum _UpgradeName)
    {
        foreach (UpgradeNames Name in Upgrades)
        {
            if (Name.UpgradeName == _UpgradeName)
            {
                return Name;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the price count of the first entry with that id, or -1 when none matches.
    /// </summary>
    public int GetMaxBars(UpgradeEnum _UpgradeName)
    {
        foreach (UpgradeNames Name in Upgrades)
        {
            if (Name.UpgradeName == _UpgradeName)
            {
                return Name.Costs.Length;
            }
        }
        return -1;
    }

	// Update is called once per frame
	void Update () {        
	}

    // Use this for initialization
    protected void Start()
    {
        JabSingleton<GameSettings>.Instance.SetupUpgrades(Upgrades);

        int i = 0;
        List<GamepadScreenNave.Column.Control> Buttons = new List<GamepadScreenNave.Column.Control>();
        foreach (UpgradeNames UpgradeConfig in Upgrades)
        {                     
            // Each row gets its own list copy of the price array.
            List<int> Costs = new List<int>();
            foreach (int Cost in UpgradeConfig.Costs)
            {
                Costs.Add(Cost);
            }

            UpgradeRoot newer = ((GameObject)Instantiate(UpgradeControl.gameObject)).GetComponent<UpgradeRoot>();
            newer.UpgradeName = UpgradeConfig.UpgradeName;
            newer.Costs = Costs;

            newer.transform.parent = PortionScrollAreaRoot;
            // Rows are spaced 6 units apart, each shifted down by half its BG height; with a BG
            // height of 4, rows land at Y -2, -8 and -14.
            newer.transform.localPosition = Vector3.zero - new Vector3(0, ((i++ * 6) + newer.transform.FindChild("BG").GetComponent<Renderer>().bounds.size.y / 2), 0);            

            // IsCommodity is assigned before SetCost, so the first refresh prices the row as
            // configured.
            newer.IsCommodity = UpgradeConfig.Commodity;
            newer.Button.GetComponent<UpgradeButton>().SetCost();
            newer.Description = UpgradeConfig.Description;
            newer.Title = UpgradeConfig.UpgradeDisplayName;            

            newer.IconSpriteName = UpgradeConfig.UpgradeIcon;

            GamepadScreenNave.Column.Control newControl = new GamepadScreenNave.Column.Control();
            newControl.UIElement = newer.Button.GetComponent<tk2dSprite>();
            Buttons.Add(newControl);
        }
        // Replaces column 1's elements wholesale, in the same order as the rows.
        Navigator.Columns[1].Elements = Buttons.ToArray();
        PortionScrollAreaRoot.GetComponent<ScrollArea>().UpperOffset = 25.0f;
    }
}
