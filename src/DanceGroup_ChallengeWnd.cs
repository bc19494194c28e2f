/*
 * Drives the dance group challenge window, turning button clicks into client-to-server requests
 * and server messages into updates of the storey list, the selected storey's details, and a badge
 * showing the pending reward count. Start registers one handler per server message type, and each
 * handler casts the message and ignores it if the cast yields null. Result handlers refresh the
 * info panel only when the error code is zero, then show a tip chosen by that code. The inspire
 * and add-chance purchases go through a confirm box, then CheckMoney, then DoSendMsg. The purchase
 * kind is passed as a boxed byte through each tips-box callback.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.SystemSetting;

public class DanceGroup_ChallengeWnd : UIWnd
{

	/// <summary>
	/// Purchase kinds, stored as bytes so they can be boxed into tips-box callbacks and read back
	/// by CheckMoney and DoSendMsg; None selects neither request.
	/// </summary>
	private enum CheckMoneyType : byte
	{
		None = 0,

		Inspire,

		Chance,
	}

	/// <summary>
	/// Identifies this window to UIMgr when it hides itself or shows the group window in its place.
	/// </summary>
	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_dancegroupchallenge;
		}
	}

	[SerializeField]
	private DanceGroup_ChallengeStorey			m_ChallengeStorey;
	[SerializeField]
	private DanceGroup_ChallengeInfo			m_ChallengeInfo;
	[SerializeField]
	private DanceGroup_ChallengeGetReward		m_ChallengeGetReward;
	[SerializeField]
	private Glob_HelpCtrl						m_ChallengeHelp;
	[SerializeField]
	private UILabel								m_LabelRewardCount;
	[SerializeField]
	private GameObject							m_GoRewardTips;

	/// <summary>
	/// Written by the inspire and chance clicks just before it is boxed into the confirm box; the
	/// callbacks read the boxed copy, not this field.
	/// </summary>
	private byte								m_nCheckMoneyType	= 0;

	/// <summary>
	/// Resets the detail panel and hides the reward panel before rebuilding storeys, so nothing
	/// from the previous visit is shown. The badge appears only when DanceGroupChallengeData holds
	/// at least one reward storey, and shows that count; for example, 3 stored entries show "3".
	/// The base call comes last, after the children are set up.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		m_ChallengeInfo.ClearChallengeInfo();
		m_ChallengeGetReward.gameObject.SetActive(false);
		m_ChallengeStorey.InitStorey();


		if (DanceGroupChallengeData.m_ListRewardStorey.Count == 0)
		{
			m_GoRewardTips.SetActive(false);
		}
		else
		{
			m_GoRewardTips.SetActive(true);
			m_LabelRewardCount.text = DanceGroupChallengeData.m_ListRewardStorey.Count.ToString();
		}
		
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// Clears both child panels so the next OnShowWnd starts from empty state.
	/// </summary>
	public override void OnHideWnd()
	{
		m_ChallengeStorey.ClearStorey();
		m_ChallengeInfo.ClearChallengeInfo();
		base.OnHideWnd();
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes, OnGetStoreyInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetChallengeRewardRes, OnGetChallengeReward);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeRewardNotice, OnChallengeRewardNotice);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeInspireRes, OnGetChallengeInspireRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestAddChallengeChanceRes, OnGetAddChallengeChanceRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshChallengeChanceNotice, OnChallengeChanceNotice);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestOpenChallengeStoreyRes, OnGetOpenStoreyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestPerpareChallengeRes, OnGetPerpareChallengeRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStartChallengeRes, OnGetStartChallengeRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStoreyFinishedNotice, OnStoreyFinished);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeClosedNotice,OnChallengeClosed);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup,OnKickedOutDanceGroup);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, OnRemoveDanceGroup);
	}

	/// <summary>
	/// Answers the request sent by RequestStoreyInfo and rebuilds the detail panel from the
	/// returned storey.
	/// </summary>
	private void OnGetStoreyInfo(GameMsgBase msg)
	{
		GameMsg_S2C_RequestChallengeStoreyInfoRes res = msg as GameMsg_S2C_RequestChallengeStoreyInfoRes;

		if (null != res)
		{
			m_ChallengeInfo.InitChallengeInfo(res.m_StoreyInfo);
		}
	}

	/// <summary>
	/// Reads only the shared reward list, not the message, so the badge reflects whatever
	/// DanceGroupChallengeData holds when this runs.
	/// </summary>
	private void OnGetChallengeReward(GameMsgBase msg)
	{
		if (DanceGroupChallengeData.m_ListRewardStorey.Count == 0)
		{
			m_GoRewardTips.SetActive(false);
		}
		else
		{
			m_GoRewardTips.SetActive(true);
			m_LabelRewardCount.text = DanceGroupChallengeData.m_ListRewardStorey.Count.ToString();
		}

	}


	private void OnChallengeRewardNotice(GameMsgBase msg)
	{
		if (DanceGroupChallengeData.m_ListRewardStorey.Count == 0)
		{
			m_GoRewardTips.SetActive(false);
		}
		else
		{
			m_GoRewardTips.SetActive(true);
			m_LabelRewardCount.text = DanceGroupChallengeData.m_ListRewardStorey.Count.ToString();
		}
	}

	/// <summary>
	/// On error code zero, applies the new bonus value to the panel. A tip is shown for every code,
	/// keyed by prefix plus code; code 0 reads "Challenge_InspireRes_0", code 2 reads
	/// "Challenge_InspireRes_2".
	/// </summary>
	private void OnGetChallengeInspireRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestChallengeInspireRes res = msg as GameMsg_S2C_RequestChallengeInspireRes;

		if (null != res)
		{
			if (res.m_nErrorType == 0)
			{
				m_ChallengeInfo.RefreshAdditional(res.m_nAdditional);
			}

			string strMsg = SystemTips.GetTipsContent("Challenge_InspireRes_" + res.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg);
		}
	}

	/// <summary>
	/// Same pattern as the inspire result: on code zero, applies the current and maximum chance
	/// counts, then shows the code's tip either way.
	/// </summary>
	private void OnGetAddChallengeChanceRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestAddChallengeChanceRes res = msg as GameMsg_S2C_RequestAddChallengeChanceRes;

		if (null != res)
		{
			if (res.m_nErrorType == 0)
			{
				m_ChallengeInfo.RefreshChance(res.m_nCurChance, res.m_nMaxChance);
			}

			string strMsg = SystemTips.GetTipsContent("Challenge_AddChanceRes_" + res.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg);
		}
	}

	/// <summary>
	/// An unrequested server push, so it updates the chance counts without any tip.
	/// </summary>
	private void OnChallengeChanceNotice(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshChallengeChanceNotice notice = msg as GameMsg_S2C_RefreshChallengeChanceNotice;

		if (null != notice)
		{
			m_ChallengeInfo.RefreshChance(notice.m_nCurChance, notice.m_nMaxChance);
		}
	}

	/// <summary>
	/// Open and prepare results both replace the current storey's info with the server's copy on
	/// success and show a code-specific tip.
	/// </summary>
	private void OnGetOpenStoreyRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestOpenChallengeStoreyRes res = msg as GameMsg_S2C_RequestOpenChallengeStoreyRes;

		if (null != res)
		{
			if (res.m_nErrorType == 0)
			{
				m_ChallengeInfo.RefreshChallengeInfo(res.m_StoreyInfo);
			}

			string strMsg = SystemTips.GetTipsContent("Challenge_OpenChallengeRes_" + res.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg);
		}
	}

	private void OnGetPerpareChallengeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestPerpareChallengeRes res = msg as GameMsg_S2C_RequestPerpareChallengeRes;

		if (null != res)
		{
			if (res.m_nErrorType == 0)
			{
				m_ChallengeInfo.RefreshChallengeInfo(res.m_StoreyInfo);
			}

			string strMsg = SystemTips.GetTipsContent("Challenge_PerpareChallengeRes_" + res.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg);
		}
	}

	/// <summary>
	/// Success shows no tip here; only a nonzero code produces one.
	/// </summary>
	private void OnGetStartChallengeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestStartChallengeRes res = msg as GameMsg_S2C_RequestStartChallengeRes;

		if (null != res && res.m_nErrorType != 0)
		{
			string strMsg = SystemTips.GetTipsContent("Challenge_StartChallengeRes_" + res.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strMsg);
		}
	}

	/// <summary>
	/// The storey index fills the tip's value slot after an empty first element. When the finished
	/// storey is the one on display, confirming the box passes that index to RequestStoreyInfo so
	/// the panel reloads; otherwise the box only informs.
	/// </summary>
	private void OnStoreyFinished(GameMsgBase msg)
	{
		GameMsg_S2C_ChallengeStoreyFinishedNotice notice = msg as GameMsg_S2C_ChallengeStoreyFinishedNotice;

		if (null != notice)
		{
			string strMsg = SystemTips.GetTipsContent("Challenge_StoreyFinished", new string[] { string.Empty, notice.m_nStoreyIndex.ToString() });

			if (null != m_ChallengeInfo.CurStoreyInfo && m_ChallengeInfo.CurStoreyInfo.m_nStoreyIndex == notice.m_nStoreyIndex)
			{
				TipsBoxMgr.ShowOKTipsBox(
					strMsg,
					RequestStoreyInfo,
					notice.m_nStoreyIndex
					);
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(strMsg);
			}
		}
	}

	/// <summary>
	/// The player must confirm the box before OnClickCloseBtn switches to the group window.
	/// </summary>
	private void OnChallengeClosed(GameMsgBase msg)
	{
		string strMsg = SystemTips.GetTipsContent("Challenge_StageEndClose");
		TipsBoxMgr.ShowOKTipsBox(strMsg, OnClickCloseBtn);
	}

	/// <summary>
	/// Kick-out and group removal hide this window right away, without waiting for the tip to be
	/// dismissed.
	/// </summary>
	private void OnKickedOutDanceGroup(GameMsgBase msg)
	{
		string strMsg = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
		TipsBoxMgr.ShowOKTipsBox(strMsg);

		UIMgr.HideUI(UIID);
	}

	private void OnRemoveDanceGroup(GameMsgBase msg)
	{
		string strMsg = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
		TipsBoxMgr.ShowOKTipsBox(strMsg);

		UIMgr.HideUI(UIID);

	}

	/// <summary>
	/// The argument must be a boxed int, because unboxing to int fails on any other boxed type.
	/// Waiting on the response type lets MsgWaitMgr track the reply that OnGetStoreyInfo handles.
	/// </summary>
	private void RequestStoreyInfo(object ob)
	{
		GameMsg_C2S_RequestChallengeStoreyInfo request = new GameMsg_C2S_RequestChallengeStoreyInfo();
		request.m_nRequestIndex = (int)ob;
		NetworkMgr.SendMsg(request);

		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes);
	}

	/// <summary>
	/// Opening needs the group's active value to be at least the storey's requirement; equal counts
	/// as enough. With 500 against a requirement of 500 the confirm box appears, but 499 shows the
	/// not-enough tip. Nothing happens when no storey is selected.
	/// </summary>
	private void OnClickOpenBtn()
	{
		if (null != m_ChallengeInfo && null != m_ChallengeInfo.CurStoreyInfo)
		{
			string strMsg = string.Empty;

			uint uiActiveValue = MyDanceGroupData.m_MyGroupInfo.m_nDanceGroupActiveValue;
			uint nActiveValue = m_ChallengeInfo.CurStoreyInfo.m_nActiveValue;

			if (uiActiveValue >= nActiveValue)
			{
				strMsg = SystemTips.GetTipsContent("Challenge_OpenChallenge", new string[] { string.Empty, nActiveValue.ToString() });
				TipsBoxMgr.ShowYesNoTipsBox(strMsg, DoOpenChallenge);
			}
			else
			{
				strMsg = SystemTips.GetTipsContent("Challenge_ActiveValueNotEnough");
				TipsBoxMgr.ShowOKTipsBox(strMsg);
			}
		}
	}

	/// <summary>
	/// Rechecks the selection, since it can change while the confirm box is open.
	/// </summary>
	private void DoOpenChallenge()
	{
		if (null != m_ChallengeInfo && null != m_ChallengeInfo.CurStoreyInfo)
		{
			GameMsg_C2S_RequestOpenChallengeStorey request = new GameMsg_C2S_RequestOpenChallengeStorey();
			request.m_nRequestIndex = m_ChallengeInfo.CurStoreyInfo.m_nStoreyIndex;

			NetworkMgr.SendMsg(request);
		}
	}

	private void OnClickPerpareBtn()
	{
		if (null != m_ChallengeInfo && null != m_ChallengeInfo.CurStoreyInfo)
		{
			GameMsg_C2S_RequestPerpareChallenge request = new GameMsg_C2S_RequestPerpareChallenge();
			request.m_nRequestIndex = m_ChallengeInfo.CurStoreyInfo.m_nStoreyIndex;

			NetworkMgr.SendMsg(request);
		}
	}

	/// <summary>
	/// Each blocking state sets the flag and overwrites the tip, so when several apply, the last
	/// matching check decides which tip appears. The request is sent only when none apply and a
	/// storey is selected, and it carries the phone OS value narrowed to a byte.
	/// </summary>
	private void OnClickChallengeBtn()
	{

		bool bIsCanChallenge = true;
		string tipsMsg = string.Empty;

		if (RoomData.RoomID != 0)
		{	//是在家园中
			bIsCanChallenge = false;
			tipsMsg = SystemTips.GetTipsContent("Challenge_InRoom");
		}

		if (AmusementData.m_RoomId != 0)
		{	//是在游艺厅
			bIsCanChallenge = false;
			tipsMsg = SystemTips.GetTipsContent("Challenge_InAmuse");
		}

		if (MyWeddingRoomData.m_WeddingRoomId != 0)
		{	//是在婚礼中
			bIsCanChallenge = false;
			tipsMsg = SystemTips.GetTipsContent("Challenge_InWedding");
		}

		if (DanceGroupCeremonyData.m_bHasRoom)
		{   //是在舞团典礼中
			bIsCanChallenge = false;
			tipsMsg = SystemTips.GetTipsContent("Challenge_InCeremony");
		}

		// Same blocking rule for the catwalk backstage state.
		if (CatWalkBackStageData.Instance.HasRoom)
		{
			bIsCanChallenge = false;
			tipsMsg = SystemTips.GetTipsContent("Challenge_InCatWalk");
		}

		if (bIsCanChallenge)
		{
			if (null != m_ChallengeInfo && null != m_ChallengeInfo.CurStoreyInfo)
			{
				GameMsg_C2S_RequestStartChallenge request = new GameMsg_C2S_RequestStartChallenge();
				request.m_nRequestIndex = m_ChallengeInfo.CurStoreyInfo.m_nStoreyIndex;
				request.m_nPhoneOS = (byte)CommonValue.PhoneOS;
				NetworkMgr.SendMsg(request);
			}
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(tipsMsg);
		}
	}

	/// <summary>
	/// The add-chance tip fills the cost and currency name after an empty first element. The
	/// purchase kind travels boxed to CheckMoney, which rechecks funds only after the player
	/// confirms.
	/// </summary>
	private void OnClickChanceBtn()
	{
		m_nCheckMoneyType = (byte)CheckMoneyType.Chance;

		uint nMoneyCount = DanceGroupChallengeData.m_nChanceMoneyCount;
		string strMoneyName = GetMoneyName(DanceGroupChallengeData.m_nChanceMoneyType);
		string strTips = SystemTips.GetTipsContent("Challenge_AddChance", new string[] { string.Empty, nMoneyCount.ToString(), strMoneyName });
		TipsBoxMgr.ShowYesNoTipsBox(strTips, CheckMoney, m_nCheckMoneyType);
	}

	/// <summary>
	/// The request carries no storey index, unlike the other challenge requests.
	/// </summary>
	private void DoAddChance()
	{
		GameMsg_C2S_RequestAddChallengeChance msg = new GameMsg_C2S_RequestAddChallengeChance();
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// Mirrors the chance flow but uses the inspire cost and currency.
	/// </summary>
	private void OnClickInspireBtn()
	{
		m_nCheckMoneyType = (byte)CheckMoneyType.Inspire;

		uint nMoneyCount = DanceGroupChallengeData.m_nInspireMoneyCount;
		string strMoneyName = GetMoneyName(DanceGroupChallengeData.m_nInspireMoneyType);
		string strTips = SystemTips.GetTipsContent("Challenge_Inspire", new string[] { string.Empty, nMoneyCount.ToString(), strMoneyName });
		TipsBoxMgr.ShowYesNoTipsBox(strTips, CheckMoney, m_nCheckMoneyType);
	}


	/// <summary>
	/// Reads the current storey without a null check, so a storey must be selected when this is
	/// reached.
	/// </summary>
	private void DoInspire()
	{
		GameMsg_C2S_RequestChallengeInspire msg = new GameMsg_C2S_RequestChallengeInspire();
		msg.m_nRequestIndex = m_ChallengeInfo.CurStoreyInfo.m_nStoreyIndex;
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// Activates the reward panel before initializing it.
	/// </summary>
	private void OnClickRewardBtn()
	{
		m_ChallengeGetReward.gameObject.SetActive(true);
		m_ChallengeGetReward.InitGetReward();
	}

	private void OnClickHelpBtn()
	{
		m_ChallengeHelp.SetHelp(null, DanceGroupChallengeData.m_strChallengeHelp);
		m_ChallengeHelp.Show();
	}

	private void OnClickCloseBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_mydancegroup, UIID);
	}

	/// <summary>
	/// Picks the cost and currency type for the purchase kind, then reads the player's balance:
	/// type 1 reads Pt, type 3 reads PtBind, and type 2 reads Money. A missing player or attribute
	/// set leaves the balance at 0. If the balance covers the cost, the request goes out at once.
	/// </summary>
	private void CheckMoney(object checkMoneyType)
	{
		byte checkMonyType = (byte)checkMoneyType;

		byte moneyType = 0;
		uint moneyCount = 0;

		if (checkMonyType == (byte)CheckMoneyType.Inspire)
		{
			moneyType = DanceGroupChallengeData.m_nInspireMoneyType;
			moneyCount = DanceGroupChallengeData.m_nInspireMoneyCount;
		}
		else if (checkMonyType == (byte)CheckMoneyType.Chance)
		{
			moneyType = DanceGroupChallengeData.m_nChanceMoneyType;
			moneyCount = DanceGroupChallengeData.m_nChanceMoneyCount;
		}

		uint nCurMoneyCount = 0;

		PlayerBase player = CommonLogicData.MainPlayer;

		if (null != player && null != player.RoleAttr)
		{
			if (moneyType == 1)
			{
				nCurMoneyCount = player.RoleAttr.Pt;
			}
			else if (moneyType == 3)
			{
				nCurMoneyCount = player.RoleAttr.PtBind;
			}
			else if (moneyType == 2)
			{
				nCurMoneyCount = player.RoleAttr.Money;
			}
		}

		// For None, both cost and balance stay 0, so DoSendMsg is reached and sends nothing.
		if (nCurMoneyCount >= moneyCount)
		{
			DoSendMsg(checkMoneyType);
		}
		else
		{
			string strTips = string.Empty;
			// The subtraction cannot wrap here, because this branch runs only when the balance is
			// below the cost. For example, a cost of 50 against a balance of 30 gives 20.
			uint nLackMoneyCount = moneyCount - nCurMoneyCount;

			// Type 1 goes to the recharge path. Types 3 and 2 show the shortfall and let the
			// player confirm to send anyway, leaving the server to decide. Any other type with a
			// nonzero cost shows nothing.
			if (moneyType == 1)
			{
				RequestRecharge();
			}
			else if (moneyType == 3)
			{
				strTips = SystemTips.GetTipsContent("Challenge_NotEnoughMBbind", new string[] { string.Empty, nLackMoneyCount.ToString() });
				TipsBoxMgr.ShowYesNoTipsBox(strTips, DoSendMsg, checkMoneyType);
			}
			else if (moneyType == 2)
			{
				strTips = SystemTips.GetTipsContent("Challenge_NotEnoughGlodCoin", new string[] { string.Empty, nLackMoneyCount.ToString() });
				TipsBoxMgr.ShowYesNoTipsBox(strTips, DoSendMsg, checkMoneyType);
			}
		}
	}

	/// <summary>
	/// The recharge offer appears only when the recharge function switch and the charge setting are
	/// both on; otherwise a plain not-enough tip is shown.
	/// </summary>
	private void RequestRecharge()
	{
		string strTips = string.Empty;
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
					&& SystemSetting.IsOpenCharge())
		{
			strTips = SystemTips.GetTipsContent("Challenge_NotEnoughMB");
			string right = SystemTips.GetTipsContent("Goods_Recharge");
			TipsBoxMgr.ShowYesNoTipsBox(strTips, right, DoRecharge);
		}
		else
		{
			strTips = SystemTips.GetTipsContent("Challenge_NotEnoughMoney");
			TipsBoxMgr.ShowOKTipsBox(strTips);
		}
	}

	private void DoRecharge()
	{
		MainLogic.RequestRecharge();
	}

	/// <summary>
	/// Routes the boxed purchase kind to the matching request; None and unknown values send
	/// nothing.
	/// </summary>
	private void DoSendMsg(object checkMoneyType)
	{
		byte checkMonyType = (byte)checkMoneyType;

		if (checkMonyType == (byte)CheckMoneyType.Inspire)
		{
			DoInspire();
		}
		else if (checkMonyType == (byte)CheckMoneyType.Chance)
		{
			DoAddChance();
		}
	}
	
	/// <summary>
	/// Uses the same currency type numbering as CheckMoney; unknown types give an empty name.
	/// </summary>
	private string GetMoneyName(byte moneyType)
	{
		string strMoneyName = string.Empty;
		if (moneyType == 1)
		{
			strMoneyName = SystemTips.GetTipsContent("Goods_Mcoin");
		}
		else if (moneyType == 3)
		{
			strMoneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
		}
		else if (moneyType == 2)
		{
			strMoneyName = SystemTips.GetTipsContent("Goods_Gold");
		}

		return strMoneyName;
	}
}
