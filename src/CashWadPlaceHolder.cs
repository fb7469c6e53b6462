/*
 * Moves the cash placeholder each frame to the game-camera world point at 10% of screen width, 90%
 * of screen height and 9.5 units in front.
 */
using UnityEngine;

public class CashWadPlaceHolder : JabSingleton<CashWadPlaceHolder>
{
    protected void Update()
    {
        Vector3 PosPinScreenSpace =
                    JabSingleton<GameCam>.Instance.GetComponent<Camera>().ScreenToWorldPoint(
                    new Vector3(Screen.width * 0.1f, Screen.height * 0.9f, 9.5f));
        Position = PosPinScreenSpace;
    }

}
