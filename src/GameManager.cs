using UnityEngine;

/// <summary>
/// The game's state (menu, upgrade screen, playing), the reset and main-menu events, and the tallies
/// of the current game.
/// </summary>
public class GameManager : JabSingleton<GameManager>
{
    //$$ start static
    #region Static variables and functions
    public enum GameState
    {
        Initializing,
        Upgrades,
        Playing
    }
    //$$ end static

    #endregion

    //$$ start nonstatic
    #region Game flow
    /// <summary>
    /// Starts the game again: this game's tallies are cleared, then OnGameReset is raised.
    /// </summary>
    public void ResetGame()
    {
        NumRivalsKnockedThisGame = 0;
        if (OnGameReset != null)
        {
            OnGameReset(this, null);
        }
    }

    /// <summary>
    /// Back to the title: the state returns to Initializing, then OnMainMenu is raised.
    /// </summary>
    public void MainMenu()
    {
        State = GameState.Initializing;
        if (OnMainMenu != null)
        {
            OnMainMenu(this, null);
        }
    }

    /// <summary>
    /// Leaves the upgrade screen for the main menu.
    /// </summary>
    public void GoBack()
    {
        MainMenu();
    }
    #endregion

    //$$ start Exclude from code generation
    #region Properties
    public GameState State
    {
        get;
        set;
    }

    public int NumRivalsKnockedThisGame
    {
        get;
        set;
    }

    /// <summary>
    /// The saved cash.
    /// </summary>
    public int CashAmount
    {
        get { return JabSingleton<GameSettings>.Instance.TotalSavedCash; }
        set { JabSingleton<GameSettings>.Instance.TotalSavedCash = value; }
    }
    #endregion

    #region Events
    public JabJect.EventOccured OnGameReset;
    public JabJect.EventOccured OnMainMenu;
    #endregion

    #region GameObject refereces
    public Transform TargetPopulate;
    #endregion
}
