/*
 * Counts the cash picked up in the current game and adds each pickup to the saved total in
 * GameSettings. The game count drops to zero when GameManager raises its reset or main-menu event;
 * the saved total is kept.
 */
using UnityEngine;

/// <summary>
/// Cash picked up in the current game; every pickup is also added to the saved cash.
/// </summary>
public class Cash : JabSingleton<Cash>
{
    #region Properties
    public int TotalCashInGame
    {
        get;
        private set;
    }
    #endregion

    #region Unity overrides
    protected void Start()
    {
        JabSingleton<GameManager>.Instance.OnGameReset += OnRestart;
        JabSingleton<GameManager>.Instance.OnMainMenu += OnRestart;
    }

    protected void OnDestroy()
    {
        // IsAlive only looks for a GameManager, while Instance would build a new one during
        // teardown just to unsubscribe.
        if (JabSingleton<GameManager>.IsAlive)
        {
            JabSingleton<GameManager>.Instance.OnGameReset -= OnRestart;
            JabSingleton<GameManager>.Instance.OnMainMenu -= OnRestart;
        }
    }
    #endregion

    public void AddCash(int _Amount)
    {
        TotalCashInGame += _Amount;
        JabSingleton<GameSettings>.Instance.TotalSavedCash += _Amount;
    }

    void OnRestart(JabJect _Sender, object _Data)
    {
        TotalCashInGame = 0;
    }
}
