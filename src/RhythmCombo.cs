/*
 * Shows the combo counter once the count reaches a threshold and drives its effects through a
 * PlayMaker FSM, with the ComboCount setter as the only entry point.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class RhythmCombo:MonoBehaviour
{
    private int m_ComboCount = 0;
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private CSpriteNumber m_SpriteNumber;

    [SerializeField]
    private int m_DisplayerThreshold = 5;

    private bool m_bdisplayer = false;

    public int ComboCount{
        get{
            return m_ComboCount;
        }
        set{
            m_ComboCount = value;
            SetComboNum(m_ComboCount);
        }
    }

    /// <summary>
    /// With threshold 5, going from 4 to 5 sends "effectin", 6 sends "count", and dropping to 0
    /// sends "effectout" once; below the threshold the number is not updated, and this object is
    /// activated here but never deactivated.
    /// </summary>
    private void  SetComboNum(int nCombo)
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
            m_SpriteNumber.SetScore(nCombo);
            gameObject.SetActive(true);
        }
    }
}
