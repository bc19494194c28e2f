/*
 * Runs the BigMama room window. On show it builds the personal board, chat and rule controls from
 * prefabs and docks the shared message box and photo capture. It then shows either the guide or
 * the normal room, as DanceGroupBigMamaData decides. Network handlers registered in Start refresh
 * the announcement and the fight and reward buttons from static state in DanceGroupBigMamaData:
 * activity state, reward state and beater type. Button clicks read the same state to send fight or
 * reward requests, show tip boxes, or play an NPC story whose end requests the reward. Kick-out, a
 * successful group exit and the back button all leave the room through the QuitBigMamaRoom
 * coroutine.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// UI window identified by UIFlag.ui_dancegroupbigmama; its layout switches between the guide node
/// and the normal nodes.
/// </summary>
public class DanceGroup_BigMamaRoomWnd : UIMenuWnd
{
	// Guide Node
	[SerializeField]
	private DanceGroup_BigMamaGuideCtrl m_GuideCtrl;

	// Normal Node
	[SerializeField]
	private DanceGroup_BigMamaAnnounce m_AnnounceCtrl;

	[SerializeField]
	private DanceGroup_BigMamaStoryCtrl m_StoryCtrl;

	[SerializeField]
	private UIImageButton m_BtnHelp;

	[SerializeField]
	private UIImageButton m_BtnFight;

	[SerializeField]
	private UIImageButton m_BtnReward;

	[SerializeField]
	private GameObject m_GoRewardEffect;

	[SerializeField]
	private GameObject m_GoGuideNeedHide;

	// Public Node
	[SerializeField]
	private UILabel m_LabelCurrentLine;

	[SerializeField]
	private Glob_FlyStateControl m_FlyStateCtrl;

	[SerializeField]
	private Camera[] m_UICameras;

	[SerializeField]
	private Transform m_TransMsgBoxDock;

	[SerializeField]
	private Transform m_TransPhotoDock;

	[SerializeField]
	private CreatePrefab m_PersonBoardControl;

	[SerializeField]
	private CreatePrefab m_PerfabHSChatwindow;

	[SerializeField]
	private CreatePrefab m_PrefabRule;

	/// <summary>
	/// Created in CreatePrefab and null-checked wherever used, because creation may return null.
	/// </summary>
	private ChatUI_HSCtrl m_ChatCtrl;

	private Glob_RuleCtrl m_RuleCtrl;

	private PersonalBoard_MainControl m_PersonBoardCtrl;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_dancegroupbigmama;
		}
	}

	public Glob_RuleCtrl RuleCtrl
	{
		get
		{
			return this.m_RuleCtrl;
		}
	}

	/// <summary>
	/// Called on every OnShowWnd and reassigns all three child references; only the personal board
	/// is told which window owns it, and only when it was created.
	/// </summary>
	private void CreatePrefab()
	{
		m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
		if (m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetBelongUI(this);
		}
		m_ChatCtrl = m_PerfabHSChatwindow.CreateItemPrefab<ChatUI_HSCtrl>();
		m_RuleCtrl = m_PrefabRule.CreateItemPrefab<Glob_RuleCtrl>();
	}

	public override void OnShowWnd(WndData wndData)
	{
		// CreatePrefab must run before _InitWnd, because _InitWnd uses the chat and rule controls
		// and skips them while they are null.
		CreatePrefab();
		_InitWnd();
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		// Undoes the docking that _InitWnd did.
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		PhotoCaptureControl.DettachPhotoCapture();

		m_StoryCtrl.ClearStory();

		// Clears the guide flag so that OnHideRule stops broadcasting guide events once the window
		// is closed.
		if (DanceGroupBigMamaData.m_bInGuide)
		{
			m_GuideCtrl.ClearGuide();
			DanceGroupBigMamaData.m_bInGuide = false;
		}

		base.OnHideWnd();
	}

	/// <summary>
	/// Reruns setup without CreatePrefab, so the existing child controls are reused.
	/// </summary>
	public override void OnRefreshWnd()
	{
		_InitWnd();
		base.OnRefreshWnd();
	}

	private void _InitWnd()
	{
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_TransMsgBoxDock);
		PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
		if (m_FlyStateCtrl != null)
		{
			m_FlyStateCtrl.AttachFlyState();
		}
		if (this.m_ChatCtrl != null)
		{
			this.m_ChatCtrl.Init();
		}

		SetHelp();

		// Without a main player or role attributes, the line label keeps its previous text and
		// only a log is written.
		PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
		if (player != null && player.RoleAttr != null)
		{
			this.m_LabelCurrentLine.text = player.RoleAttr.CurLineName;
		}
		else
		{
			Debug.Log("Show Big Mama Room Error: Main Player is null");
		}

		// This check decides whether the guide layout or the normal room layout is shown.
		bool isguid = DanceGroupBigMamaData.CheckNeedGuid();
		if (isguid)
		{
			InitGuideInfo();
		}
		else
		{
			InitRoomInfo();
		}
	}

	/// <summary>
	/// Switches from the guide to the normal room layout; m_bInGuide is not reset here, only in
	/// OnHideWnd.
	/// </summary>
	public void FinishGuide()
	{
		m_GuideCtrl.ClearGuide();

		InitRoomInfo();
	}


	/// <summary>
	/// Handlers are registered once, in Start, and not on each show; each one refreshes the UI or
	/// leaves the room.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes, OnGetBigMamaReward);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, OnGetBigMamaStageInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeBigMamaState, OnGetBigMamaState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, OnGetBeKickOut);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnLeaveDanceGroup);
	}

	private void OnGetBigMamaReward(GameMsgBase msg)
	{
		var rewardRes = msg as GameMsg_S2C_RequestGetBigMamaRewardRes;
		if (rewardRes != null)
		{
			// Only error type 0 refreshes the buttons; other results leave them unchanged here.
			if (rewardRes.m_nErrorType == 0)
			{
				SetButtonState();
			}
		}
	}

	private void OnGetBigMamaStageInfo(GameMsgBase msg)
	{
		SetAnnounce();
		SetButtonState();
	}

	/// <summary>
	/// A state notice does not update the UI itself: it asks for stage info, and the
	/// SyncBigMamaStageInfo reply then refreshes the announcement and buttons.
	/// </summary>
	private void OnGetBigMamaState(GameMsgBase msg)
	{
		GameMsg_C2S_RequestBigMamaStageInfo reqmsg = new GameMsg_C2S_RequestBigMamaStageInfo();
		NetworkMgr.SendMsg(reqmsg);
	}

	/// <summary>
	/// While a photo is taken, the scrolling announcement, the listed UI cameras and the personal
	/// board camera are turned off; OnEndPhotoCallback turns them back on.
	/// </summary>
	private void OnStartPhotoCallback()
	{
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

		for (int i = 0; i < m_UICameras.Length; i++)
		{
			m_UICameras[i].enabled = false;
		}

		if (m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetCamera(false);
		}
	}
	private void OnEndPhotoCallback()
	{
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

		for (int i = 0; i < m_UICameras.Length; i++)
		{
			m_UICameras[i].enabled = true;
		}

		if (m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetCamera(true);
		}
	}

	/// <summary>
	/// Hides every normal node, including the fight and reward buttons, which are shown again only
	/// through SetButtonState in InitRoomInfo.
	/// </summary>
	private void InitGuideInfo()
	{
		m_AnnounceCtrl.gameObject.SetActive(false);
		m_StoryCtrl.gameObject.SetActive(false);
		m_BtnHelp.gameObject.SetActive(false);
		m_BtnFight.gameObject.SetActive(false);
		m_BtnReward.gameObject.SetActive(false);
		m_GoGuideNeedHide.SetActive(false);

		m_GuideCtrl.gameObject.SetActive(true);
		m_GuideCtrl.InitGuide();
	}

	private void InitRoomInfo()
	{
		m_GuideCtrl.gameObject.SetActive(false);

		// Clears any story that was playing before the normal layout is rebuilt.
		m_StoryCtrl.ClearStory();
		m_StoryCtrl.gameObject.SetActive(false);

		m_GoGuideNeedHide.SetActive(true);
		m_AnnounceCtrl.gameObject.SetActive(true);
		m_BtnHelp.gameObject.SetActive(true);

		if (this.m_ChatCtrl != null)
		{
			this.m_ChatCtrl.Init();
		}

		SetAnnounce();
		SetButtonState();
	}

	/// <summary>
	/// Loads the rule text from static data and hooks OnHideRule to run when the rule panel closes.
	/// </summary>
	private void SetHelp()
	{
		if (m_RuleCtrl != null)
		{
			string rule = DanceGroupBigMamaData.m_strRule;
			m_RuleCtrl.SetRule(rule);
			m_RuleCtrl.SetOnHide(OnHideRule);
		}
	}

	private void OnHideRule()
	{
		// DONT_REQUIRE_LISTENER lets the broadcast pass even when no guide listener is registered.
		if (DanceGroupBigMamaData.m_bInGuide == true)
		{
			//正在导航中
			Messenger.Broadcast("BIGMAMA_GUIDE_SHOWHELP", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	private void SetAnnounce()
	{
		m_AnnounceCtrl.SetAnnounce();
	}

	/// <summary>
	/// Activity states are NOT_OPEN, IN_PROGRESS and SUCCEED; any other value leaves the buttons as
	/// they were. In SUCCEED the reward button is enabled only while the reward state is HasReward,
	/// and the effect shows only for the beater type Player.
	/// </summary>
	private void SetButtonState()
	{
		// Example: with IN_PROGRESS, the reward button is visible but disabled, the effect is
		// hidden and fight is enabled.
		if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.NOT_OPEN)	//准备
		{
			m_BtnReward.gameObject.SetActive(false);
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = false;
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.IN_PROGRESS)	//挑战
		{
			m_BtnReward.gameObject.SetActive(true);
			m_BtnReward.isEnabled = false;
			m_GoRewardEffect.SetActive(false);
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = true;
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.SUCCEED)	//结束
		{
			m_BtnReward.gameObject.SetActive(true);
			// Example: SUCCEED with AlreadyGet shows the reward button disabled, while fight stays
			// enabled so that clicking it shows the result tip.
			m_BtnReward.isEnabled = DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.HasReward;
			if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.Player)
			{
				m_GoRewardEffect.SetActive(DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.HasReward);
			}
			else
			{
				m_GoRewardEffect.SetActive(false);
			}
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = true;
		}
	}

	private void OnClickHelpBtn()
	{
		if (m_RuleCtrl != null)
		{
			m_RuleCtrl.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only in stage SUCCEED. Beater type Player claims directly; otherwise the player is told to
	/// visit the NPC, whose name stays empty for types other than XiaoLian and XiaoRuan.
	/// </summary>
	private void OnClickRewardBtn()
	{
		if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.SUCCEED)
		{
			if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.Player)
			{
				RequestGetReward();
			}
			else
			{
				string npcname = string.Empty;
				if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoLian)
				{
					npcname = SystemTips.GetTipsContent("BigMama_XiaoLian");
				}
				else if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoRuan)
				{
					npcname = SystemTips.GetTipsContent("BigMama_XiaoRuan");
				}
				// The NPC name is passed as the tip's second parameter.
				string str = SystemTips.GetTipsContent("BigMama_GoToNpc", string.Empty, npcname);
				TipsBoxMgr.ShowOKTipsBox(str, null);
			}
		}
	}

	private void RequestGetReward()
	{
		GameMsg_C2S_RequestGetBigMamaReward reqmsg = new GameMsg_C2S_RequestGetBigMamaReward();
		NetworkMgr.SendMsg(reqmsg);
	}

	/// <summary>
	/// NOT_OPEN and other states fall through with no action; in NOT_OPEN SetButtonState also
	/// disables this button.
	/// </summary>
	private void OnClickFightBtn()
	{
		if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.IN_PROGRESS)
		{
			RequestFight();
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.SUCCEED)
		{
			if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.Player)
			{
				// The tip shows the role name from DanceGroupBigMamaData; its key depends on
				// whether the reward is still open or already claimed.
				string strContent = string.Empty;
				if (DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.HasReward)
				{
					strContent = SystemTips.GetTipsContent("BigMama_GoToReward", string.Empty, DanceGroupBigMamaData.m_strRoleName);
				}
				else if (DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.AlreadyGet)
				{
					strContent = SystemTips.GetTipsContent("BigMama_Success", string.Empty, DanceGroupBigMamaData.m_strRoleName);
				}
				TipsBoxMgr.ShowOKTipsBox(strContent, null);
			}
			else
			{
				// HasReward plays the story of NPC 1 for beater XiaoLian or NPC 2 for XiaoRuan.
				// Any other type keeps npcid 0, and if no story is found the click does nothing.
				if (DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.HasReward)
				{
					byte npcid = 0;
					if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoLian)
					{
						npcid = 1;
					}
					else if (DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoRuan)
					{
						npcid = 2;
					}
					// The story is looked up in static data by NPC id; while it plays, the
					// guide-hidden node is hidden.
					var storydata = PrideLor.Client.Data.StaticData.DanceGroupMgr.GetStoryByNpcID(npcid);
					if (storydata != null)
					{
						m_GoGuideNeedHide.SetActive(false);
						m_StoryCtrl.gameObject.SetActive(true);
						// FinishStoryCallBack runs when the story ends and requests the reward.
						m_StoryCtrl.InitStory(storydata, FinishStoryCallBack);
					}
				}
				else if (DanceGroupBigMamaData.m_nRewardState == (int)BigMamaRewardState.AlreadyGet)
				{
					string str = SystemTips.GetTipsContent("BigMama_AlreadyGetReward");
					TipsBoxMgr.ShowOKTipsBox(str, null);
				}
			}
		}
	}

	private void RequestFight()
	{
		GameMsg_C2S_RequestFightBigMama reqmsg = new GameMsg_C2S_RequestFightBigMama();
		// The phone OS value is cast to byte for the request field.
		reqmsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
		NetworkMgr.SendMsg(reqmsg);
	}

	/// <summary>
	/// Restores the node that was hidden for the story, requests the reward, then clears and hides
	/// the story.
	/// </summary>
	private void FinishStoryCallBack()
	{
		m_GoGuideNeedHide.SetActive(true);
		RequestGetReward();
		m_StoryCtrl.ClearStory();
		m_StoryCtrl.gameObject.SetActive(false);
	}

	private void OnGetBeKickOut(GameMsgBase msg)
	{
		// Two parameter slots, with the group name in slot 1 and slot 0 left null.
		string[] strParameter = new string[2];
		strParameter[1] = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
		string str = SystemTips.GetTipsContent("DanceGroup_BeKickOut", strParameter);

		// Confirming the box leaves the room without reopening the dance group view (flag false).
		TipsBoxMgr.ShowOKTipsBox(str, DoQuitBigMamaRoomNormal);
	}

	private void OnLeaveDanceGroup(GameMsgBase msg)
	{
		var quitRes = msg as GameMsg_S2C_ExitDanceGroupResult;
		if (quitRes != null)
		{
			// Only a successful exit shows the notice and leaves; other results are ignored here.
			if (quitRes.m_nResult == (byte)eExitDanceGroupRes.Succ)
			{
				string str = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
				TipsBoxMgr.ShowOKTipsBox(str, DoQuitBigMamaRoomNormal);
			}
		}
	}

	private void OnClickBackBtn()
	{
		string str = SystemTips.GetTipsContent("BigMama_QuitRoom");
		// Yes leaves and shows the dance group view; No does nothing.
		TipsBoxMgr.ShowYesNoTipsBox(str, DoQuitBigMamaRoomShowDanceGroup, null);
	}

	private void DoQuitBigMamaRoomShowDanceGroup()
	{
        // The coroutine runs on the MainCoroutine host, not on this window's component.
        MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_world, true));
	}

	private void DoQuitBigMamaRoomNormal()
	{
        MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_world, false));
	}
}
