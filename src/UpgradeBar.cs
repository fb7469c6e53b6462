/*
 * Draws the level bar for one upgrade row. Start reads the bar count and commodity flag from the
 * parent UpgradeRoot and deactivates itself for commodities; otherwise it clones one UpgradeBit
 * per bar. While the game is on the upgrade screen, FixedUpdate re-reads the owned level from
 * PlayerPrefs and lights that many bits from the left.
 */
using UnityEngine;
using System.Collections.Generic;


public class UpgradeBar : JabJect {

    public UpgradeBit UpgradeSegment;    
    private int m_numSegments = 5;
    private int m_numLit = 0;
    private List<UpgradeBit> m_bits = new List<UpgradeBit>();
    private string m_upgradeName = string.Empty;
    private bool IsCommodity = false;

    protected void Start()
    {
        m_numSegments = transform.parent.GetComponent<UpgradeRoot>().NumBars;
        IsCommodity = transform.parent.GetComponent<UpgradeRoot>().IsCommodity;

        if (IsCommodity)
        {
            gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < m_numSegments; i++)
        {
            GameObject Seg = (GameObject)Object.Instantiate(UpgradeSegment.gameObject);
            
            Seg.transform.parent = transform;
            // Segments are laid left to right, each offset by 1.05 times its rendered width,
            // leaving a small gap.
            Seg.transform.localPosition = new Vector3(Seg.GetComponent<Renderer>().bounds.size.x * 1.05f * i, 0, 0);
            Seg.GetComponent<UpgradeBit>().Lit = false;
            // The clone and its first child take this bar's layer so they render with the bar.
            Seg.layer = gameObject.layer;
            Seg.transform.GetChild(0).gameObject.layer = Seg.layer;
            Seg.transform.localScale = Vector3.one;

            m_bits.Add(Seg.GetComponent<UpgradeBit>());
        }

        m_upgradeName = transform.parent.GetComponent<UpgradeRoot>().UpgradeName.ToString();

        if (m_upgradeName != string.Empty)
        {
            m_numLit = PlayerPrefs.GetInt(m_upgradeName);
        }
    }

    void FixedUpdate()
    {
        if (JabSingleton<GameManager>.Instance.State != GameManager.GameState.Upgrades)
        {
            return;
        }

        if (m_numLit > m_numSegments)
        {
            print("WARNING: NUM LIT IS HIGHER THAN NUM SEGMENTS! " + m_numLit + " " + m_numSegments);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so an unbought upgrade lights nothing;
        // for example, level 2 of 5 lights bits 0 and 1.
        m_numLit = PlayerPrefs.GetInt(m_upgradeName);

        for (int i = 0; i < m_bits.Count; i++)
        {
            if (i < m_numLit)
            {
                m_bits[i].Lit = true;
            }
            else
            {
                m_bits[i].Lit = false;
            }
        }
    }    
}
