using UnityEngine;

/// <summary>
/// The on-screen power buttons: kick, and shotgun fire, which shows only while the shotgun has
/// shells.
/// </summary>
public class PowerButtonManager : JabSingleton<PowerButtonManager>
{
    #region Fields
    public JabUIObj Kick;
    public JabUIObj ShotGunFire;
    #endregion

    #region Properties
    public bool ShotgunActive
    {
        get { return JabSingleton<ShotgunArm>.IsAlive && JabSingleton<ShotgunArm>.Instance.Ammo > 0; }
    }
    #endregion

    #region Unity overrides
    protected void Update()
    {
        RefreshButtons();
    }
    #endregion

    /// <summary>
    /// Shows the fire button while the shotgun is active and hides it otherwise.
    /// </summary>
    public void RefreshButtons()
    {
        bool show = ShotgunActive;
        if (ShotGunFire.gameObject.activeSelf != show)
        {
            ShotGunFire.gameObject.SetActive(show);
        }
    }
}
