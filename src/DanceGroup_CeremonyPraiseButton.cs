/*
 * Forwards a praise click for the player set by InitPraiseButton to the ceremony window's
 * RequestPraiseRookie, and does nothing when no window is assigned.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_CeremonyPraiseButton : MonoBehaviour 
{
	[SerializeField]
	private DanceGroup_CeremonyWnd			m_CeremonyControl;

	private CeremonyPlayerShowInfo			m_PlayerInfo;


	// 初始化
	public void InitPraiseButton(CeremonyPlayerShowInfo playerInfo)
	{
		m_PlayerInfo = playerInfo;
	}


	#region 点击事件相关

	// 点击 赞
	private void OnClickPraiseBtn()
	{
		if (m_CeremonyControl != null)
		{
			m_CeremonyControl.RequestPraiseRookie(m_PlayerInfo);
		}
	}

	#endregion
}
