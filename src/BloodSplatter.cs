/*
 * Drives a one-shot blood splat on a singleton sprite: Start hides it with zero alpha, GoSplat
 * makes it opaque, and each Update eases alpha back toward 0 and derives ScaleY from it.
 */
using UnityEngine;

public class BloodSplatter : JabSingleton<BloodSplatter> {
    private tk2dSprite m_bloodSplatter;
    
	// Use this for initialization
	protected void Start () {        
        print(name);
        m_bloodSplatter = GetComponent<tk2dSprite>();        
        Alpha = 0;
	}

    public void GoSplat()
    {        
        Alpha = 1;
    }

    protected void Update()
    {        
        Alpha = JabMath.LinearMoveTowards(Alpha, 0, 1);
        ScaleY = JabMath.LinearInterpolate(60, 20, Alpha);
    }

    /// <summary>
    /// Alpha lives in the sprite colour, so the setter rebuilds the whole Color and keeps the RGB
    /// values.
    /// </summary>
    float Alpha
    {
        get
        {
            return m_bloodSplatter.color.a;
        }
        set
        {
            m_bloodSplatter.color = new Color(m_bloodSplatter.color.r, m_bloodSplatter.color.g, m_bloodSplatter.color.b, value);
        }
    }
}
