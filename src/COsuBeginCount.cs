/*
 * Sets the PlayMaker FSM's RoundInfo string to "Round N", or to "Final Round" when given -1, and
 * then fires "finalround" in both cases.
 */
using UnityEngine;



public class COsuBeginCount : MonoBehaviour {
	[SerializeField]
	PlayMakerFSM m_FSM;


	public void ReBeginRoundCount(int nRound, bool IsSpecial)
	{
		// Message Sending To PlayMakerFSM
		HutongGames.PlayMaker.FsmString roundInfo = m_FSM.FsmVariables.GetFsmString("RoundInfo");
		if ( roundInfo != null )
		{
            if (nRound != -1)
                roundInfo.Value = "Round " + nRound.ToString();
            else
                roundInfo.Value = "Final Round";
		}

        m_FSM.SendEvent("finalround");
	}
}
