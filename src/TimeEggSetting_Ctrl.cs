/*
 * Runs the window where a player, and possibly a partner, prepares a time egg. OnShowWnd takes an
 * EggParam naming the partner, the player's role and the partner's sex. Choosing a gift sends a
 * gift-list request, and the server's success reply opens the gift panel. The panel's result
 * returns through OnChooseGiftEnd to the cart unit, which prices it and calls Calculate. Confirm
 * checks readiness, cost items and the message, then pays and commits. Commit replies mark each
 * side ready, and the inviter then asks to create the egg.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.Amusement;

/// <summary>
/// Passed in WndData.ExData. A partner id of 0 hides the partner status label.
/// </summary>
public class EggParam {
	public uint m_nRoleID = 0;				// 当前玩家对象id
	public bool m_bIsInviter = false;		// 当前玩家是否是邀请者
	public Sex_Type m_CoupleSex;				// 当前玩家另一半的性别
	public string m_CoupleName = string.Empty;// 当前玩家另一半的昵称
}

/// <summary>
/// 情侣自鸣相约营造设置界面
/// </summary>
public class TimeEggSetting_Ctrl : UIWnd { 
	[SerializeField]
	private TimeEggSettingGift_Ctrl m_GiftCtrl;
	[SerializeField]
	private TimeEggSetting_CartUnit m_CartUnit;
	[SerializeField]
	private UIInput m_InputMsg;
	
	[SerializeField]
	private UILabel m_LabelSure;
	[SerializeField]
	private UILabel m_LableOtherStatus;
	[SerializeField]
	private UILabel m_LabelWordCount;

	[SerializeField]
	private UIImageButton m_BtnSure;

	[SerializeField]
	private BoxCollider[] m_GiftBtns;	// 选择礼物的按钮，当我已经按下确定按钮，礼物按钮就不可以点击了。
	
	private EggParam m_EggParam = new EggParam();

	/// <summary>
	/// The confirmed gift goods id, where 0 means no gift.
	/// </summary>
	private uint m_CurGift = 0;
	private bool m_OtherReady = false;	// 对方是否已准备好
	private bool m_OwnReady = false;		// 自己是否已准备好

	void Start() {
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseQuitPlayer, OnPlayerQuitAmusement);
	}

	/// <summary>
	/// The parameters must be assigned before _InitWnd, which reads the inviter flag and the
	/// partner id.
	/// </summary>
	public override void OnShowWnd(WndData wndData) {
		m_EggParam = (EggParam)wndData.ExData;
		_InitWnd();
		base.OnShowWnd(wndData);
	}

	private CartUnit.GoodsPrice totalOriginPrice;
	private CartUnit.GoodsPrice totalActualPrice;

	/// <summary>
	/// The word counter refreshes every frame while the input has focus.
	/// </summary>
	void Update() {
		if (m_InputMsg.selected) {
			if (m_InputMsg.text != null) {
				CalculateInputCount();
			}
		}
	}

	/// <summary>
	/// Resets both ready flags, hides the gift panel and clears the message. It ends by passing
	/// gift 0 to the cart, so a reused window starts without a gift.
	/// </summary>
	private void _InitWnd() {
		m_CurGift = 0;
		string sure = "TimeEgg_Sure";
		if (m_EggParam.m_bIsInviter)
			sure = "TimeEgg_CreateEgg";
		m_LabelSure.text = SystemTips.GetTipsContent(sure);

		m_OtherReady = false;
		m_OwnReady = false;
		SetOtherPlayerStatus(m_OtherReady);
		SetOwnStatus(m_OwnReady);
		m_GiftCtrl.gameObject.SetActive(false);

		m_InputMsg.text = string.Empty;
		CalculateInputCount();

		m_BtnSure.isEnabled = true;		// 情侣蛋页面被重用的时候确定按钮是可用的

		OnChooseGiftEnd(m_CurGift);
	}

	/// <summary>
	/// Integer division: 20 counted characters show as 10/150, and 21 also show as 10/150.
	/// </summary>
	void CalculateInputCount() {
		m_LabelWordCount.text = m_InputMsg.curCharCount / 2 + "/150";	// 每个中文字体为2个字符，特此除以2.
	}

	/// <summary>
	/// The panel is not opened here. It opens when OnDoActionSuc receives the gift-list success.
	/// </summary>
	void OnClickChooseGift() {
		AmusementActionParam_GetTimeEggGiftList param = new AmusementActionParam_GetTimeEggGiftList();
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param };
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// The stop-use request is sent before the window hides.
	/// </summary>
	void OnClickCloseBtn() {
		AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param };
		NetworkMgr.SendMsg(msg);

		UIMgr.HideUI(UIID);
	}

	public void OnChooseGiftEnd(uint goodsId) {
		m_CurGift = goodsId;
		
		MallGood mallGoods = MallGoodsData.GetMallGoods(m_CurGift);
		m_CartUnit.OnInit(mallGoods);
	}

	/// <summary>
	/// The handler branches by action: gift list opens the panel, use item checks who left, commit
	/// updates the ready states, and entering the couple room closes the window.
	/// </summary>
	void OnDoActionSuc(GameMsgBase msg) {
		GameMsg_S2C_DoAmusementActionSuc rMsg = (GameMsg_S2C_DoAmusementActionSuc)msg;
		
		if (rMsg.m_ActionType == (byte)EmAmusementType.Em_Type_GetTimeEggGiftList) {
			InitGift();
		}
		else if (rMsg.m_ActionType == (byte)EmAmusementType.Em_Type_UseItem) {
			AmusementActionParam_StopUseItem pa = (AmusementActionParam_StopUseItem)rMsg.m_Param;
			LeavePlayer(pa.m_RoleID);
		}
		else if (rMsg.m_ActionType == (byte)EmAmusementType.Em_Type_CommitTimeEggInfo) {
			AmusementActionParam_CommitTimeEggInfo pa = (AmusementActionParam_CommitTimeEggInfo)rMsg.m_Param;
			// A commit from the partner's id marks the partner ready. The main player's own commit
			// disables Sure, locks the gift buttons and, for the inviter, sends the create-egg
			// request; the inviter's confirm first requires m_OtherReady.
			if (pa.m_nRoleID == m_EggParam.m_nRoleID) {
				SetOtherPlayerStatus(true);
			}
			else if (CommonLogicData.IsMainPlayer(pa.m_nRoleID)) {
				m_BtnSure.isEnabled = false;	// 自己那边的确定按钮无效掉
				SetOwnStatus(true);
				if (m_EggParam.m_bIsInviter) {
					AmusementActionParam_CreateEgg param = new AmusementActionParam_CreateEgg();
					GameMsg_C2S_DoAmusementAction newMsg = new GameMsg_C2S_DoAmusementAction() { m_Param = param, m_ActionType = param.ActionType };
					NetworkMgr.SendMsg(newMsg);
				}
			}
		}
		else if (rMsg.m_ActionType == (byte)EmAmusementType.Em_Type_EnterCoupleRoom) {
			OnQuitBk();
		}
	}

	void OnPlayerQuitAmusement(GameMsgBase msg) {
		GameMsg_S2C_QuitAmusementPlayer rMsg = (GameMsg_S2C_QuitAmusementPlayer)msg;
		LeavePlayer(rMsg.m_QuitPlayerId);
	}

	/// <summary>
	/// 玩家离开，如果自己是邀请者，则我也要退出
	/// </summary>
	/// <param name="roleId">Role identifier.</param>
	void LeavePlayer(uint roleId) {
		// Only the partner leaving counts, and both messages close the window when OK is pressed.
		if (roleId != AmusementData.m_MeInfo.m_RoleId &&
			m_EggParam.m_nRoleID == roleId) {
			if (m_EggParam.m_bIsInviter) {
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_QuitEggDevice"), OnQuitBk);
			}
			else {
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_HostHasQuitEggDevice"), OnQuitBk);
			}
		}
	}

	private void OnQuitBk() {
		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// The label is shown, then hidden again when there is no partner (id 0).
	/// </summary>
	private void SetOtherPlayerStatus(bool isReady) {
		m_OtherReady = isReady;
		string status = "TimeEgg_CommitEgging";
		if (isReady)
			status = "TimeEgg_CommitEggOk";
		m_LableOtherStatus.text = SystemTips.GetTipsContent(status);
		m_LableOtherStatus.gameObject.SetActive(true);

		if (m_EggParam.m_nRoleID == 0) {	// 这个情况说明，自己一个人在营造自鸣气蛋
			m_LableOtherStatus.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The current gift lets the panel preselect it and roll back to it, and the partner's sex
	/// filters the recommendations.
	/// </summary>
	void InitGift() {
		if (m_GiftCtrl != null) {
			m_GiftCtrl.Show(m_CurGift, m_EggParam.m_CoupleSex);
		}
	}

	/// <summary>
	/// 计算自鸣气蛋的价格
	/// </summary>
	public void Calculate() {
		// Totals are rebuilt from zero on each call. The origin total takes the cart's origin
		// price only when it is discounted, and the actual price otherwise. The totals stay empty
		// when there is no cart. PayOff reads totalActualPrice.
		totalOriginPrice = new CartUnit.GoodsPrice();
		totalActualPrice = new CartUnit.GoodsPrice();
		if (m_CartUnit != null) {
			if (m_CartUnit.OriginGoodsPrice.IsRebate) {
				totalOriginPrice += m_CartUnit.OriginGoodsPrice;
			}
			else {
				totalOriginPrice += m_CartUnit.ActualGoodsPrice;
			}
			totalActualPrice += m_CartUnit.ActualGoodsPrice;
		}
	}

	/// <summary>
	/// The checks run in order: an inviter needs the partner ready and enough egg cost items, then
	/// everyone needs a non-empty message before PayOff.
	/// </summary>
	void OnClickConfirmBtn() {
		bool profile = true;

		if (m_EggParam.m_bIsInviter && !m_OtherReady) {		// 自己是发起者
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_CoupleNoReady"));
			return;
		}

		if (m_EggParam.m_bIsInviter) {		// 自己是发起者
			profile = EnoughEgg();
		}
		
		if (profile) {
			if (m_InputMsg.text.Length <= 0) {
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_NoInputMsg"));
				return;
			}

			PayOff();
		}
	}

	/// <summary>
	/// With no gift, the commit goes out immediately. With a gift, enough Pt brings a yes/no prompt
	/// showing the price and the partner's name, and too little brings the recharge prompt.
	/// </summary>
	void PayOff() {
		if (m_CartUnit.MallGoods == null) {
			CommitMsg();
			return;
		}

		if (EnoughPayGift()) {
			// Only indexes 1 and 2 are filled; index 0 stays null.
			string[] args = new string[3];
			args[1] = totalActualPrice.PriceM.ToString();
			args[2] = m_EggParam.m_CoupleName;
			string contentMsg = SystemTips.GetTipsContent("TimeEgg_PayGift", args);
			
			TipsBoxMgr.ShowYesNoTipsBox(contentMsg, CommitMsg);
		}else {
			QueryWhetherNeedCharge();
		}
	}
	
	/// <summary>
	/// The first cost item owned in smaller quantity shows a buy prompt for that item and returns
	/// false. An empty cost list returns true, and a missing main player returns false.
	/// </summary>
	private bool EnoughEgg() {
		PlayerBase newPlayer = CommonLogicData.MainPlayer;
		if (newPlayer == null) {
			Debug.LogError("TimeEggSetting_Ctrl EnoughEgg, NewPlayer can not be null.");
			return false;
		}

		List<RewardItemElem> itemList = TimeEggData.GetCostList();
		for (int i = 0, count = itemList.Count; i < count; i++) {
			RewardItemElem item = itemList[i];
			uint hasNum = newPlayer.RoleItem.GetAllItemTotalCount(item.m_nItemID);
			if (hasNum < item.m_nCount) {
				string itemName = string.Empty;
				CItemInfo itemInfo = ItemDataMgr.GetByID(item.m_nItemID);
				if (itemInfo != null) {
					itemName = itemInfo.m_strName;
				}
				string tip = SystemTips.GetTipsContent("TimeEgg_NoEnoughEgg", new string[] { string.Empty, itemName});
				TipsBoxMgr.ShowYesNoTipsBox(tip,
				                            SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, item.m_nItemID);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// idObj is the boxed uint item id given by EnoughEgg. The cart opens on the default tab with
	/// that single item.
	/// </summary>
	private void OnGotoMallCart(object idObj) {
		uint itemId = (uint)(idObj);
		int bar = (int)CartControl.CartType.Default;
		List<uint> dummyList = new List<uint>();
		dummyList.Add(itemId);
		CartControl.CallMallCart((CartControl.CartType)(byte)bar, dummyList);
	}
	
	/// <summary>
	/// Pt equal to the total actual price counts as enough.
	/// </summary>
	private bool EnoughPayGift() {
		PlayerBase newPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
		if (newPlayer == null)
		{
			return false;
		}
		uint haveCash = newPlayer.RoleAttr.Pt; 
		uint needCash = totalActualPrice.PriceM;
		bool retValue = false;

		if (haveCash >= needCash)
		{
			retValue = true;
		}
		return retValue;
	}

	//提示用户能不能去充值
	private void QueryWhetherNeedCharge()
	{
		//ShowTip
		string contentMsg = SystemTips.GetTipsContent("Goods_AskForCharge");
	 	string title = SystemTips.GetTipsContent("All_Recharge");
		TipsBoxMgr.ShowYesNoTipsBox(contentMsg, title, AskForCharge);
	}

	private void AskForCharge() {
		// Recharge is requested only when both the function switch and the charge setting allow
		// it.
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
			MainLogic.RequestRecharge();
		else
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen")); 
	}
	
	/// <summary>
	/// The message is sent together with the gift, converted to a peddle good, when there is one.
	/// The server's commit success is handled in OnDoActionSuc.
	/// </summary>
	private void CommitMsg() {
		PeddleGood pp = null;
		if (m_CartUnit.MallGoods != null)
			pp = MallUtil.TransGoodToPeddle(m_CartUnit.MallGoods);

		AmusementActionParam_CommitTimeEggInfo param = new AmusementActionParam_CommitTimeEggInfo();
		param.m_strWords = m_InputMsg.text;
		if (pp != null)
			param.m_PeddleGoodList.Add(pp);
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction() { m_Param = param, m_ActionType = param.ActionType };
		NetworkMgr.SendMsg(msg);
	}

	private void SetOwnStatus(bool ready) {
		m_OwnReady = ready;
		// Disabling the colliders stops the gift buttons from taking clicks once this side is
		// ready.
		for (int i = 0; i < m_GiftBtns.Length; i ++) {
			m_GiftBtns[i].enabled = !ready;
		}
	}
}
