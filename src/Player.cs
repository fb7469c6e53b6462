using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rider on the bike: rides along the road with its PathOrbiter (at Orbit.Speed), charges,
/// turns invincible for a while, refuels, holds up weapons and crashes. A game reset puts it back
/// on the bike.
/// </summary>
public class Player : JabSingleton<Player>
{
    //$$ start static
    #region Static variables and functions
    //$$ end static

    #endregion

    //$$ start nonstatic
    #region Unity overrides
    protected void Start()
    {
        Fuel = MaxFuel;
        JabSingleton<GameManager>.Instance.OnGameReset += OnGameReset;
    }

    protected void OnDestroy()
    {
        if (JabSingleton<GameManager>.IsAlive)
        {
            JabSingleton<GameManager>.Instance.OnGameReset -= OnGameReset;
        }
    }

    protected void Update()
    {
        float delta = JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
        m_invincibleTimer = Mathf.Max(0.0f, m_invincibleTimer - delta);
    }

    #endregion

    #region Actions
    /// <summary>
    /// Charging speeds the bike up by ChargeSpeedFactor until the charge stops.
    /// </summary>
    public void Charge(bool _Charging)
    {
        if (_Charging == m_charging || m_crashed)
        {
            return;
        }
        m_charging = _Charging;
        Orbit.Speed = m_charging ? Orbit.Speed * ChargeSpeedFactor : Orbit.Speed / ChargeSpeedFactor;
    }

    public void StopCharge()
    {
        Charge(false);
    }

    /// <summary>
    /// Invincible for InvincibleTime seconds of game time; a second pickup starts the time again.
    /// </summary>
    public void MakeInvincible()
    {
        m_invincibleTimer = InvincibleTime;
    }

    /// <summary>
    /// The rider is thrown off: the bodies of its limbs get the given velocity. The bike stops.
    /// </summary>
    public void Crash(Vector3 _Force)
    {
        if (!m_crashed)
        {
            StopCharge();
            m_speedBeforeCrash = Orbit.Speed;
            Orbit.Speed = 0.0f;
            m_crashed = true;
        }
        foreach (Rigidbody body in RiderBodies())
        {
            body.isKinematic = false;
            body.velocity = _Force;
        }
    }

    public void FuelUp()
    {
        Fuel = MaxFuel;
    }

    public void HoldUpWeapon()
    {
        WeaponRaised = true;
    }

    /// <summary>
    /// The bike ran a zombie down: it counts in the kill tally.
    /// </summary>
    public void ZombieHit()
    {
        JabSingleton<GameSettings>.Instance.NumZombiesKilled += 1;
    }

    /// <summary>
    /// Back on the bike at the speed it rode before it crashed or charged.
    /// </summary>
    void OnGameReset(JabJect _Sender, object _Data)
    {
        StopCharge();
        if (m_crashed)
        {
            Orbit.Speed = m_speedBeforeCrash;
            m_crashed = false;
        }
        m_invincibleTimer = 0.0f;
        WeaponRaised = false;
        Fuel = MaxFuel;
        foreach (Rigidbody body in RiderBodies())
        {
            body.velocity = Vector3.zero;
            body.isKinematic = true;
        }
    }

    /// <summary>
    /// The bodies of the rider's limbs.
    /// </summary>
    List<Rigidbody> RiderBodies()
    {
        List<Rigidbody> bodies = new List<Rigidbody>();
        foreach (PlayerLimb limb in GetComponentsInChildren<PlayerLimb>())
        {
            if (limb.GetComponent<Rigidbody>() != null)
            {
                bodies.Add(limb.GetComponent<Rigidbody>());
            }
        }
        return bodies;
    }
    #endregion

    //$$ start Exclude from code generation
    #region Fields
    private bool m_charging = false;
    private bool m_crashed = false;
    private float m_invincibleTimer = 0.0f;
    private float m_speedBeforeCrash = 0.0f;
    public float AdditionalSpeed = 0.0f;
    public float ChargeSpeedFactor = 1.5f;
    public float InvincibleTime = 5.0f;
    public float MaxFuel = 1.0f;
    #endregion

    #region Properties
    public bool IsCharging
    {
        get { return m_charging; }
    }

    public bool IsInvincible
    {
        get { return m_invincibleTimer > 0.0f; }
    }

    public bool IsCrashed
    {
        get { return m_crashed; }
    }

    public float Fuel
    {
        get;
        set;
    }

    public bool WeaponRaised
    {
        get;
        private set;
    }
    #endregion

    #region GameObject refereces
    public PathOrbiter Orbit;
    public GameObject Bike;
    public Transform BikeForward;
    #endregion
}
