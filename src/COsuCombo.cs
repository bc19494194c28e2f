using UnityEngine;

/// <summary>
/// Shows the running combo as a coloured label driven by a PlayMaker FSM; setting ComboCount stores
/// the value and updates the display in one step.
/// </summary>
public class COsuCombo : MonoBehaviour
{
    [SerializeField]
    PlayMakerFSM m_FSM;

    [SerializeField]
    UILabel m_Lable;

    int m_ComboCount;

    bool m_bdisplayer;

    [SerializeField]
    int m_DisplayerThreshold = 5;

    /// <summary>
    /// A colour-coded prefix placed in front of the number in the label text.
    /// </summary>
    string m_ConstText = "[00a7d8]"+"C"
                          +"[5add45]"+"O"
                            +"[ffe805]"+"M"
                          +"[ffa243]"+"B"
                          +"[ff575e]"+"O"
                            +" [ff1cac]";

    public int ComboCount
    {
        get
        {
            return m_ComboCount;
        }
        set
        {
            m_ComboCount = value;
            SetComboNum(m_ComboCount);
        }
    }

    /// <summary>
    /// For example, with the default threshold 5, going from 4 to 5 sends "effectin", 6 sends
    /// "count", and a reset to 0 sends "effectout" once.
    /// </summary>
    private void SetComboNum(int nCombo)
    {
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
}
