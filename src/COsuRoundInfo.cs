/*
 * Shows the current round number and the round total on labels, and plays the round pad in or out
 * through PlayMaker events. Init fills the total and resets the round to 1. ShowRoundInfo then
 * updates the number and sends "padin", and HideRoundInfo sends "padout".
 */
using UnityEngine;

/// <summary>
/// ʾǰϼ
/// </summary>
public class COsuRoundInfo : MonoBehaviour
{
    int m_RoundCount;

    int m_Round = 1;
    /// <summary>
    /// ǰеڼ
    /// </summary>

    int RoundNum
    {
        get
        {
            return m_Round;
        }
        set
        {
            m_Round = value;
            // Setting RoundNum also refreshes the label when one is assigned.
            if (m_LableCurRound != null)
            {
                m_LableCurRound.text = m_Round.ToString();
            }
        }
    }

    [SerializeField]
    private UILabel m_LableCurRound;

    /// <summary>
    /// ؼļ֣Ŀǰֻ 1
    /// </summary>
    [SerializeField]
    private UILabel m_LableRoundCount;

    /// <summary>
    /// FSM
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_PlayerFSM;

    //ʼϼеһӦ㴦һ̬
    public void Init(int nRoundCount)
    {

        //ʾȫ
        m_RoundCount = nRoundCount;
        // Goes through the RoundNum setter so the label shows 1 right away.
        RoundNum = 1;
        if (m_LableRoundCount != null)
        {
            m_LableRoundCount.text = m_RoundCount.ToString();
        }
    }
    /// <summary>
    /// ʾǰֵ
    /// </summary>
    /// <param name="mRoundIndex"></param>
    public void ShowRoundInfo(int mRoundIndex)
    {
        RoundNum = mRoundIndex;
        // The label is updated before the pad animation is triggered.
        m_PlayerFSM.SendEvent("padin");
    }

    /// <summary>
    /// ص֮ǰǵأҪʾ
    /// </summary>
    public void HideRoundInfo()
    {
        m_PlayerFSM.SendEvent("padout");
    }
}
