/*
 * Collects the extra choices made before entering a lantern stage: help props when the stage has
 * any, then one helping friend. The prop and friend lists report picks back through UsePropItem,
 * ChooseFriend and their undo methods. The start button sends the picks in one enter-stage request
 * while a blocker waits for the answer. An enter-stage failure lifts the blocker, and for error
 * type 11 it asks whether to retry without the friend.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;

public class LanternPropUI_Control : UIWnd
{
	[SerializeField]
	LanternProp_PropList	m_PropList;
	[SerializeField]
	LanternProp_FriendList	m_FriendList;
	[SerializeField]
	GameObject				m_StartWaitBlock;

	uint					m_ChoosedFriend;
	List<uint>				m_ChoosedPropList		= new List<uint>();
	
	public override UIFlag UIID
	{
		get
		{ return UIFlag.ui_lanternhelpprop; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		m_ChoosedPropList.Clear();
		m_ChoosedFriend		= 0;

		// With no help props the prop step is skipped and the friend list opens directly.
		if(LanternData.m_StageHelpPropList.Count > 0)
		{
			m_PropList.InitPropList();
			m_FriendList.gameObject.SetActive(false);
		}
		else
		{
			m_FriendList.gameObject.SetActive(true);
			m_FriendList.InitFriendList();
		}

		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{  
		base.OnHideWnd();
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail,	OnEnterStageFail);
	}
	
	public void UsePropItem(uint itemid)
	{
		if(null != m_ChoosedPropList && !m_ChoosedPropList.Contains(itemid))
		{
			m_ChoosedPropList.Add(itemid);	
		}
	}
	
	public void DisUsePropItem(uint itemid)
	{
		if(null != m_ChoosedPropList && m_ChoosedPropList.Contains(itemid))
		{
			m_ChoosedPropList.Remove(itemid);	
		}
	}
	
	public void ChooseFriend(uint roleid)
	{
		m_ChoosedFriend		= roleid;
	}

	public void UnChooseFriend(uint roleid)
	{
		// Clears the pick only when the given friend is the one currently chosen, so deselecting
		// another friend leaves the pick intact.
		if(m_ChoosedFriend == roleid)
		{
			m_ChoosedFriend	= 0;
		}
	}

	void OnClickCloseBtn()
	{
		m_ChoosedPropList.Clear();
		m_ChoosedFriend     = 0;

		UIMgr.CloseUI(this);
	}

	void OnClickNextBtn()
	{
		m_FriendList.gameObject.SetActive(true);
		m_FriendList.InitFriendList();
	}

	void OnClickPreviousBtn()
	{
		if(LanternData.m_StageHelpPropList.Count > 0)
		{
			m_ChoosedFriend				= 0;
			m_FriendList.gameObject.SetActive(false);
		}
		else
		{
			OnClickCloseBtn();
		}
	}

	void OnClickStartBtn()
	{
		GameMsg_C2S_RequestEnterStage msg	= new GameMsg_C2S_RequestEnterStage();
		msg.m_IsMainStage					= LanternData.m_IsChooseMainPlot;
		// Without current zone info, the zone index keeps its default value.
		if(null != LanternData.m_CurZoneInfo)
		{
			msg.m_ZoneIndex					= LanternData.m_CurZoneInfo.m_ZoneIndex;
		}
		msg.m_StageIndex					= LanternData.m_ChoosedStage;
		// The request holds a reference to the chosen prop list itself rather than a copy.
		msg.m_PropItemList					= m_ChoosedPropList;
		msg.m_FriendId						= m_ChoosedFriend;
		NetworkMgr.SendMsg(msg);

		m_StartWaitBlock.SetActive(true);
	}

	void GoToStage()
	{
		// The retry resends the same props with no friend.
		m_ChoosedFriend						= 0;
		OnClickStartBtn();
	}

	void OnEnterStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterStageFail failInfo	= msg as GameMsg_S2C_EnterStageFail;
		if(null != failInfo)
		{
			m_StartWaitBlock.SetActive(false);

			if(11 == failInfo.m_ErrorType)
			{
				string str	= SystemTips.GetTipsContent("LanternStage_FriendRefuse");
				TipsBoxMgr.ShowYesNoTipsBox(str,
					GoToStage,
					null
				);
			}
		}
	}
}
