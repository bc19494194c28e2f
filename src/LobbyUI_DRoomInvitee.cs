/*
 * Shows an incoming room invitation with a 30-second countdown and sends the player's answer to
 * the server. OnShowWnd takes the InviteeData from the window data, fills the labels through
 * BeInvited and colours the inviter name by VIP level. Confirm, cancel and the countdown running
 * out each call ResponseInviter, which reads the same stored InviteeData, and then hide the
 * window.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.VIP;
using UnityEngine;

public class LobbyUI_DRoomInvitee : UIWnd
{
	[SerializeField] UILabel m_InviterLabel;

	[SerializeField] UILabel m_RoomLabel;

	[SerializeField] UILabel m_ModeLabel;

	[SerializeField] UILabel m_TimeLabel;

	// Invite
	InviteeData m_InviteeData;
	/// <summary>
	/// Seconds left to answer; BeInvited resets it to 30 on each show, so a reused window starts a
	/// full countdown again.
	/// </summary>
	float m_fTimeLeft = 30.0f;

	public override UIFlag UIID
	{
		get { return UIFlag.ui_invitee; }
	}

	public override void OnShowWnd(WndData wndData)
	{
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteeData = wndData.ExData as InviteeData;
            BeInvited(m_InviteeData.RoomID, m_InviteeData.SongMode, m_InviteeData.InviterName, m_InviteeData.RoomType);
            // Level 0 is used unless the inviter is flagged VIP with a positive level.
            ushort vipLevel = 0;
            if (m_InviteeData.m_bIsVIP && m_InviteeData.m_nVIPLevel > 0)
            {
                vipLevel = m_InviteeData.m_nVIPLevel;
            }
            m_InviterLabel.color = VIPData.GetVIPNameColor(vipLevel);
        }
		base.OnShowWnd(wndData);
	}

	void Update()
	{
		m_fTimeLeft -= Time.deltaTime;
		if(m_fTimeLeft <= 0)
		{
			// Running out of time counts as a decline, so the inviter still gets an answer when
			// the player ignores the window.
			ResponseInviter(false);
			UIMgr.HideUI(UIID);
		}
		else
		{
			// Rounds up for display: 29.4 seconds left shows 30, and 0.3 shows 01 through the
			// two-digit D2 format.
			int nTimeLeft = (int)m_fTimeLeft + 1;
			m_TimeLabel.text = nTimeLeft.ToString("D2");		
		}
	}

	void OnConfirmClick(GameObject obj)
	{
		ResponseInviter(true);
		UIMgr.HideUI(UIID);
	}

	void OnCancelClick(GameObject obj)
	{
		ResponseInviter(false);
		UIMgr.HideUI(UIID);
	}

	// Entry
	void BeInvited(uint roomID, SongMode mode, string inviterName, byte roomType)
	{
		m_fTimeLeft = 30.0f;
		m_TimeLabel.text = "30";
		m_InviterLabel.text = inviterName;
		m_RoomLabel.text = roomID.ToString("D3");
		// Room type 1 maps the song mode to its text and type 3 uses the lantern-room text; any
		// other type, or a mode not listed, leaves the mode label unchanged.
		if (roomType == 1)
		{
			if (mode == SongMode.Taiko)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_TaikoMode");
			}
			else if (mode == SongMode.Tradition)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_TraditionMode");
			}
			else if (mode == SongMode.Osu)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_OsuMode");
			}
			else if (mode == SongMode.Rhythm)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_RhythmMode");
			}
			else if (mode == SongMode.HeartBeat)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_HeartBeatMode");
			}
			else if (mode == SongMode.Audition)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_AuditionMode");
			}
			else if (mode == SongMode.Rainbow)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_RainbowMode");
			}
			else if (mode == SongMode.SuperOsu)
			{
				m_ModeLabel.text = SystemTips.GetTipsContent("All_SuperOsuMode");
			}
		}
		else if (roomType == 3)
        {
			m_ModeLabel.text = SystemTips.GetTipsContent("LanternRoom");
		}
    }

	void ResponseInviter(bool bAccept)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_InviteeResponse()
		{
			m_nRoomType = m_InviteeData.RoomType,
			m_bAccept = bAccept,
			m_nPhoneOS = (byte)CommonValue.PhoneOS,
            m_nRoomID = m_InviteeData.RoomID
		});
	}

	void ScanInfoClickEvent()
	{
		MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
	}
}
