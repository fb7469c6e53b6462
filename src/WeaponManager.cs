using UnityEngine;

/// <summary>
/// The weapon the rider holds; a weapon pickup becomes the held one.
/// </summary>
public class WeaponManager : JabSingleton<WeaponManager>
{
    #region Properties
    /// <summary>
    /// Null until a weapon is picked up.
    /// </summary>
    public ItemCrate.GoodyType? HeldWeapon
    {
        get;
        private set;
    }
    #endregion

    /// <summary>
    /// True when the goody is a weapon, which is then held; false for other goodies.
    /// </summary>
    public bool SelectedWeapon(ItemCrate.GoodyType _Goody)
    {
        switch (_Goody)
        {
            case ItemCrate.GoodyType.ShotGun:
            case ItemCrate.GoodyType.Mace:
            case ItemCrate.GoodyType.BaseballBat:
                HeldWeapon = _Goody;
                return true;
            default:
                return false;
        }
    }
}
