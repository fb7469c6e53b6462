using UnityEngine;

/// <summary>
/// Gamepad navigation grid of a screen: columns of selectable sprites.
/// </summary>
public class GamepadScreenNave : JabJect
{
    [System.Serializable]
    public class Column
    {
        [System.Serializable]
        public class Control
        {
            public tk2dSprite UIElement;
        }

        public Control[] Elements;
    }

    #region Fields
    public Column[] Columns;
    #endregion
}
