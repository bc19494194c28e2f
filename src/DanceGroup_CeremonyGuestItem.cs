/*
 * One row in the ceremony guest drag panel. SetGuestItem stores the player info, sends the row's
 * button messages to the given target, and styles the row by rookie status and VIP level.
 * ClesrGuestItem, also run when the panel hides the item, blanks the row and restores the
 * non-rookie look. PlayerID reads 0 while no info is stored.
 */
using UnityEngine;

using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;

public class DanceGroup_CeremonyGuestItem : DragpanelItem 
{
	[SerializeField]
	private UILabel				m_LabelRookieIndex;

	[SerializeField]
	private UILabel				m_LabelGuestName;

	[SerializeField]
	private UISprite			m_SpriteBackground;

	[SerializeField]
	private UIImageButton		m_BtnGuest;

	[SerializeField]
	private UnityEngine.Color	m_ColorNormal		= Color.white;

	[SerializeField]
	private UnityEngine.Color	m_ColorRookie		= Color.white;

	[SerializeField]
	private UIButtonMessage		m_BtnMsgGuest;

	/// <summary>
	/// Name colour chosen from rookie status in SetGuestItem and passed to VIPData.GetVIPNameColor
	/// together with the VIP level.
	/// </summary>
	private Color				m_ColorCurrent		= Color.white;

	private CeremonyPlayerShowInfo		m_PlayerInfo;

	// 玩家ID
	public uint PlayerID
	{
		get
		{
			uint uID = 0;
			if (m_PlayerInfo != null)
			{
				uID = m_PlayerInfo.m_nPlayerID;
			}

			return uID;
		}
	}

	// 玩家信息
	public CeremonyPlayerShowInfo PlayerInfo
	{
		get
		{
			return m_PlayerInfo;
		}
	}


	public override void OnHideItem()
	{
		ClesrGuestItem();
	}


	// 设定客人列表各个条目
	public void SetGuestItem(CeremonyPlayerShowInfo info, GameObject btnTarget)
	{
		// A null info leaves every label and sprite showing whatever the row displayed before.
		if (info == null)
		{
			Debug.Log("Set Ceremony Guest Item Error: info is null");
			return;
		}

		// 设置参数
		m_PlayerInfo = info;
		// Clicks on this row are messaged to btnTarget; the guest list passes the ceremony room
		// window's object.
		m_BtnMsgGuest.target = btnTarget;

		// 是否是新人
		if (info.m_nRookieIndex != 0)
		{
			m_LabelRookieIndex.text = info.m_nRookieIndex.ToString();
		}

		else
		{
			m_LabelRookieIndex.text = string.Empty;
		}

		// 新人
		if (info.m_nPlayerType == (int)DanceGroupMemberType.RookieType)
		{
			m_ColorCurrent = m_ColorRookie;

			// 背景设置
			m_SpriteBackground.spriteName = "chat_hy_button_1";
			m_BtnGuest.normalSprite = "chat_hy_button_1";
			m_BtnGuest.hoverSprite = "chat_hy_button_1";
			m_BtnGuest.pressedSprite = "chat_hy_button_1";
			m_BtnGuest.disabledSprite = "chat_hy_button_1";
		}

		else
		{
			m_ColorCurrent = m_ColorNormal;

			// 背景设置
			m_SpriteBackground.spriteName = "chat_hy_button";
			m_BtnGuest.normalSprite = "chat_hy_button";
			m_BtnGuest.hoverSprite = "chat_hy_button";
			m_BtnGuest.pressedSprite = "chat_hy_button";
			m_BtnGuest.disabledSprite = "chat_hy_button";
		}

		// 设置名字
		m_LabelGuestName.text = info.m_strPlayerName;

		// VIP 颜色
		SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
	}


	public void ClesrGuestItem()
	{
		m_PlayerInfo = null;

		// 设置参数
		m_LabelRookieIndex.text = string.Empty;
		m_LabelGuestName.text = string.Empty;

		// VIP 颜色
		m_LabelGuestName.color = m_ColorNormal;

		// 背景设置
		m_SpriteBackground.spriteName = "chat_hy_button";
		m_BtnGuest.normalSprite = "chat_hy_button";
		m_BtnGuest.hoverSprite = "chat_hy_button";
		m_BtnGuest.pressedSprite = "chat_hy_button";
		m_BtnGuest.disabledSprite = "chat_hy_button";
	}


	// 设置VIP颜色
	private void SetVIPColor(bool isVIP, ushort vipLevel)
	{
		ushort nVipLevel = 0;
		
		// A VIP flag with level 0, or a nonzero level without the flag, both pass level 0.
		if (isVIP && vipLevel > 0)
		{
			nVipLevel = vipLevel;
		}
		
		m_LabelGuestName.color = VIPData.GetVIPNameColor(nVipLevel, m_ColorCurrent);
	}
}
