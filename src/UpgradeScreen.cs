/*
 * Controls the upgrade menu's visibility and scroll limits. Start wires the back button and the
 * slide-complete callback, parks the back button 2 units low, pushes the slider out, turns off the
 * camera and sizes the ScrollArea from the content height. Update idles until the game enters
 * Upgrades. It then enables camera, scroll area, renderers and buttons while the slider slides in,
 * and disables them once it has slid out. OnBack notifies listeners, slides out and asks
 * GameManager to go back.
 */
using UnityEngine;
using System.Collections;

public class UpgradeScreen : JabSingleton<UpgradeScreen> {
    /// <summary>
    /// True while the screen is idle. Update skips everything until the game state becomes
    /// Upgrades, and the slide-out teardown sets it back to true.
    /// </summary>
    bool m_noMoreUpdates = true;
    public bool DestroyOnExit = false;
    public JabUiButton Back2;    
    public SlideInUpgrades Slider;
    public JabJect.EventOccured OnBackPressed;
    private float m_baseBackPosY = 0;    

    IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(0.01f);
        if (Slider.OnSlideComplete == null)
        {
            Back2.ReleasedDelegate += OnBack;
            Slider.OnSlideComplete += OnSlideComplete;
        }
        m_baseBackPosY = Back2.LocalPosY;
        Back2.LocalPosY = m_baseBackPosY-2;

        Slider.PushOut();
        GetComponent<Camera>().enabled = false;

        MeshRenderer[] Rends = Slider.GetComponentsInChildren<MeshRenderer>();

        float minY = float.MaxValue;
        float maxY = float.MinValue;
        foreach (MeshRenderer r in Rends)
        {
            Vector3 local = Slider.transform.InverseTransformPoint(r.bounds.max);
            if (local.y > maxY)
            {
                maxY = local.y;
            }

            local = Slider.transform.InverseTransformPoint(r.bounds.min);

            if (local.y < minY)
            {
                minY = local.y;
            }
        }

        float localCameraUpper = -transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, Slider.LocalPosZ))).y;
        Slider.GetComponent<ScrollArea>().LocalPosY = localCameraUpper;
        Slider.GetComponent<ScrollArea>().LowerOffset = localCameraUpper;

        float ScrollAreaHeight = Mathf.Abs(maxY - minY);        
        float screenHeight = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, Screen.height, Slider.LocalPosZ))).y;

        Slider.GetComponent<ScrollArea>().UpperOffset = ScrollAreaHeight - (screenHeight * 2);
    }

    protected void Start()
    {
        GetComponent<Camera>().enabled = false;
        // Subscriptions are added only when OnSlideComplete has no handler yet, so running this
        // setup again does not register OnBack and OnSlideComplete twice.
        if (Slider.OnSlideComplete == null)
        {
            Back2.ReleasedDelegate += OnBack;
            Slider.OnSlideComplete += OnSlideComplete;
        }
        m_baseBackPosY = Back2.LocalPosY;
        Back2.LocalPosY = m_baseBackPosY - 2;

        Slider.PushOut();        
        GetComponent<Camera>().enabled = false;

        // Finds the content's lowest and highest points in the slider's local space from the
        // bounds corners of every child mesh renderer.
        MeshRenderer[] Rends = Slider.GetComponentsInChildren<MeshRenderer>();

        float minY = float.MaxValue;
        float maxY = float.MinValue;
        foreach (MeshRenderer r in Rends)
        {
            Vector3 local = Slider.transform.InverseTransformPoint(r.bounds.max);
            if (local.y > maxY)
            {
                maxY = local.y;
            }

            local = Slider.transform.InverseTransformPoint(r.bounds.min);

            if (local.y < minY)
            {
                minY = local.y;
            }
        }

        // Projects the bottom-left screen corner at the slider's depth into this object's local
        // space; its negated Y becomes both the scroll area's start position and its lower limit.
        float localCameraUpper = -transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, Slider.LocalPosZ))).y;
        Slider.GetComponent<ScrollArea>().LocalPosY = localCameraUpper;
        Slider.GetComponent<ScrollArea>().LowerOffset = localCameraUpper;

        float ScrollAreaHeight = Mathf.Abs(maxY - minY);
        float screenHeight = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, Screen.height, Slider.LocalPosZ))).y;

        // The upper limit is the content height minus twice the Y of the top screen edge; for
        // example, content 40 tall with the top edge at local Y 10 gives 20.
        Slider.GetComponent<ScrollArea>().UpperOffset = ScrollAreaHeight - (screenHeight*2);
    }

    public void SlideIn()
    {
        Slider.SlideIn();
    }

    void OnBack(JabUIObj _But)
    {
        if (OnBackPressed != null)
        {
            OnBackPressed(this, null);
        }

        Slider.SlideOut();
        JabSingleton<GameManager>.Instance.GoBack();
    }

    /// <summary>
    /// The payload is unboxed as a float, so the slider must send a float. The screen destroys
    /// itself only when DestroyOnExit is set and that value is non-zero.
    /// </summary>
    void OnSlideComplete(JabJect _obj, object _d)
    {        
        if (DestroyOnExit && ((float)_d) != 0)
        {
            Destroy(gameObject);
        }
    }

    protected void Update()
    {
        if (m_noMoreUpdates)
        {
            if (JabSingleton<GameManager>.Instance.State == GameManager.GameState.Upgrades)
            {
                m_noMoreUpdates = false;
            }
            else
            {
                return;
            }
        }

        if (Slider.SlidingIn)
        {
            GetComponent<Camera>().enabled = true;
            GetComponentInChildren<ScrollArea>().enabled = true;
            Back2.LocalPosY = JabMath.MoveTowards(Back2.LocalPosY, m_baseBackPosY, 3, 0.00001f);
            Renderer[] Rends = GetComponentsInChildren<Renderer>();
            // The first renderer's enabled flag stands for all of them, so the enable loop runs
            // once per slide-in rather than every frame.
            if (Rends[0].enabled == false)
            {
                
                for (int i = 0; i < Rends.Length; i++)
                {
                    Rends[i].enabled = true;
                    if (Rends[i].GetComponent<JabUiButton>())
                    {
                        Rends[i].GetComponent<JabUiButton>().enabled = true;
                    }
                }
            }
        }
        else if (Slider.SlidedOut && GetComponent<Camera>().enabled == true)
        {
            GetComponentInChildren<ScrollArea>().enabled = false;
            GetComponent<Camera>().enabled = false;

            Renderer[] Rends = GetComponentsInChildren<Renderer>();
            if (Rends[0].enabled == true)
            {

                for (int i = 0; i < Rends.Length; i++)
                {
                    Rends[i].enabled = false;
                    if (Rends[i].GetComponent<JabUiButton>())
                    {
                        Rends[i].GetComponent<JabUiButton>().enabled = false;
                    }
                }
            }

            // Back to idle until the game next enters Upgrades.
            m_noMoreUpdates = true;
        }

        if (JabSingleton<GameManager>.Instance.State != GameManager.GameState.Upgrades)
        {
            Back2.LocalPosY = JabMath.MoveTowards(Back2.LocalPosY, m_baseBackPosY-2, 3, 0.00001f);
        }
    }
}
