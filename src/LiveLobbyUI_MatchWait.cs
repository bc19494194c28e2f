/*
 * Shows how long the player has waited for a match as minutes and seconds, counting up every frame
 * while the panel is active. Pressing cancel or reaching the time limit cancels the match through
 * the lobby controller and closes the panel, which resets the timer.
 */
using UnityEngine;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;

public class LiveLobbyUI_MatchWait : MonoBehaviour
{
	[SerializeField]
	private LiveLobbyUI_Ctrl m_LiveLobbyCtrl;

	[SerializeField]
	private UILabel m_MinuteLabel;
	[SerializeField]
	private UILabel m_SecondLabel;

	void Update ()
	{
		m_fWaitTime += Time.deltaTime;
		// The seconds are truncated and split; 125.7 seconds gives 2 minutes and 5 seconds, shown
		// as "02" and "05".
		int nWaitSec = (int)m_fWaitTime;
		int nWaitMin = nWaitSec / 60;
		nWaitSec = nWaitSec % 60;

		m_MinuteLabel.text = nWaitMin.ToString("D2");
		m_SecondLabel.text = nWaitSec.ToString("D2");

		// Once the wait passes 300 seconds the match is cancelled and the panel is closed,
		// which resets the time, so this runs only once.
		if (m_fWaitTime > 300)
		{
			m_LiveLobbyCtrl.RequestCancelMatch();
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("MatchWait_TimeOut"));
			CloseUI();
		}
	}

	void OnCancelClick(GameObject obj)
	{
		ProcCancelClick();
	}

	void ProcCancelClick()
	{
		m_LiveLobbyCtrl.RequestCancelMatch();
		CloseUI();
	}

	/// <summary>
	/// Deactivating the object stops Update, so the timer only runs again once the panel is shown.
	/// </summary>
	public void CloseUI()
	{
		m_fWaitTime = 0.0f;
		m_MinuteLabel.text = "00";
		m_SecondLabel.text = "00";
		gameObject.SetActive(false);
	}

	private float m_fWaitTime = 0.0f;
}
