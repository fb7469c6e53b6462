/*
 * Runs the boost gauge as a three-state cycle. When full, it waits for a held mouse press on the
 * gauge body, and Charge then drains Value while Player charges. An empty gauge stops the charge
 * and, after a short delay, refills until ready again. Each Update drives the fill cutoff, glow
 * position and glow alpha from Value and swaps the red or blue materials by state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoostFadeIn : JabSingleton<BoostFadeIn> {
    public Camera ObjectCamera;

    public Material Mat;
    public Renderer BoostBody;
    public tk2dSprite GlowEnd;

    public Material Red;
    public Material Blue;
    public Renderer BoostText;

    Vector3 m_baseScale;
    /// <summary>
    /// Pulse strength, set to 1 when the gauge becomes ready. It decays each frame and meanwhile
    /// scales the gauge up to 1.1 times its base size.
    /// </summary>
    float m_informCharge = 0.0f;

    public float Value = 0.5f;
    enum ChargeState
    {
        IsCharging,
        IsRecharging,
        ReadyToFire
    }
    ChargeState m_state = ChargeState.IsRecharging;
    /// <summary>
    /// Seconds of game time to wait after emptying before refilling starts; Charge resets it to
    /// 0.5.
    /// </summary>
    float m_chargeDelay = 0.5f;

    public void Charge()
    {
        m_chargeDelay = 0.5f;
        Value = 1;
        m_state = ChargeState.IsCharging;

        // Both cutoffs are zeroed so either material shows fully, until the state switch below
        // hides the unused one by setting its cutoff to 1.
        Blue.SetFloat("_Cutoff", 0.0f);
        Red.SetFloat("_Cutoff", 0.0f);
        JabSingleton<Player>.Instance.Charge(true);
    }

    protected void Start()
    {        
        m_baseScale = LocalScale;
    }

    protected void Update()
    {
        // Need to clamp it DAMMIT
        Value = Mathf.Clamp(Value, 0, 1);
        

        // Cutoff is 1 - Value, so a full gauge uses cutoff 0 and an empty one uses cutoff 1. Mat
        // is reassigned later in this method, so a material swap takes effect on the next frame.
        Mat.SetFloat("_Cutoff", 1 - Value);

        Vector3 endPoint = GlowEnd.transform.localPosition;
        float Min = -BoostBody.bounds.size.x / 2.6f / LocalScale.z;
        float Max = BoostBody.bounds.size.x / 2.6f / LocalScale.z;
        endPoint.x = JabMath.LinearInterpolate(Min, Max, Value);
        GlowEnd.transform.localPosition = endPoint;

        Color cused = Color.white;

        // The glow end fades near both ends of the gauge. Above 0.9 the blend factor is (1 -
        // Value) * 10, e.g. 0.5 at Value 0.95; below 0.1 it is Value * 10, e.g. 0.5 at Value 0.05.
        if (Value >= 0.9f)
        {
            cused = GlowEnd.color;


            if (m_state == ChargeState.IsRecharging)
            {
                cused.a = JabMath.LinearInterpolate(0, 1, (1f - Value) * 10);
            }
            else
            {
                cused.a = JabMath.LinearInterpolate(0, 1, (1f - Value) * 10);
            }
            GlowEnd.color = cused;
        }
        else if (Value <= 0.1f)
        {
            cused = GlowEnd.color;
            cused.a = JabMath.LinearInterpolate(0, 1, Value * 10);
            GlowEnd.color = cused;
        }

        switch (m_state)
        {
            case ChargeState.IsCharging:
                Value = JabMath.LinearMoveTowardsDeltaTime(Value, 0.0f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);

                cused = GlowEnd.color;
                cused.g = 0.0f;
                cused.b = 0.0f;
                cused.r = 1.0f;
                GlowEnd.color = cused;

                BoostText.material = Red;
                Mat = Red;
                if (Value == 0.0f)
                {
                    JabSingleton<Player>.Instance.StopCharge();
                    m_state = ChargeState.IsRecharging;                    
                }
                Blue.SetFloat("_Cutoff", 1f);
                break;

            case ChargeState.ReadyToFire:
                RaycastHit hit;
                // Fires only while the left button is held and the ray from the cursor through
                // ObjectCamera hits the gauge body's collider within 10000 units.
                if (Input.GetMouseButton(0) && this.BoostBody.GetComponent<Collider>().Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition), out hit, 10000))
                {
                    Charge();
                }

                cused = GlowEnd.color;
                cused.g = 1.0f;
                cused.b = 1.0f;
                cused.r = 1.0f;
                GlowEnd.color = cused;
                BoostText.material = Blue;
                Mat = Blue;
                Red.SetFloat("_Cutoff", 1.0f);
                break;

            case ChargeState.IsRecharging:
                m_chargeDelay = JabMath.LinearMoveTowardsDeltaTime(m_chargeDelay, 0.0f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);

                // Refill starts only after the delay has run down to 0; reaching exactly 1
                // switches to ReadyToFire and starts the scale pulse.
                if (m_chargeDelay == 0.0f)
                {
                    Value = JabMath.LinearMoveTowardsDeltaTime(Value, 1, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
                    cused = GlowEnd.color;
                    cused.g = 1.0f;
                    cused.b = 1.0f;
                    cused.r = 1.0f;
                    GlowEnd.color = cused;

                    if (Value == 1.0f)
                    {
                        m_state = ChargeState.ReadyToFire;
                        m_informCharge = 1;
                    }
                }

                BoostText.material = Blue;
                Mat = Blue;
                Red.SetFloat("_Cutoff", 1f);

                break;
        }

        if (m_informCharge > 0)
        {
            m_informCharge = JabMath.LinearMoveTowards(m_informCharge, 0, 1.5f);
            LocalScale = JabMath.LinearInterpolate(m_baseScale, m_baseScale*1.1f, m_informCharge);
        }
    }
}
