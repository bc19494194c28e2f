/*
 * Runs the dance group window: it shows one of four tab panels (post, information, members,
 * manage) plus several pop-up sub-panels, and sends each group action to the server as a
 * client-to-server message. Server replies and pushes reach the handlers registered once in Start.
 * Most handlers show a tips box keyed by a fixed prefix plus the numeric result, and on result 0
 * they refresh only the panels that are active. Showing or refreshing the window runs _InitWnd,
 * which resets the sub-panels, selects the post tab and decides whether the ceremony bubble
 * appears. Group state is read from static data classes such as MyDanceGroupData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Network.SystemSetting;

public class MyDanceGroupUI_Control : UIMenuWnd
{
	/// <summary>
	/// Tab panels: each OnClick*Btn handler activates one of m_Post, m_Infomation, m_Member and
	/// m_Manage and deactivates the other three.
	/// </summary>
	[SerializeField] private MyDanceGroupUI_Post m_Post = null;
	[SerializeField] private MyDanceGroupUI_Infomation m_Infomation = null;
	[SerializeField] private MyDanceGroupUI_Member m_Member = null;
	[SerializeField] private MyDanceGroupUI_Manage m_Manage = null;
	/// <summary>
	/// Pop-up sub-panels from here to m_ActivityList are all set inactive by InitAllInfo whenever
	/// the window is shown or refreshed.
	/// </summary>
	[SerializeField] private MyDanceGroupUI_Activity m_Activity = null;
	[SerializeField] private MyDanceGroupUI_ChangePos m_ChangePos = null;
	[SerializeField] private MyDanceGroupUI_KickOut m_KickOut = null;
	/// <summary>
	/// Its m_selectBadgeId and m_selectEffectId are what RequestSaveDanceGroupTuanhui sends, and
	/// the select and unlock result handlers act only while it is active.
	/// </summary>
	[SerializeField] private MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui = null;
	[SerializeField] private MyDanceGroupUI_Upgrade m_Upgrade = null;
	[SerializeField] private MyDanceGroupUI_Contribute m_Contribute = null;
	[SerializeField] private MyDanceGroupUI_ActivityList m_ActivityList = null;

	/// <summary>
	/// Hidden when the window was opened from the hall; enabled only when the current scene carries
	/// a WorldScene component.
	/// </summary>
	[SerializeField] private UIImageButton m_BtnDanceGroupHall = null;
	[SerializeField] private UICheckboxExtern m_PostCheckbox = null;
	[SerializeField] private UICheckboxExtern m_InfoCheckbox = null;
	/// <summary>
	/// Visible only at position PositionLev.Operater or higher; checked again when the main
	/// player's member record changes.
	/// </summary>
	[SerializeField] private UICheckboxExtern m_ManageCheckbox = null;
	/// <summary>
	/// Set inactive in both branches of InitAllInfo; its click handler only shows a tip.
	/// </summary>
	[SerializeField] private UIImageButton m_BtnFakeManageBtn = null;

	/// <summary>
	/// Ceremony bubble driven by ShowCeremonyTips, which also rewrites m_BtnGotoCeremony's
	/// functionName to choose between entering and switching line.
	/// </summary>
	[SerializeField] private GameObject m_GoCeremonyTips = null;
	[SerializeField] private UILabel m_LabelCeremonyTips = null;
	[SerializeField] private UIButtonMessage m_BtnGotoCeremony = null;

	/// <summary>
	/// Holds the apply item list that OnGetListApplyRes prunes after a batch reply.
	/// </summary>
	[SerializeField] private MyDanceGroupUI_Manage_Application m_ManagerApplication = null;

	/// <summary>
	/// Also passed as the previous-window id when this window opens the hall and the challenge
	/// windows.
	/// </summary>
	public override UIFlag UIID
	{
		get { return UIFlag.ui_mydancegroup; }
	}

	// 初始化舞团UI
	private void _InitWnd()
	{
		// The activity tip is cleared before the server is asked about unclaimed fairy rewards;
		// OnFairyCheckReward sets it again from the reply.
		m_Post.SetActivityTip(false);
		DanceGroupFairyData.SendCheckRewardMsg(); // 发消息，查看是否有未领取的团队童话祝福奖励

		// 从舞团大厅进入的则隐藏舞团大厅按钮
		if (PreWndID == UIFlag.ui_dancegrouphall)
		{
			m_BtnDanceGroupHall.gameObject.SetActive(false);
		}
		else
		{
			m_BtnDanceGroupHall.gameObject.SetActive(true);
		}

		// 从活跃度礼包界面过来的则直接打开舞团活动界面
		if (PreWndID == UIFlag.ui_activeness)
		{
			MyDanceGroupData.SendOpenActivityMsg();
			// PreWndID is cleared so that a later OnRefreshWnd does not send the open-activity
			// request a second time.
			PreWndID = UIFlag.none;
		}

		// With no current scene the hall button keeps whatever enabled state it had before.
		if (CSceneBehaviour.Current != null)
		{
			WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (scene != null)
			{
				m_BtnDanceGroupHall.isEnabled = true;
			}
			else
			{
				m_BtnDanceGroupHall.isEnabled = false;
			}
		}

		InitAllInfo();

		// 前往跨服典礼的提示判断
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony) &&
			RoomData.RoomID == 0 && AmusementData.m_RoomId == 0 && MyWeddingRoomData.m_WeddingRoomId == 0 &&
			!DanceGroupCeremonyData.m_bHasRoom)
		{
			// Reached only when the ceremony function switch is on, the player is in no ordinary,
			// amusement or wedding room, and no ceremony room is held; ShowCeremonyTips still
			// checks the group's ceremony state.
			ShowCeremonyTips();
		}
		else
		{
			m_GoCeremonyTips.SetActive(false);
		}
	}

	public override void OnShowWnd(WndData wndData)
	{
		// Setup runs before the base show logic, so the panels are already reset when the base
		// window shows.
		_InitWnd();
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		// Releases the manage panel's effect; the manage tab's unchecked callback does the same.
		m_Manage.UnloadEffect();
		base.OnHideWnd();
	}

	public override void OnRefreshWnd()
	{
		_InitWnd();
		base.OnRefreshWnd();
	}

	#region /**************************-------------请求--------****************************************/
	/// <summary>
	/// Request methods only send; each outcome arrives through the processor registered for its
	/// reply in Start.
	/// </summary>
	public void RequestQuitDanceGroup()
	{
		GameMsg_C2S_ExitDanceGroup req = new GameMsg_C2S_ExitDanceGroup();
		NetworkMgr.SendMsg(req);
	}

	public void RequestDismissGroup()
	{
		// Dismissal takes two steps: the yes/no box calls DoDismiss on confirm, and no message is
		// sent here otherwise.
		string strMsg = SystemTips.GetTipsContent("DanceGroup_DismissGroup");
		TipsBoxMgr.ShowYesNoTipsBox(strMsg, DoDismiss, null);
	}

	public void RequestCancelDismissGroup()
	{
		GameMsg_C2S_CancelDismissDanceGroup req = new GameMsg_C2S_CancelDismissDanceGroup();
		NetworkMgr.SendMsg(req);
	}

	public void RequestChangeGroupColor(ushort color)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_UpdateDanceGroupColor() 
		{
			m_nColor = color
		});
	}

	public void RequestChangeGroupLogo(ushort logoId)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_UpdateDanceGroupBadge()
		{
			m_nBadge = logoId
		});
	}

	public void RequestChangePosTitle(ushort pos, string title)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_UpdateDanceGroupTitleName()
		{
			m_nTitle = pos,
			m_strTitleName = title
		});
	}

	public void RequestChangeIntro(string newIntro)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_UpdateDanceGroupProfile()
		{
			m_strProfile = newIntro
		});
	}

	public void RequestChangeBriefing(string newBrief)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_UpdateDanceGroupAnnouncement()
		{
			m_strAnnouncement = newBrief
		});
	}

	/// <summary>
	/// Delegates to MainLogic; no reply handler for it is registered in this window.
	/// </summary>
	public void RequestViewInfocard(uint roleId)
	{
		MainLogic.RequestViewInfocard(roleId);
	}

	public void RequestChangePosition(uint roleId, uint newPos)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_ChangeDanceGroupTitle()
		{
			m_nTargetRoleID = roleId,
			m_nNewTitle = newPos
		});
	}

	public void RequestKickOut(uint roleId)
	{
		// The message takes a list of role ids; this call always sends a one-element list.
		NetworkMgr.SendMsg(new GameMsg_C2S_KickOutDanceGroupMember()
		{
			m_nListRoleID = new List<uint>() { roleId }
		});
	}

	/// <summary>
	/// True approves and false denies a single applicant; the reply shows a DanceGroup_ApplyRes_
	/// tip plus its code.
	/// </summary>
	public void RequestReplyApplication(uint roleId, bool reply)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_ReplyRequestEnterDanceGroup()
		{
			m_nRoleID = roleId,
			m_bAllow = reply
		});
	}

	public void RequestChangeLeader(uint roleId)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_ChangeDanceGroupLeader()
		{
			m_nNewLeaderID = roleId
		});
	}

	public void RequestChangeGroupName(string newName)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestChangeDanceGroupName()
		{
			m_strNewName = newName
		});
	}

	public void RequestUpgradeGroup()
	{
		GameMsg_C2S_RequestUpgradeGroup req = new GameMsg_C2S_RequestUpgradeGroup();
		NetworkMgr.SendMsg(req);
	}

	public void RequestContributeRes(uint resA, uint resB, uint resC)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestContribute()
		{
			m_nResACount = resA,
			m_nResBCount = resB,
			m_nResCCount = resC
		});
	}

	public void RequestSelectDanceGroupTuanhui(ushort nType)
	{
		GameMsg_C2S_SelectDanceGroupTuanhui req = new GameMsg_C2S_SelectDanceGroupTuanhui();
		req.m_nType = nType;
		NetworkMgr.SendMsg(req);
	}

	public void RequestUnlockDanceGroupTuanhui(ushort nEffectId)
	{
		// The type field is fixed at 2 for each unlock sent from here.
		NetworkMgr.SendMsg(new GameMsg_C2S_UnlockDanceGroupTuanhui()
		{
			m_nTye = 2,
			m_nUnlockId = nEffectId
		});
	}

	/// <summary>
	/// The obj argument is not read; the ids come from m_ChangeTuanhui's current selection, so that
	/// selection must be set before this runs.
	/// </summary>
	public void RequestSaveDanceGroupTuanhui(object obj)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_SaveDanceGroupTuanhui()
		{
			m_nBadgeId = m_ChangeTuanhui.m_selectBadgeId,
			m_nEffectId = m_ChangeTuanhui.m_selectEffectId
		});
	}

	/// <summary>
	/// DanceGroupActivityReset sends this same message on its own when a reset push arrives.
	/// </summary>
	public void RequestDanceGroupActivityStarGetInfo()
	{
		GameMsg_C2S_DanceGroupActivityStarGetInfo req = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
		NetworkMgr.SendMsg(req);
	}

	public void RequestDanceGroupActivityStarAddPower(ushort nType)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_DanceGroupActivityStarAddPower()
		{
			m_nType = nType
		});
	}

	public void RequestDanceGroupActivityStarOpenPacket(ushort nStarLevel)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_DanceGroupActivityStarOpenPacket()
		{
			m_nStarLevel = nStarLevel
		});
	}

	/// <summary>
	/// The reply is handled by DanceGroupGetRecordsResult.
	/// </summary>
	public void RequestDanceGroupGetRecords()
	{
		GameMsg_C2S_DanceGroupGetRecords req = new GameMsg_C2S_DanceGroupGetRecords();
		NetworkMgr.SendMsg(req);
	}
	#endregion

	#region 回包处理
	/// <summary>
	/// Registers one processor per server message type. The kicked-out and group-removed pushes
	/// both hide the window, the add and remove member pushes share one list refresh, and both
	/// application pushes share the apply-list refresh.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnQuitGroupRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DismissDanceGroupResult, OnDismissGroupRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult, OnCancelDismissGroupRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupColorResult, OnChangeNameColorRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult, OnChangeLogoRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult, OnChangePosTitleRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult, OnChangeIntroRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult, OnChangeBriefRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult, OnChangePosRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult, OnKickOutRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult, OnChangeLeaderRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult, OnGetApplyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestContributeResult, OnContributeRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUpgradeGroupResult, OnUpgradeRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, DanceGroupRemoved);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, DanceGroupRemoved);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, UpdateMyDanceGroupInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddDanceGroupMember, UpdateGroupMemberList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupMember, UpdateGroupMemberListInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveDanceGroupMember, UpdateGroupMemberList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup, UpdateApplyMemberList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter, UpdateApplyMemberList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce, UpdateDanceGroupAnnounce);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, SelectDanceGroupTuanhuiResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, UnlockDanceGroupTuanhuiResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew, SaveDanceGroupTuanhuiResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, DanceGroupActivityStarGetInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetPowerInfoResult, DanceGroupActivityStarGetPowerInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, DanceGroupActivityAddPower);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityReset, DanceGroupActivityReset);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult, OnGetListApplyRes);
		/** * 跨服典礼舞团挑战 * **/
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterChallengeRes, OnGetEnterChallengeRes);
		/**跨服典礼 服务器检查童话祝福是否有未领取物品**/
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, OnFairyCheckReward);
	}

	/// <summary>
	/// Hides every pop-up sub-panel, shows the manage tab only from Operater rank upward, then
	/// selects the post tab.
	/// </summary>
	private void InitAllInfo()
	{
		m_ChangePos.gameObject.SetActive(false);
		m_KickOut.gameObject.SetActive(false);
		m_ChangeTuanhui.gameObject.SetActive(false);
		m_Upgrade.gameObject.SetActive(false);
		m_Contribute.gameObject.SetActive(false);
		m_Activity.gameObject.SetActive(false);
		m_ActivityList.gameObject.SetActive(false);

		// 判断是否开启管理页
		if (MyDanceGroupData.m_MyPosition < (byte)PositionLev.Operater)
		{
			m_ManageCheckbox.gameObject.SetActive(false);
			m_BtnFakeManageBtn.gameObject.SetActive(false);
		}
		else
		{
			m_ManageCheckbox.gameObject.SetActive(true);
			m_BtnFakeManageBtn.gameObject.SetActive(false);
		}

		// 舞团贴也改成动态增判定，避免洗面包机被洗掉一定要看贴的问题
		if (m_PostCheckbox.isChecked)
		{
			// An already-checked post box is refreshed by calling its handler directly; otherwise
			// the box is checked instantly to select the post tab.
			OnClickPostBtn(true);
		}
		else
		{
			m_PostCheckbox.CheckedInstantly = true;  // 舞团贴CHECK
		}
	}

	/// <summary>
	/// Tab callbacks receive the checkbox state. Only the call with active true rebuilds a panel,
	/// so the unchecked call from the previous tab does nothing except for the manage tab.
	/// </summary>
	private void OnClickPostBtn(bool active)
	{
		if (active)
		{
			m_Post.gameObject.SetActive(true);
			m_Infomation.gameObject.SetActive(false);
			m_Member.gameObject.SetActive(false);
			m_Manage.gameObject.SetActive(false);
			// The panel is activated before ShowPost so its content is filled on an active object.
			m_Post.ShowPost();
		}
	}

	private void OnClickInfoBtn(bool active)
	{
		if (active)
		{
			m_Infomation.gameObject.SetActive(true);
			m_Post.gameObject.SetActive(false);
			m_Member.gameObject.SetActive(false);
			m_Manage.gameObject.SetActive(false);
			m_Infomation.SetMyDanceGroupInfo();
		}
	}

	private void OnClickMemberBtn(bool active)
	{
		if (active)
		{
			m_Member.gameObject.SetActive(true);
			m_Post.gameObject.SetActive(false);
			m_Infomation.gameObject.SetActive(false);
			m_Manage.gameObject.SetActive(false);
			m_Member.InitMemberList();
		}
	}

	private void OnClickManageBtn(bool active)
	{
		if (active)
		{
			m_Manage.gameObject.SetActive(true);
			m_Post.gameObject.SetActive(false);
			m_Infomation.gameObject.SetActive(false);
			m_Member.gameObject.SetActive(false);
			m_Manage.InitManage();
		}
		else
		{
			// Leaving the manage tab releases its effect while another tab is shown.
			m_Manage.UnloadEffect();
		}
	}


	/// <summary>
	/// Passes this window's id as the previous window for the hall.
	/// </summary>
	private void OnClickGoToDanceGroupHallBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null, this.UIID);
	}

	private void OnClickCloseBtn()
	{
		UIMgr.CloseUI(this);
	}

	/// <summary>
	/// Confirm callback of the yes/no box shown by RequestDismissGroup.
	/// </summary>
	private void DoDismiss()
	{
		GameMsg_C2S_DismissDanceGroup req = new GameMsg_C2S_DismissDanceGroup();
		NetworkMgr.SendMsg(req);
	}

	/// <summary>
	/// Each result handler ignores a message that fails the cast. The tip key is the prefix plus
	/// the result code, so for result 3 the text comes from DanceGroup_QuitGroupRes_3, and every
	/// code the server returns needs such an entry.
	/// </summary>
	private void OnQuitGroupRes(GameMsgBase msg)
	{
		GameMsg_S2C_ExitDanceGroupResult recv = msg as GameMsg_S2C_ExitDanceGroupResult;
		if (recv != null)
		{
			string strMsg = SystemTips.GetTipsContent("DanceGroup_QuitGroupRes_" + recv.m_nResult.ToString());
			if (recv.m_nResult == (byte)eExitDanceGroupRes.Succ)
			{
				// OnClickCloseBtn is handed to the OK box only on success, so the window closes
				// only after a successful exit.
				TipsBoxMgr.ShowOKTipsBox(strMsg, OnClickCloseBtn);
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(strMsg, null);
			}
		}
	}

	private void OnDismissGroupRes(GameMsgBase msg)
	{
		GameMsg_S2C_DismissDanceGroupResult recv = msg as GameMsg_S2C_DismissDanceGroupResult;
		if (recv != null)
		{
			// Result 0 counts as success; the manage panel's dismiss time is updated before the
			// tip appears.
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateDismissTime();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_DismissGroupRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnCancelDismissGroupRes(GameMsgBase msg)
	{
		GameMsg_S2C_CancelDismissDanceGroupResult recv = msg as GameMsg_S2C_CancelDismissDanceGroupResult;
		if (recv != null)
		{
			// Cancelling a dismissal refreshes the same dismiss time display.
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateDismissTime();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_CancelDismissGroupRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeNameColorRes(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupColorResult recv = msg as GameMsg_S2C_UpdateDanceGroupColorResult;
		if (recv != null)
		{
			// Name color, badge, title name and profile results all refresh through
			// UpdateChangeInfo on success.
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateChangeInfo();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeNameColorRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeLogoRes(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupBadgeResult recv = msg as GameMsg_S2C_UpdateDanceGroupBadgeResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateChangeInfo();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeLogoRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangePosTitleRes(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupTitleNameResult recv = msg as GameMsg_S2C_UpdateDanceGroupTitleNameResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateChangeInfo();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangePosTitleRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeIntroRes(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupProfileResult recv = msg as GameMsg_S2C_UpdateDanceGroupProfileResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateChangeInfo();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeIntroRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeBriefRes(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupAnnouncementResult recv = msg as GameMsg_S2C_UpdateDanceGroupAnnouncementResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				// A successful announcement change refreshes only the brief section of the manage
				// panel.
				m_Manage.UpdateBrief();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeBriefRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangePosRes(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeDanceGroupTitleResult recv = msg as GameMsg_S2C_ChangeDanceGroupTitleResult;
		if (recv != null)
		{
			// Position change and kick-out results show only a tip; list refreshes are left to the
			// member update and remove message handlers.
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangePosRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnKickOutRes(GameMsgBase msg)
	{
		GameMsg_S2C_KickOutDanceGroupMemberResult recv = msg as GameMsg_S2C_KickOutDanceGroupMemberResult;
		if (recv != null)
		{
			string strMsg = SystemTips.GetTipsContent("DanceGroup_KickOutRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeLeaderRes(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeDanceGroupLeaderResult recv = msg as GameMsg_S2C_ChangeDanceGroupLeaderResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				// InitAllInfo checks the manage tab against MyDanceGroupData.m_MyPosition again
				// and reselects the post tab.
				InitAllInfo();
			}
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnGetApplyRes(GameMsgBase msg)
	{
		GameMsg_S2C_ReplyRequestEnterDanceGroupResult recv = msg as GameMsg_S2C_ReplyRequestEnterDanceGroupResult;
		if (recv != null)
		{
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ApplyRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);
		}
	}

	private void OnChangeNameRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestChangeDanceGroupNameResult recv = msg as GameMsg_S2C_RequestChangeDanceGroupNameResult;
		if (recv != null)
		{
			if (recv.m_nResult == 0)
			{
				m_Manage.UpdateChangeInfo();
				// The message is passed along, but UpdateMyDanceGroupInfo does not read it.
				UpdateMyDanceGroupInfo(recv);
			}

			string strMsg = string.Empty;
			// Result 7 offers a buy button whose callback opens the mall cart, result 6 inserts
			// the remaining cooldown from m_nCdTime, and any other code uses the prefix plus code
			// key.
			if (recv.m_nResult == 7)
			{
				strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_7");
				// The uint constant is the value OnGotoMallCart unboxes as its item id.
				TipsBoxMgr.ShowYesNoTipsBox(strMsg, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31023u);
			}
			else if (recv.m_nResult == 6)
			{
				string times = SetCdTime(recv.m_nCdTime);
				strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_6", string.Empty, times);
				TipsBoxMgr.ShowOKTipsBox(strMsg, null);
			}
			else
			{
				strMsg = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_" + recv.m_nResult.ToString());
				TipsBoxMgr.ShowOKTipsBox(strMsg, null);
			}
		}
	}

	void OnGotoMallCart(object idObj)
	{
		// The argument is unboxed as uint; a boxed value of any other type throws
		// InvalidCastException.
		uint itemId = (uint)idObj;
		CartControl.CallMallCart(CartControl.CartType.TYPE_CHANGE_GROUP_NAME, new List<uint>() { itemId });
	}

	/// <summary>
	/// Builds an hours:minutes:seconds string from GameTime; zero or negative input returns an
	/// empty string.
	/// </summary>
	private string SetCdTime(float times)
	{
		string strTime = string.Empty;
		if (times > 0)
		{
			GameTime gameTime = new GameTime(times);
			// Days are folded into hours: a GameTime of 1 day, 2 hours, 3 minutes and 4 seconds
			// gives "26:03:04". D2 pads to two digits but does not cap, so 100 or more hours print
			// three digits.
			strTime = (gameTime.Hour + gameTime.Day * 24).ToString("D2") + ":" + (gameTime.Minute).ToString("D2") + ":" + (gameTime.Second).ToString("D2");
		}
		return strTime;
	}

	private void OnContributeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestContributeResult recv = msg as GameMsg_S2C_RequestContributeResult;
		if (recv != null)
		{
			// The tip is shown first; only result 0 goes on to refresh the information panel.
			string strMsg = SystemTips.GetTipsContent("DanceGroup_ContributeRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);

			if (recv.m_nResult == 0)
			{
				UpdateMyDanceGroupInfo(recv);
			}
		}
	}

	private void OnUpgradeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestUpgradeGroupResult recv = msg as GameMsg_S2C_RequestUpgradeGroupResult;
		if (recv != null)
		{
			string strMsg = SystemTips.GetTipsContent("DanceGroup_UpgradeRes_" + recv.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg, null);

			if (recv.m_nResult == 0)
			{
				// A successful upgrade refreshes both the information panel and the member lists.
				UpdateMyDanceGroupInfo(recv);
				UpdateGroupMemberList(recv);
			}
		}
	}

	/// <summary>
	/// Requests recharge and then hides this window.
	/// </summary>
	private void OnRechargeEvent()
	{
		MainLogic.RequestRecharge();
		UIMgr.HideUI(this.UIID);
	}

	/// <summary>
	/// Both the kicked-out and the group-removed pushes hide the window without a tip.
	/// </summary>
	private void DanceGroupRemoved(GameMsgBase msg)
	{
		UIMgr.HideUI(this.UIID);
	}

	/// <summary>
	/// The message is not read; a hidden information panel is refilled instead when OnClickInfoBtn
	/// next opens it.
	/// </summary>
	private void UpdateMyDanceGroupInfo(GameMsgBase msg)
	{
		// 更新舞团信息
		if (m_Infomation.gameObject.activeSelf)
		{
			m_Infomation.SetMyDanceGroupInfo();
		}
	}

	private void UpdateDanceGroupAnnounce(GameMsgBase msg)
	{
		// 更新舞团公告
		if (m_Infomation.gameObject.activeSelf)
		{
			m_Infomation.SetMyDanceGroupInfo();
		}
		// 更新管理界面公告
		if (m_Manage.gameObject.activeSelf)
		{
			m_Manage.UpdateBrief();
		}
	}

	private void UpdateDanceGroupProfile(GameMsgBase msg)
	{
		// 更新管理界面简介
		if (m_Manage.gameObject.activeSelf)
		{
			m_Manage.UpdateChangeInfo();
		}
	}

	/// <summary>
	/// Shared by the member add and remove pushes and by OnUpgradeRes; it passes false to the
	/// manage list, while the per-member update passes whether the record is the main player's.
	/// </summary>
	private void UpdateGroupMemberList(GameMsgBase msg)
	{
		// 更新成员界面成员列表
		if (m_Member.gameObject.activeSelf)
		{
			m_Member.InitMemberList();
		}
		// 更新管理界面成员列表
		if (m_Manage.gameObject.activeSelf)
		{
			m_Manage.UpdateMemberList(false);
		}
	}

	private void UpdateGroupMemberListInfo(GameMsgBase msg)
	{
		// 更新舞团列表中个人的属性值
		GameMsg_S2C_UpdateDanceGroupMember recv = msg as GameMsg_S2C_UpdateDanceGroupMember;
		if (recv != null)
		{
			bool isMyself = false;
			// Only the main player's own record can change the manage tab, because its visibility
			// depends on the player's position.
			if (CommonLogicData.IsMainPlayer(recv.m_MemberInfo.m_nRoleId))
			{
				isMyself = true;
				// 更新舞团个人的信息
				if (m_Infomation.gameObject.activeSelf)
				{
					m_Infomation.SetMyDanceGroupInfo();
				}
				// 判断是否开启管理页
				if (MyDanceGroupData.m_MyPosition < (byte)PositionLev.Operater)
				{
					// When rights are lost while the manage tab is selected, the info tab is
					// checked first so a visible tab stays selected once the manage checkbox is
					// hidden.
					if (m_ManageCheckbox.isChecked)
					{
						m_InfoCheckbox.CheckedInstantly = true;
					}
					m_ManageCheckbox.gameObject.SetActive(false);
				}
				else
				{
					m_ManageCheckbox.gameObject.SetActive(true);
				}
			}

			// 更新舞团成员列表信息
			if (m_Member.gameObject.activeSelf)
			{
				m_Member.InitMemberList();
			}
			// 更新管理界面成员列表
			if (m_Manage.gameObject.activeSelf)
			{
				m_Manage.UpdateMemberList(isMyself);
			}
		}
	}

	private void UpdateApplyMemberList(GameMsgBase msg)
	{
		// 更新管理面板审批列表
		if (m_Manage.gameObject.activeSelf)
		{
			m_Manage.UpdateApplyList();
		}
	}

	/// <summary>
	/// Ignored unless the Tuanhui panel is open; success shows the badge area with true, and any
	/// error code closes the panel.
	/// </summary>
	private void SelectDanceGroupTuanhuiResult(GameMsgBase msg)
	{
		if (m_ChangeTuanhui.gameObject.activeSelf)
		{
			GameMsg_S2C_SelectDanceGroupTuanhuiResult recv = msg as GameMsg_S2C_SelectDanceGroupTuanhuiResult;
			if (recv != null)
			{
				if (recv.m_nErrorCode == (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_Success)
				{
					m_ChangeTuanhui.ShowTuanhuiInfo(MyDanceGroupUI_ChangeTuanhui.TuanhuiAreaType.BadgePart, true);
				}
				else
				{
					m_ChangeTuanhui.gameObject.SetActive(false);
				}
			}
		}
	}

	private void UnlockDanceGroupTuanhuiResult(GameMsgBase msg)
	{
		if (m_ChangeTuanhui.gameObject.activeSelf)
		{
			GameMsg_S2C_UnlockDanceGroupTuanhuiResult recv = msg as GameMsg_S2C_UnlockDanceGroupTuanhuiResult;
			if (recv != null)
			{
				if (recv.m_nErrorCode == (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_Success)
				{
					// In an unlock result, type 1 refreshes the badge area and any other type
					// refreshes the effect area. Error codes other than NoEnoughRes and
					// EffectHasUnlock are ignored without a message.
					if (recv.m_nType == 1)
					{
						m_ChangeTuanhui.ShowTuanhuiInfo(MyDanceGroupUI_ChangeTuanhui.TuanhuiAreaType.BadgePart, false);
					}
					else
					{
						m_ChangeTuanhui.ShowTuanhuiInfo(MyDanceGroupUI_ChangeTuanhui.TuanhuiAreaType.EffectPart, false);
					}
				}
				else
				{
					switch (recv.m_nErrorCode)
					{
					case (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_NoEnoughRes:
						string str1 = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_NoEnoughRes");
						TipsBoxMgr.ShowOKTipsBox(str1, null);
						break;
					case (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_EffectHasUnlock:
						string str2 = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_HasUnlocked");
						TipsBoxMgr.ShowOKTipsBox(str2, null);
						break;
					default:
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Handled whatever panel is open; the raw error code is passed to the manage panel to set its
	/// logo button.
	/// </summary>
	private void SaveDanceGroupTuanhuiResult(GameMsgBase msg)
	{
		GameMsg_S2C_SaveDanceGroupTuanhuiResult recv = msg as GameMsg_S2C_SaveDanceGroupTuanhuiResult;
		if (recv != null)
		{
			m_Manage.ChangeLogoBtnState(recv.m_nErrorCode);
		}
	}

	private void DanceGroupActivityStarGetInfo(GameMsgBase msg)
	{
		// Activity replies apply only while m_Activity is open; an info reply with a nonzero error
		// is dropped without a tip.
		if (m_Activity.gameObject.activeSelf)
		{
			GameMsg_S2C_DanceGroupActivityStarGetInfoResult recv = msg as GameMsg_S2C_DanceGroupActivityStarGetInfoResult;
			if (recv != null)
			{
				if (recv.m_nErrorCode == 0)
				{
					m_Activity.InitActivity(false);
				}
			}
		}
	}

	private void DanceGroupActivityStarGetPowerInfo(GameMsgBase msg)
	{
	}

	private void DanceGroupActivityAddPower(GameMsgBase msg)
	{
		if (m_Activity.gameObject.activeSelf)
		{
			GameMg_S2C_DanceGroupActivityAddPowerResult recv = msg as GameMg_S2C_DanceGroupActivityAddPowerResult;
			if (recv != null)
			{
				// Success resets the power display and, when m_bReward is set, also shows the
				// first-login reward. Codes 4, 5, 7, 8 and 9 have tips, and any other code is
				// silent.
				if (recv.m_nErrorCode == 0)
				{
					m_Activity.ResetPower();

					if (recv.m_bReward)
					{
						m_Activity.ShowFirstLoginReward();
					}
				}
				else
				{
					switch (recv.m_nErrorCode)
					{
					case 4:
						string strMsg4 = SystemTips.GetTipsContent("DanceGroup_ActivityNumlimit");
						TipsBoxMgr.ShowOKTipsBox(strMsg4, null);
						break;
					case 5:
						string strMsg5 = SystemTips.GetTipsContent("DanceGroup_ActivityMaxStar");
						TipsBoxMgr.ShowOKTipsBox(strMsg5, null);
						break;
					case 7:
						string strMsg7 = SystemTips.GetTipsContent("DanceGroup_ActivityStar_NoEnoughMoney");
						TipsBoxMgr.ShowOKTipsBox(strMsg7, null);
						break;
					case 8:
						string strMsg8 = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
						TipsBoxMgr.ShowOKTipsBox(strMsg8, null);
						break;
					case 9:
						string strMsg9 = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");  // 9：当天加入舞团
						TipsBoxMgr.ShowOKTipsBox(strMsg9, null);
						break;
					default:
						break;
					}
				}
			}
		}
	}

	private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
	{
		if (m_Activity.gameObject.activeSelf)
		{
			GameMsg_S2C_DanceGroupActivityStarAddPowerNotify recv = msg as GameMsg_S2C_DanceGroupActivityStarAddPowerNotify;
			if (recv != null)
			{
				m_Activity.AddPowerNotify(recv);
			}
		}
	}

	private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
	{
		if (m_Activity.gameObject.activeSelf)
		{
			GameMsg_S2C_DanceGroupActivityStarOpenPacketResult recv = msg as GameMsg_S2C_DanceGroupActivityStarOpenPacketResult;
			if (recv != null)
			{
				// Success opens the packet for the star level echoed in the reply; codes 6 and 9
				// show tips, and others are silent.
				if (recv.m_nErrorCode == 0)
				{
					m_Activity.OpenPacket(recv.m_nStarLevel);
				}
				else
				{
					switch (recv.m_nErrorCode)
					{
					case 6:
						string strMsg6 = SystemTips.GetTipsContent("DanceGroup_ActivityOpenedPacket");
						TipsBoxMgr.ShowOKTipsBox(strMsg6, null);
						break;

					case 9:   
						string strMsg9 = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");  // 9：当天加入舞团
						TipsBoxMgr.ShowOKTipsBox(strMsg9, null);
						break;
					default:
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// A reset push re-requests the star info whatever panel is open; the reply is applied only if
	/// the activity panel is active when it arrives.
	/// </summary>
	private void DanceGroupActivityReset(GameMsgBase msg)
	{
		GameMsg_C2S_DanceGroupActivityStarGetInfo req = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
		NetworkMgr.SendMsg(req);
	}

	/// <summary>
	/// Batch approve or deny: the tip depends on m_bAllow and m_nAllowCount, and then apply items
	/// whose role is no longer in MyDanceGroupData.m_ApplyMemberMap are removed from the panel's
	/// list.
	/// </summary>
	private void OnGetListApplyRes(GameMsgBase msg)
	{
		GameMsg_S2C_ReplyRequestListEnterDanceGroupResult recv = msg as GameMsg_S2C_ReplyRequestListEnterDanceGroupResult;
		if (recv != null)
		{
			if (recv.m_bAllow)
			{
				if (recv.m_nAllowCount != 0)
				{
					string strCount = recv.m_nAllowCount.ToString();
					string strMsg = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchAccept", string.Empty, strCount);
					TipsBoxMgr.ShowOKTipsBox(strMsg, null);
				}
				else
				{
					// An approval with a count of zero reuses the single-reply key for code 6.
					string strMsg = SystemTips.GetTipsContent("DanceGroup_ApplyRes_6");
					TipsBoxMgr.ShowOKTipsBox(strMsg, null);
				}
			}
			else
			{
				string strMsg = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchDeny");
				TipsBoxMgr.ShowOKTipsBox(strMsg, null);
			}

			// Removal takes two passes because removing while indexing the same list would shift
			// later items. With items for roles A, B and C and only B still in the map, A and C
			// are collected first and the list ends as B alone.
			List<MyDanceGroupUI_Manage_ApplyItem> temp = new List<MyDanceGroupUI_Manage_ApplyItem>();
			List<MyDanceGroupUI_Manage_ApplyItem> applyItemList = m_ManagerApplication.ManagerApplyItemList;
			int applyCount = applyItemList.Count;
			for (int nloop = 0; nloop < applyCount; nloop++)
			{
				MyDanceGroupUI_Manage_ApplyItem temp2 = applyItemList[nloop];
				if (temp2 != null)
				{
					if (MyDanceGroupData.m_ApplyMemberMap.ContainsKey(temp2.m_ApplyInfo.m_nRoleID) == false)
					{
						temp.Add(temp2);
					}
				}
				else
				{
					Debug.LogError("MyDanceGroupUI_Control OnGetListApplyRes failed.");
				}
			}

			int removeCount = temp.Count;
			for (int nloop = 0; nloop < removeCount; nloop++)
			{
				MyDanceGroupUI_Manage_ApplyItem temp3 = temp[nloop];
				if (temp3 != null)
				{
					m_ManagerApplication.ManagerApplyItemList.Remove(temp3);
				}
				else
				{
					Debug.LogError("MyDanceGroupUI_Control  OnGetListApplyRes failed.");
				}
			}
		}
	}

	/// <summary>
	/// A successful records reply refreshes the manage record list; error replies are dropped.
	/// </summary>
	private void DanceGroupGetRecordsResult(GameMsgBase msg)
	{
		GameMsg_S2C_DanceGroupGetRecrodsResult recv = msg as GameMsg_S2C_DanceGroupGetRecrodsResult;
		if (recv != null)
		{
			if (recv.m_nErrorCode == 0)
			{
				m_Manage.UpdateRecordList(false);
			}
		}
	}

	/// <summary>
	/// 以异步的方式加载团队特效，不被外界刷新
	/// </summary>
	/// <param name="effectBase">特效的父类实体</param>
	/// <param name="nEffectId">团队特效的资源id</param>
	/// <param name="bShowLoading">是否显示Loading</param>
	public void AddEffectPartSync(EffectBase effectBase, int nEffectId, bool bShowLoading)
	{
		// The coroutine is started on the shared MainCoroutine host, not on this window's
		// component.
		MainCoroutine.mainCoroutine.StartCoroutine(LoadEffectPartAsyn(effectBase, nEffectId,bShowLoading));
	}

	
	/// <summary>
	/// Drives _LoadEffectAsync by hand, yielding one frame per inner step and discarding the inner
	/// yielded values. The previous instance is unloaded first, and the loading screen is hidden at
	/// the end even when no effect info matches the id.
	/// </summary>
	public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId,bool bShowLoading)
	{
		if (bShowLoading)
		{
			LoadingMgr.ShowLoading(true);
		}
		UnloadEffectSync(effectBase);
		// The int id is cast to ushort for the lookup, so in the default unchecked context ids
		// above 65535 wrap around.
		CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
		if (effectInfo != null)
		{
			// EffectName is set before loading because both the loader and UnloadEffectSync key on
			// it.
			effectBase.EffectName = effectInfo.m_name;

			IEnumerator itor = _LoadEffectAsync(effectBase);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		if (bShowLoading)
		{
			LoadingMgr.ShowLoading(false);
		} 
	}

	/// <summary>
	/// Loads the named effect source, instantiates it under the parent of the element's tf at its
	/// Pos, applies the root scale and moves it onto the UI layer; placement reads effectBase as an
	/// EffectElemTuanhui.
	/// </summary>
	private IEnumerator _LoadEffectAsync(EffectBase effectBase)
	{
		if (!string.IsNullOrEmpty(effectBase.EffectName))
		{
			IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
			while (itor.MoveNext())
			{
				yield return null;
			}
			// If no source is available after loading, EffectMain is left unchanged and nothing is
			// instantiated.
			GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
			if (effectAsset != null)
			{
				effectBase.EffectMain = (GameObject)GameObject.Instantiate(effectAsset);
				effectBase.EffectMain.transform.parent = (effectBase as EffectElemTuanhui).tf.parent;
				effectBase.EffectMain.transform.position = (effectBase as EffectElemTuanhui).Pos;
				Vector3 scale = Vector3.one;
				scale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
				effectBase.EffectMain.transform.localScale = scale;	
				CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true);
			}
		}
	}

	/// <summary>
	/// 移除团队的特效
	/// </summary>
	public void UnloadEffectSync(EffectBase effectBase)
	{
		// Only an existing instance is destroyed and released, so a second call releases nothing;
		// EffectName stays set.
		if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName))
		{
			GameObject effectMain = effectBase.EffectMain;
			if (effectMain != null)
			{
				// EffectMain is cleared before Destroy so effectBase never hands out the destroyed
				// object.
				effectBase.EffectMain = null;
				GameObject.Destroy(effectMain);

				EffectLoader.ReleaseEffect(effectBase.EffectName);
			}
		}
	}

	/// <summary>
	/// Both fake handlers only show the Ceremony_StillNew tip.
	/// </summary>
	private void OnClickFakeManageBtn()
	{
		string str = SystemTips.GetTipsContent("Ceremony_StillNew");
		TipsBoxMgr.ShowOKTipsBox(str, null);
	}

	private void OnClickFakeActivity()
	{
		string str = SystemTips.GetTipsContent("Ceremony_StillNew");
		TipsBoxMgr.ShowOKTipsBox(str, null);
	}

	#endregion


	#region 前往跨服典礼
	/**显示前往典礼泡泡**/
	private void ShowCeremonyTips()
	{
		// 1：3~6级报名了，活动开启中
		if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1)
		{
			// The bubble shows even when the main player or its RoleAttr is null; the label and
			// button then keep their previous values.
			m_GoCeremonyTips.SetActive(true);

			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null && player.RoleAttr != null)
			{
				// functionName holds a method name of this class: on the same line the button
				// enters directly, and on another line it switches first. Renaming DoEnterCeremony
				// or DoSwitchLine would break these strings.
				if(player.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
				{
					m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine");
					m_BtnGotoCeremony.functionName = "DoEnterCeremony";
				}
				else
				{
					m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);
					m_BtnGotoCeremony.functionName = "DoSwitchLine";
				}
			}
		}
		else
		{
			m_GoCeremonyTips.SetActive(false);
		}
	}

	/**提示 请求进入典礼**/
	private void DoEnterCeremony()
	{
		m_GoCeremonyTips.SetActive(false);
		PrideLor.Client.Network.DanceGroup.GameMsg_C2S_RequestEnterCeremony req = new GameMsg_C2S_RequestEnterCeremony();
		NetworkMgr.SendMsg(req);
		// The wait lasts until the ceremony's enter reply arrives.
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
	}

	/**提示 请求换线去典礼**/
	private void DoSwitchLine()
	{
		m_GoCeremonyTips.SetActive(false);

		NetworkMgr.SendMsg(new GameMsg_C2S_SwitchLine()
		{
			m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID
		});

		// Waits on two message types: the switch-line reply and the create-role success.
		MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc });
	}

	/**取消去典礼**/
	private void OnClickNotGoCeremony()
	{
		m_GoCeremonyTips.SetActive(false);
	}

	/// <summary>
	/// On success the challenge window opens with this window as its previous one; on an error the
	/// tip is keyed by the error code and shows m_nOpenTime formatted as yyyy-MM-dd HH:mm.
	/// </summary>
	private void OnGetEnterChallengeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestEnterChallengeRes recv = msg as GameMsg_S2C_RequestEnterChallengeRes;
		if (recv != null)
		{
			if (recv.m_nError == 0)
			{
				UIMgr.ShowUISync(UIFlag.ui_dancegroupchallenge, null, this.UIID);
			}
			else
			{
				string strTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(recv.m_nOpenTime).ToString("yyyy-MM-dd HH:mm");
				string msg2 = SystemTips.GetTipsContent("Challenge_EnterRes_" + recv.m_nError.ToString(), string.Empty, strTime);
				TipsBoxMgr.ShowOKTipsBox(msg2, null);
			}
		}
	}

	/// <summary>
	/// The flag is read from DanceGroupFairyData, not from the message, and is pushed to both the
	/// post tip and the Fairy entry of the activity list.
	/// </summary>
	private void OnFairyCheckReward(GameMsgBase msg)
	{
		bool bHave = DanceGroupFairyData.m_HasLastReward;
		m_Post.SetActivityTip(bHave);
		m_ActivityList.RefreshActicityTip(DanceGroupActivityType.Fairy, bHave);
	}

	#endregion
	
}
