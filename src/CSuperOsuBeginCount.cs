/*
 * Sets the FSM's "RoundInfo" string to "Round N", or to "Final Round" when nRound is -1, and then
 * sends "finalround".
 */
using UnityEngine;

/// <summary>
/// 魅力大挑战：Round切换
/// </summary>
public class CSuperOsuBeginCount : MonoBehaviour
{
    /// <summary>
    /// 开始第Round
    /// </summary>
    public void ReBeginRoundCount(int nRound, bool IsSpecial)
    {
        HutongGames.PlayMaker.FsmString oRoundInfo = m_FSM.FsmVariables.GetFsmString("RoundInfo");
        if (oRoundInfo != null)
        {
            if (nRound != -1)
            {
                oRoundInfo.Value = "Round " + nRound.ToString();
            }
            else
            {
                oRoundInfo.Value = "Final Round";
            }
        }
        // The event is sent even when the FSM has no RoundInfo variable.
        m_FSM.SendEvent("finalround");
    }

    [SerializeField]
    private PlayMakerFSM m_FSM;
}
