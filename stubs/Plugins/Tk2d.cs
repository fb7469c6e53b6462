// Stand-in for the 2D sprite toolkit's tk2dSprite and tk2dTextMesh: tint, sprite choice and text, no drawing.
using UnityEngine;

/// <summary>
/// A sprite from a collection of named sprites, tinted by its colour.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    #region Fields
    public Color color = Color.white;
    public int spriteId = 0;
    /// <summary>
    /// The sprite names of the collection, in id order.
    /// </summary>
    public string[] SpriteNames = new string[0];
    #endregion

    /// <summary>
    /// The id of the named sprite in the collection; 0 when no sprite has that name.
    /// </summary>
    public int GetSpriteIdByName(string _Name)
    {
        int index = System.Array.IndexOf(SpriteNames, _Name);
        return index < 0 ? 0 : index;
    }
}

/// <summary>
/// A text mesh: text and colour changes show only after Commit.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    #region Fields
    public string text = string.Empty;
    public Color color = Color.white;
    private string m_shownText = string.Empty;
    private Color m_shownColor = Color.white;
    #endregion

    #region Properties
    public string ShownText
    {
        get
        {
            return m_shownText;
        }
    }

    public Color ShownColor
    {
        get
        {
            return m_shownColor;
        }
    }
    #endregion

    #region Unity overrides
    private void Awake()
    {
        // The mesh is built from the stored text when the object comes to life.
        Commit();
    }
    #endregion

    public void Commit()
    {
        m_shownText = text;
        m_shownColor = color;
    }
}
