/*
 * Shows a combo counter. Setting ComboCount rewrites the label and drives a PlayMaker FSM:
 * "effectin" when the count first reaches m_DisplayerThreshold, "count" on later updates while it
 * is shown, and "effectout" when it drops below.
 */
using UnityEngine;

/// <summary>
/// 魅力大挑战: Combo连击
/// </summary>
public class CSuperOsuCombo : MonoBehaviour
{
    /// <summary>
    /// Combo计数
    /// </summary>
    public int ComboCount
    {
        get { return m_ComboCount; }
        set
        {
            m_ComboCount = value;
            SetComboNum(m_ComboCount);
        }
    }

    private void SetComboNum(int nCombo)
    {
        // E.g. with threshold 5: 4 sends nothing, 5 sends effectin, 6 sends count and 0 sends
        // effectout.
        if (nCombo < m_DisplayerThreshold)
        {
            if (m_bdisplayer)
            {
                m_FSM.SendEvent("effectout");
                m_bdisplayer = false;
            }
        }
        else
        {
            if (!m_bdisplayer)
            {
                m_FSM.SendEvent("effectin");
                m_bdisplayer = true;
            }
            else
            {
                m_FSM.SendEvent("count");
            }
            m_Lable.text = m_ConstText + nCombo.ToString();
            gameObject.SetActive(true);
        }
    }

    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private UILabel m_Lable;
    private int m_ComboCount = 0;
    private bool m_bdisplayer = false;
    [SerializeField]
    private int m_DisplayerThreshold = 5;
    /// <summary>
    /// Markup prefix placed before the number in the label.
    /// </summary>
    private string m_ConstText = "[00a7d8]C[5add45]O[ffe805]M[ffa243]B[ff575e]O [ff1cac]";
}
