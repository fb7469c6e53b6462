using UnityEngine;

/// <summary>
/// Game pad shoulder buttons by name, and whether a controller is plugged in.
/// </summary>
public class JabInput : JabSingleton<JabInput>
{
    #region Properties
    /// <summary>
    /// True while any joystick with a name is connected.
    /// </summary>
    public bool CustomControllerConnected
    {
        get
        {
            foreach (string name in Input.GetJoystickNames())
            {
                if (!string.IsNullOrEmpty(name))
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    /// <summary>
    /// True in the frame the shoulder button "L1", "R1", "L2" or "R2" goes down.
    /// </summary>
    public bool GetJoyPadButtonDown(string _Button)
    {
        switch (_Button)
        {
            case "L1":
                return Input.GetKeyDown(KeyCode.JoystickButton4);
            case "R1":
                return Input.GetKeyDown(KeyCode.JoystickButton5);
            case "L2":
                return Input.GetKeyDown(KeyCode.JoystickButton6);
            case "R2":
                return Input.GetKeyDown(KeyCode.JoystickButton7);
            default:
                return false;
        }
    }
}
