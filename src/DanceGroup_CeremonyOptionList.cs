/*
 * Pops up the per-player action menu in the ceremony room. ShowOptionList stores the clicked
 * player, picks buttons from the local player's role and the target's dance group membership and
 * type, and sizes the background to the button count. It then lines up the arrow and the menu with
 * the clicked row, pushing the menu up if it would pass the bottom anchor. Each click handler acts
 * on the stored player and hides the menu; kick and rookie changes go through the room window.
 */
using UnityEngine;

using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;


public class DanceGroup_CeremonyOptionList : MonoBehaviour 
{
	[SerializeField]
	private DanceGroup_CeremonyRoomWnd		m_Control;
	
	[SerializeField]
	private UIGrid			m_GridOptions;
	
	[SerializeField]
	private UIImageButton	m_BtnViewCard;
	
	[SerializeField]
	private UIImageButton	m_BtnSetRookie;
	
	[SerializeField]
	private UIImageButton	m_BtnCancelRookie;
	
	[SerializeField]
	private UIImageButton	m_BtnAddFriend;
	
	[SerializeField]
	private UIImageButton	m_BtnChat;
	
	[SerializeField]
	private UIImageButton	m_BtnKick;
	
	[SerializeField]
	private Transform		m_TransButtomRight;
	
	[SerializeField]
	private Transform		m_TransBackground;
	
	[SerializeField]
	private Transform		m_TransOptionParent;
	
	[SerializeField]
	private Camera			m_Camera;
	
	[SerializeField]
	private UISprite		m_SpriteArrow;

	private CeremonyPlayerShowInfo		m_PlayerInfo;


	public void ShowOptionList(Transform targetTran, CeremonyPlayerShowInfo player)
	{
		// Must be set before SetOptions, which reads the target's membership and member type.
		m_PlayerInfo = player;

		// SetOptions runs first because SetOptionPosition uses the background height it sets.
		SetOptions();

		SetOptionPosition(targetTran);
	}



	public void HideObject()
	{
		this.gameObject.SetActive(false);
	}


	private void SetOptions()
	{
		// With no local member info no buttons are chosen and the menu's active state and height
		// stay as they were.
		if (DanceGroupCeremonyData.m_MeInfo != null)
		{
			// 会长
			if (DanceGroupCeremonyData.m_MeInfo.m_nPlayerType == (int)DanceGroupMemberType.MasterType)
			{
				// 舞蹈组选项
				if (m_PlayerInfo.m_nDanceGroupProperty == (int)CeremonyPlayerDanceGroup.InDanceGroup)
				{
					// 该玩家身份	新人
					if (m_PlayerInfo.m_nPlayerType == (int)DanceGroupMemberType.RookieType)
					{
						Show(new CeremoonyOption[] { CeremoonyOption.ViewCard, CeremoonyOption.CancelRookie, CeremoonyOption.AddFriend, CeremoonyOption.Chat, CeremoonyOption.Kick });
					}

					// 该玩家身份	普通 或 会长
					else
					{
						Show(new CeremoonyOption[] { CeremoonyOption.ViewCard, CeremoonyOption.SetRookie, CeremoonyOption.AddFriend, CeremoonyOption.Chat, CeremoonyOption.Kick });
					}
				}

				// 非舞蹈组选项
				else
				{
					Show(new CeremoonyOption[] { CeremoonyOption.ViewCard, CeremoonyOption.AddFriend, CeremoonyOption.Chat, CeremoonyOption.Kick });
				}
			}

			// 普通玩家
			else
			{
				// Viewers who are not the master never get Kick or rookie options, whatever the
				// target's status.
				Show(new CeremoonyOption[] { CeremoonyOption.ViewCard, CeremoonyOption.AddFriend, CeremoonyOption.Chat });
			}
		}
	}


	// 显示任意数量的选项
	private void Show(CeremoonyOption[] options)
	{
		// 默认隐藏
		HideAllBtn();

		for (int i = 0; i < options.Length; i++)
		{
			// GetObject returns null for an option outside its switch, so every option passed here
			// must be one of the six it handles.
			GetObject(options[i]).SetActive(true);
		}

		// 渲染
		m_GridOptions.repositionNow = true;

		// 显示
		this.gameObject.SetActive(true);

		// 设置背景长度
		Vector3 vecScale = m_TransBackground.localScale;
		// Each button adds 54 units of height plus a 10-unit margin: five options give 280, four
		// give 226, three give 172.
		vecScale.y = options.Length * 54 + 10;
		m_TransBackground.localScale = vecScale;
	}


	// 隐藏所有按钮
	private void HideAllBtn()
	{
		m_BtnViewCard.gameObject.SetActive(false);
		m_BtnSetRookie.gameObject.SetActive(false);
		m_BtnCancelRookie.gameObject.SetActive(false);
		m_BtnAddFriend.gameObject.SetActive(false);
		m_BtnChat.gameObject.SetActive(false);
		m_BtnKick.gameObject.SetActive(false);
	}


	// 根据选项寻找对应的Object
	private GameObject GetObject(CeremoonyOption option)
	{
		GameObject obj = null;

		switch (option)
		{
			case CeremoonyOption.ViewCard:
				obj = m_BtnViewCard.gameObject;
				break;

			case CeremoonyOption.SetRookie:
				obj = m_BtnSetRookie.gameObject;
				break;

			case CeremoonyOption.CancelRookie:
				obj = m_BtnCancelRookie.gameObject;
				break;

			case CeremoonyOption.AddFriend:
				obj = m_BtnAddFriend.gameObject;
				break;

			case CeremoonyOption.Chat:
				obj = m_BtnChat.gameObject;
				break;

			case CeremoonyOption.Kick:
				obj = m_BtnKick.gameObject;
				break;
		}

		return obj;
	}
	

	// 设置选项位置
	private void SetOptionPosition(Transform targetTran)
	{
		// 设定箭头对准选项列表
		Vector3 vecTempPosition = targetTran.position;
		// Z is flattened before the screen round trip, and only the resulting y is copied to the
		// arrow, so the arrow moves vertically to the row.
		vecTempPosition.z = 0;
		Vector3 vecScreenPoint = m_Camera.WorldToScreenPoint(vecTempPosition);
		
		Vector3 vecTransArrow = m_SpriteArrow.cachedTransform.position;
		vecTransArrow.y = m_Camera.ScreenToWorldPoint(vecScreenPoint).y;
		m_SpriteArrow.cachedTransform.position = vecTransArrow;
		
		// 设定列表对准选项
		Vector3 vecBackgroundScale = m_TransBackground.localScale;
		Vector3 vecTempShowTranLocalPos = targetTran.localPosition;
		// The row's local position is raised by the background height, to measure in screen pixels
		// how tall the menu will appear beside the row.
		vecTempShowTranLocalPos.y += vecBackgroundScale.y;
		
		Vector3 vecTempWorldPos = targetTran.parent.TransformPoint(vecTempShowTranLocalPos);
		vecTempWorldPos.z = 0;
		
		Vector3 vecTempTargetTran = targetTran.position;
		vecTempTargetTran.z = 0;
		
		Vector3 vecScreenTargetTran = m_Camera.WorldToScreenPoint(vecTempTargetTran);
		
		// Screen-space offset from the row to that raised point, that is, the menu's height in
		// pixels.
		Vector3 vecTempScreenShowTran = m_Camera.WorldToScreenPoint(vecTempWorldPos) - vecScreenTargetTran;
		
		// 右下角
		Vector3 vecScreenBottomRight = m_Camera.WorldToScreenPoint(m_TransButtomRight.position);

		
		// 超出底部
		if (vecScreenTargetTran.y - vecTempScreenShowTran.y < vecScreenBottomRight.y)
		{
			// Moves the menu's top up so its bottom sits on the anchor; a row at y 80 with a menu
			// height of 150 and an anchor at 20 gives a top of 170.
			vecScreenTargetTran.y = vecScreenBottomRight.y + vecTempScreenShowTran.y;
		}

		Vector3 vecTransOption = m_TransOptionParent.position;
		// Only the menu parent's y changes; its x and z stay where the layout put them.
		vecTransOption.y = m_Camera.ScreenToWorldPoint(vecScreenTargetTran).y;
		
		m_TransOptionParent.position = vecTransOption;
	}

	#region 点击事件相关

	// 点击查看名片按钮
	private void OnClickViewCardBtn()
	{
		if (m_PlayerInfo != null)
		{
			MainLogic.RequestViewInfocard(m_PlayerInfo.m_nPlayerID);
			HideObject();
		}
	}


	// 点击添加好友按钮
	private void OnClickAddFriendBtn()
	{
		if (m_PlayerInfo != null)
		{
			// The friend request is built from the stored show info's ID, name and sex.
			MainLogic.RequestAddFriend(new PrideLor.Client.Network.Friend.FriendInfo() { m_nRoleID = m_PlayerInfo.m_nPlayerID, m_strRoleName = m_PlayerInfo.m_strPlayerName, m_nSex = m_PlayerInfo.m_nPlayerSex });
			HideObject();
		}
	}


	// 点击私聊按钮
	private void OnClickChatBtn()
	{
		if (m_PlayerInfo != null)
		{
			ChatWndParam param = new ChatWndParam();
            param.m_RoleId = m_PlayerInfo.m_nPlayerID;
			param.m_Name = m_PlayerInfo.m_strPlayerName;
			param.m_Channel = ChatChannel.Private;
			UIMgr.ShowUISync(UIFlag.ui_chat, param);

			HideObject();
		}
	}


	// 点击踢出玩家
	private void OnClickKickBtn()
	{
		if (m_PlayerInfo != null)
		{
			// Kick and rookie requests go to the room window with the target's ID and name.
			m_Control.RequestKickPlayer(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
			HideObject();
		}
	}


	// 设为新人按钮
	private void OnClickSetRookieBtn()
	{
		if (m_PlayerInfo != null)
		{
			m_Control.RequestSetPlayerRookie(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
			HideObject();
		}
	}


	// 取消新人按钮
	private void OnClickCancelRookieBtn()
	{
		if (m_PlayerInfo != null)
		{
			m_Control.RequestCancelPlayerRookie(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
			HideObject();
		}
	}	

	#endregion
}
