using UnityEngine;

/// <summary>
/// Saved settings and tallies kept in PlayerPrefs: saved cash, zombies killed and upgrade levels
/// (each stored under its upgrade's name).
/// </summary>
public class GameSettings : JabSingleton<GameSettings>
{
    #region Fields
    private const string TotalSavedCashPref = "TotalSavedCash";
    private const string NumZombiesKilledPref = "NumZombiesKilled";
    private UpgradeTypes.UpgradeNames[] m_upgrades = new UpgradeTypes.UpgradeNames[0];
    #endregion

    #region Properties
    public int TotalSavedCash
    {
        get { return PlayerPrefs.GetInt(TotalSavedCashPref); }
        set { PlayerPrefs.SetInt(TotalSavedCashPref, value); }
    }

    public int NumZombiesKilled
    {
        get { return PlayerPrefs.GetInt(NumZombiesKilledPref); }
        set { PlayerPrefs.SetInt(NumZombiesKilledPref, value); }
    }
    #endregion

    #region Upgrades
    /// <summary>
    /// Keeps the upgrade configuration that GetUpgradeProp measures levels against.
    /// </summary>
    public void SetupUpgrades(UpgradeTypes.UpgradeNames[] _Upgrades)
    {
        m_upgrades = _Upgrades;
    }

    public void SetUpgradeValue(string _Name, int _Level)
    {
        PlayerPrefs.SetInt(_Name, _Level);
    }

    /// <summary>
    /// The saved level over the upgrade's number of costs, at most 1; 0 for an upgrade missing from
    /// the configuration.
    /// </summary>
    public float GetUpgradeProp(UpgradeTypes.UpgradeEnum _Upgrade)
    {
        foreach (UpgradeTypes.UpgradeNames upgrade in m_upgrades)
        {
            if (upgrade.UpgradeName == _Upgrade && upgrade.Costs != null && upgrade.Costs.Length > 0)
            {
                return Mathf.Min(1.0f, PlayerPrefs.GetInt(_Upgrade.ToString()) / (float)upgrade.Costs.Length);
            }
        }
        return 0.0f;
    }
    #endregion
}
