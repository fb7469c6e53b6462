/*
 * Runs the HUD camera that draws the cash icon and the cash text. Each frame it scales the icon
 * and moves CashWadPlaceHolder to the game-camera world point behind the icon's screen position,
 * so grabbed wads fly to where the icon appears. Bump pulses the icon and updates the text; a game
 * reset or a return to the main menu sets the text back to "$0".
 */
using UnityEngine;

public class CashWadCam : JabSingleton<CashWadCam>
{
#region MemberVariables
    public Transform CashWad;
    public tk2dTextMesh CashText;
    /// <summary>
    /// Pulse amount from 0 to 1. Bump sets it to 1 and Update moves it back toward 0 at rate 5.
    /// </summary>
    float m_bumpTimer = 0.0f;
#endregion
    void Start()
    {
        JabSingleton<GameManager>.Instance.OnGameReset += OnRestart;
        JabSingleton<GameManager>.Instance.OnMainMenu += OnRestart;
        // Pins the icon at 10% of screen width and 85% of screen height, 7 units in front of the
        // HUD camera.
        CashWad.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.85f, 7.0f));
    }
    protected void Update()
    {
        this.CashWad.localScale = JabSingleton<CashWadPlaceHolder>.Instance.LocalScale +
                            JabMath.LinearInterpolate(Vector3.zero, Vector3.one * 2.0f, m_bumpTimer);
        Vector3 CashWadScreenPos = GetComponent<Camera>().WorldToScreenPoint(CashWad.position);
        JabSingleton<CashWadPlaceHolder>.Instance.Position =
            JabSingleton<GameCam>.Instance.GetComponent<Camera>().ScreenToWorldPoint(CashWadScreenPos);

        m_bumpTimer = JabMath.MoveTowards(m_bumpTimer, 0.0f, 5.0f, 0.00001f);
    }
    void OnRestart( JabJect j, object o)
    {
        CashText.text = "$0";
        CashText.Commit();
    }
    public void Bump()
    {
        m_bumpTimer = 1.0f;
        // The text is shown only after a wad arrives, so the counter updates when the wad lands,
        // not when it is grabbed.
        CashText.text = "$" + JabSingleton<Cash>.Instance.TotalCashInGame.ToString();
        CashText.Commit();
    }

}
