/*
 * Shows the Hover sprite in place of the button's own renderer while the button is pressed, and
 * switches back on release.
 */
using UnityEngine;

public class JabUiButton : JabUIObj
{
    public tk2dSprite Hover;
	// Use this for initialization
	protected virtual void Start ()
    {
        // Turn off renderer
        if (Hover != null)
            Hover.GetComponent<Renderer>().enabled = false;
	}

    protected override void MouseDown(Vector3 _Pos)
    {
        base.MouseDown(_Pos);

        // Activate outline
        if (Hover != null)
        {
            GetComponent<Renderer>().enabled = false;
            Hover.GetComponent<Renderer>().enabled = true;
        }
    }

    protected override void MouseUp()
    {
        base.MouseUp();

        //Turn off outline
        if (Hover != null)
        {
            GetComponent<Renderer>().enabled = true;
            Hover.GetComponent<Renderer>().enabled = false;
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Restores the normal look on every frame the left mouse button is up, whether or not
        // MouseUp arrived for this button.
        if (!Input.GetMouseButton(0) && Hover != null)
        {
            GetComponent<Renderer>().enabled = true;
            Hover.GetComponent<Renderer>().enabled = false;
        }
    }
}
