using UnityEngine;

/// <summary>
/// The rider's shotgun: a click on the fire button with shells left spends one and raises
/// ShotGunFired.
/// </summary>
public class ShotgunArm : JabSingleton<ShotgunArm>
{
    #region Fields
    public int Ammo = 0;
    #endregion

    #region Events
    public JabJect.EventOccured ShotGunFired;
    #endregion

    #region Unity overrides
    protected void Start()
    {
        JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate += OnFire;
    }

    protected void OnDestroy()
    {
        if (JabSingleton<PowerButtonManager>.IsAlive)
        {
            JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate -= OnFire;
        }
    }
    #endregion

    void OnFire(JabUIObj _Button)
    {
        if (Ammo <= 0)
        {
            return;
        }
        Ammo -= 1;
        if (ShotGunFired != null)
        {
            ShotGunFired(this, null);
        }
    }
}
