/*
 * Shows the current and total round numbers on labels and slides the panel in and out through
 * PlayMaker events; Init sets the total and resets the current round to 1.
 */
using UnityEngine;

public class CSuperOsuRoundInfo : MonoBehaviour
{
    [SerializeField]
    UILabel m_LableCurRound;
    [SerializeField]
    UILabel m_LableRoundCount;

    [SerializeField]
    PlayMakerFSM m_PlayerFSM;

    private int m_RoundCount;

    private int m_Round = 1;

    /// <summary>
    /// Setting the round also refreshes the current-round label when it is assigned.
    /// </summary>
    private int RoundNum
    {
        get { return m_Round; }
        set
        {
            m_Round = value;
            if (m_LableCurRound != null)
            {
                m_LableCurRound.text = m_Round.ToString();
            }
        }
    }
    
    public void Init(int nRoundCount)
    {
        m_RoundCount = nRoundCount;
        RoundNum = 1;
        if (m_LableRoundCount != null)
        {
            m_LableRoundCount.text = m_RoundCount.ToString();
        }
    }

    public void ShowRoundInfo(int mRoundIndex)
    {
        RoundNum = mRoundIndex;
        m_PlayerFSM.SendEvent("padin");
    }

    public void HideRoundInfo()
    {
        m_PlayerFSM.SendEvent("padout");
    }
}
