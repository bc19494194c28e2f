/*
 * Presents a friend's invitation to a lantern stage and answers it. OnShowWnd takes the invite
 * from the window data and starts a ten-second countdown that Update ticks down. The confirm
 * button, the cancel button and the countdown running out all go through ResponseInvite, which
 * sends the answer to the server. A decline closes the window at once, while an accept leaves it
 * open and waits for a failure or stage-entry reply. A failure reply shows a tip box with CloseUI
 * as its callback.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.VIP;

public class LanternInviteUI_Control : UIWnd 
{
	[SerializeField]
	UILabel			m_FriendName;
	[SerializeField]
	UILabel			m_ZoneName;
	[SerializeField]
	UILabel			m_StageIndex;
	[SerializeField]
	UILabel			m_TimeRemain;

	LanternInviteData	m_InviteData;
	bool				m_CountDown		= false;
	float				m_Time			= 10.0f;

	public override UIFlag UIID
	{
		get
		{ return UIFlag.ui_lanterninvite; }
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		if(null != wndData && null != wndData.ExData)
		{
			m_InviteData	= (LanternInviteData)wndData.ExData;

			InitInviteInfo();
		}

		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	void Start() 
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnswerLanternRequestFail,	OnAnswerLanternRequestFail);
	}

	void Update()
	{
		if(m_CountDown)
		{
			m_Time -= Time.deltaTime;
			// The cast truncates toward zero, so the label holds 00:00 while m_Time is between 1
			// and -1. The automatic decline fires only once m_Time reaches -1 or below, about
			// eleven seconds after showing.
			int time = (int)m_Time;
			if(time < 0)
			{
				m_CountDown	= false;

				ResponseInvite(false);
			}
			else
			{
				m_TimeRemain.text = "00:" + time.ToString("D2");
			}
		}
	}

	void InitInviteInfo()
	{
		m_CountDown	= true;
		m_Time		= 10;
		m_TimeRemain.text  = "00:10";

		m_ZoneName.text			= m_InviteData.m_ZoneName;
		m_StageIndex.text		= SystemTips.GetTipsContent("LanternBoard_BestPos", 
															new string[]{
																string.Empty, 
																string.Empty, 
																m_InviteData.m_StageIndex.ToString()
															}
														);
		m_FriendName.text		= m_InviteData.m_FriendName;			
		ushort	vipLevel		= 0;
		// A friend who is not VIP, or has VIP level 0, gets the name colour for level 0.
		if(m_InviteData.m_IsVIP && m_InviteData.m_VIPLevel > 0)
		{
			vipLevel			= m_InviteData.m_VIPLevel;
		}
		m_FriendName.color		= VIPData.GetVIPNameColor(vipLevel);
	}

	void OnClickInfoBtn()
	{
		MainLogic.RequestViewInfocard(m_InviteData.m_FriendId);
	}

	void OnConfirmClick()
	{
		ResponseInvite(true);
	}

	void OnClickCancelBtn()
	{
		ResponseInvite(false);
	}

	void ResponseInvite(bool accept)
	{
		// Stopping the countdown first keeps Update from sending a second, declining answer while
		// an accepted invite waits for the server.
		m_CountDown	= false;
		
		NetworkMgr.SendMsg( new GameMsg_C2S_AnswerLanternRequest() {
			m_InviteID			= m_InviteData.m_FriendId,
			m_Accept			= accept,
			m_IsMainStage		= m_InviteData.m_IsMainStage, 
			m_ZoneIndex			= m_InviteData.m_ZoneIndex,
			m_StageIndex		= m_InviteData.m_StageIndex,
			m_nPhoneOS			= (byte)CommonValue.PhoneOS,
		});

		if(accept)
		{
			MsgWaitMgr.StartWaiting(
				new GameMsgType[]{
					GameMsgType.MSG_S2C_AnswerLanternRequestFail,
					GameMsgType.MSG_S2C_EnterStageSuc
				}
			);
		}
		else
		{
			CloseUI();
		}
	}

	void OnAnswerLanternRequestFail(GameMsgBase msg)
	{
		GameMsg_S2C_AnswerLanternRequestFail failInfo = msg as GameMsg_S2C_AnswerLanternRequestFail;
		if(null != failInfo)
		{
			string text	= SystemTips.GetTipsContent(failInfo.m_strError);
			TipsBoxMgr.ShowOKTipsBox(text, CloseUI);
		}
	}

	void CloseUI()
	{
		UIMgr.CloseUI(this);
	}
}
