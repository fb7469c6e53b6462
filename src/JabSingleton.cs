using UnityEngine;

/// <summary>
/// One live instance of T reached from anywhere: the one in the scene, or a new one made on its own
/// GameObject when none lives.
/// </summary>
public class JabSingleton<T> : JabJect where T : JabJect
{
    #region Static variables and functions
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (!IsAlive)
            {
                m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Whether an instance lives; asking makes none.
    /// </summary>
    public static bool IsAlive
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = (T)FindObjectOfType(typeof(T));
            }
            return m_instance != null;
        }
    }
    #endregion
}
