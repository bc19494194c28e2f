/*
 * Drives the magic-array exchange panel: it asks the server for the exchange list or a paid
 * refresh, then fills the list UI from MagicArrayData once the response arrives. Each grid cell
 * (MagicArray_ExchangeUnit) asks for its page through RequestSearch, and the page is read locally.
 * A coroutine holds that page until InitExchangeInfo has built the grid, then hands it to the
 * cell. Exchange and refresh results come back through the handlers registered in Start and are
 * shown in tip boxes. The refresh button runs a cost confirmation, a money check, and then either
 * the request or a shortfall prompt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;

public class MagicArray_ExchangeControl :  NetMonoBehaviour
{
	[SerializeField]
	private MagicArray_TipsControl			m_TipsCtrl;

	[SerializeField]
	private MagicArray_ExchangeList			m_ExchangeList;

	[SerializeField]
	private UILabel							m_LabelLWCoinName;

	[SerializeField]
	private UILabel							m_LabelLWCoinCount;

	/// <summary>
	/// Set by both network requests and used up by the next local page lookup, so the first page
	/// built after a list arrives is page 0, whatever page the cell asked for.
	/// </summary>
	private bool							m_bShowFirstPage;

	/// <summary>
	/// True once InitExchangeInfo has set up the grid; InitList waits on it, and ClearExchangeInfo
	/// resets it so the next list response rebuilds the grid instead of refreshing a cell.
	/// </summary>
	private bool							m_bListInit;

	/// <summary>
	/// The cell whose page request is pending or was last served; it is cleared when that cell
	/// hides or is destroyed.
	/// </summary>
	MagicArray_ExchangeUnit					m_ExchangeUnit;

	/// <summary>
	/// When false, the refresh button skips the cost confirmation box and goes straight to the
	/// money check.
	/// </summary>
	private bool							m_bNeedTips = true;

	int m_nPageCount = 2;

	public void RequestExchangeList()
	{
		m_bShowFirstPage = true;

		GameMsg_C2S_RequestExchangeList msg = new GameMsg_C2S_RequestExchangeList();

		NetworkMgr.SendMsg(msg);

		// Either request can end in either message, so the wait ends on whichever of the two
		// arrives first.
		MsgWaitMgr.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_RequestExchangeListRes, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail});
	}

	public void RequestRefreshExchangeList()
	{
		m_bShowFirstPage = true;

		GameMsg_C2S_RequestRefreshExchangeList msg = new GameMsg_C2S_RequestRefreshExchangeList();

		NetworkMgr.SendMsg(msg);

		MsgWaitMgr.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_RequestExchangeListRes, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail});
	}

	/// <summary>
	/// Only the offer index is sent; the outcome arrives through OnGetExchangeItemRes.
	/// </summary>
	public void RequestExchangeItem(ushort index)
	{
		GameMsg_C2S_RequestDoExchangeItem msg = new GameMsg_C2S_RequestDoExchangeItem();

		msg.m_nIndex = index;

		NetworkMgr.SendMsg(msg);
	}

	public void ClearExchangeInfo()
	{
		m_LabelLWCoinName.text = string.Empty;

		m_LabelLWCoinCount.text = string.Empty;

		m_bListInit = false;

		// OnCellHide on the unit calls back into DestorySearch, which also clears this reference.
		if(m_ExchangeUnit != null)
		{
			m_ExchangeUnit.OnCellHide();

			m_ExchangeUnit = null;
		}
	}

	/// <summary>
	/// The unit is forgotten only if it is the one being served, so an older cell hiding does not
	/// drop a newer cell's request.
	/// </summary>
	public void DestorySearch(MagicArray_ExchangeUnit exchangeUnit)
	{
		if(m_ExchangeUnit == exchangeUnit)
		{
			m_ExchangeUnit = null;
		}
	}

	public void RequestSearch(MagicArray_ExchangeUnit exchangeUnit)
	{
		 m_ExchangeUnit = exchangeUnit;

		 RequestExchangeList(exchangeUnit.ExchangePage, exchangeUnit.ExchangeCount);
	}

	/// <summary>
	/// Responses are handled only after these registrations, so messages that arrive before Start
	/// do not reach this panel.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestExchangeListRes, OnGetExchangeList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDoExchangeItemRes, OnGetExchangeItemRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestRefreshExchangeListFail, OnRefreshFail);
	}

	void OnGetExchangeList(GameMsgBase msg)
	{
		InitExchangeInfo();
	}

	void OnGetExchangeItemRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestDoExchangeItemRes res = msg as GameMsg_S2C_RequestDoExchangeItemRes;

		if(res != null)
		{
			// On success the coin labels and visible cell are redrawn to show the new balance. The
			// result tip below is shown for every error type, including 0.
			if(res.m_nErrorType == 0)
			{
				InitExchangeInfo();
			}

			string tips = SystemTips.GetTipsContent("MagicArray_ExchangeRes_" + res.m_nErrorType.ToString());

			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}

	void OnRefreshFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestRefreshExchangeListFail res = msg as GameMsg_S2C_RequestRefreshExchangeListFail;

		// Error type 0 shows no tip at all.
		if(res != null && res.m_nErrorType != 0)
		{
			string tips = SystemTips.GetTipsContent("MagicArray_RefreshExchangeRes_" + res.m_nErrorType.ToString());

			// 米币不足
			if(res.m_nErrorType == 4)
			{
				string strOk = SystemTips.GetTipsContent("Goods_Recharge");

				TipsBoxMgr.ShowYesNoTipsBox(tips, strOk, DoRecharge, null);
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(tips, null);
			}
		}
	}

	/// <summary>
	/// The page comes from MagicArrayData without contacting the server. Example: a cell asks for
	/// page 3 just after a list request, so page becomes 0 and the flag clears; the next call for
	/// page 3 uses 3.
	/// </summary>
	void RequestExchangeList(int page, int count)
	{
		if(m_bShowFirstPage)
		{
			page = 0;
		}

		m_bShowFirstPage = false;

		List<MagicArrayExchangeInfo> exchangeList = MagicArrayData.GetExchangListBytePage(page, count);

		// Stopping earlier coroutines drops any InitList still waiting, so only the latest page
		// request fills the cell.
		StopAllCoroutines();

		StartCoroutine(InitList(page, MagicArrayData.m_ListExchangeInfo.Count, exchangeList));
	}

	/// <summary>
	/// Polls once per frame until the grid is initialised, then passes the page to the stored unit;
	/// totle is the full list count, from which the unit derives its page count.
	/// </summary>
	IEnumerator InitList(int page, int totle, List<MagicArrayExchangeInfo> exchangeList)
	{
		while (!m_bListInit)
		{
			yield return null;
		}

		m_ExchangeUnit.InitExchanges(page, totle, exchangeList);
	}

	void InitExchangeInfo()
	{
		string strExchangeName = string.Empty;

		// If the item is missing, the name stays empty and the label is still filled.
		CItemInfo info = ItemDataMgr.GetByID(MagicArrayData.m_nExchangeItemID);

		if(info != null)
		{
			strExchangeName = info.m_strName;
		}

		m_LabelLWCoinName.text = SystemTips.GetTipsContent("MagicArray_ExchangeTips", new string[]{string.Empty, strExchangeName});

		uint playerLWCoinCount = 0;

	    PlayerBase player = CommonLogicData.MainPlayer;
	    if (player != null && player.RoleItem != null)
	    {
			playerLWCoinCount = player.RoleItem.GetAllItemTotalCount(MagicArrayData.m_nExchangeItemID);
		}

		m_LabelLWCoinCount.text = playerLWCoinCount.ToString();

		// The first response after opening or clearing builds a two-page grid. Later responses
		// refresh the visible cell, which requests its page again and picks up new data.
		if(m_bListInit)
		{
			m_ExchangeList.RefreshCurrent();
		}
		else
		{
			m_nPageCount = 2;

			m_ExchangeList.ReinitList(m_nPageCount);

			m_bListInit = true;

		}
	}

	void OnClickCloseBtn()
	{
		ClearExchangeInfo();

		gameObject.SetActive(false);
	}

	void OnClickRefreshBtn()
	{
		// The tip control returns costMoney as the callback data for CheckMoney, which is why
		// CheckMoney takes an object.
		uint costMoney = (uint)MagicArrayData.m_nExchangeMoneyCount;

		if(m_bNeedTips)
		{
			string moneyName = GetMoneyName(MagicArrayData.m_nExchangeMoneyType);

			string costText = MagicArrayData.m_nExchangeMoneyCount.ToString();

			string strTips = SystemTips.GetTipsContent("MagicArray_RefreshExchange", new string[]{string.Empty, costText, moneyName});

			m_TipsCtrl.gameObject.SetActive(true);

			m_TipsCtrl.ShowTipBoxWithData(strTips, CheckMoney, costMoney, null, null, gameObject);
		}
		else
		{
			CheckMoney(costMoney);
		}
	}

	/// <summary>
	/// An unknown money type yields an empty name; GetMoneyPlayerCount likewise yields 0 for it.
	/// </summary>
	string GetMoneyName(byte moneyType)
	{
		string name = string.Empty;

		if(moneyType == (byte)MoneyType.MONEY_COUPON)
		{
			name = SystemTips.GetTipsContent("Goods_Mcoin");
		}
		else if(moneyType == (byte)MoneyType.MONEY_TICKET_BIND)
		{
			name = SystemTips.GetTipsContent("Goods_MbindCoin");
		}
		else if(moneyType == (byte)MoneyType.MONEY_GOLD)
		{
			name = SystemTips.GetTipsContent("Goods_Gold");
		}

		return name;
	}

	uint GetMoneyPlayerCount(byte moneyType)
	{
		uint count = 0;

		PlayerBase player = CommonLogicData.MainPlayer;

	    if (player != null && player.RoleAttr != null)
	    {
	        // 米币
	        if (moneyType == (byte)MoneyType.MONEY_COUPON)
	        {
	            count = player.RoleAttr.Pt;
	        }
	        // 米币(绑定)
	        else if (moneyType == (byte)MoneyType.MONEY_TICKET_BIND)
	        {
	            count = player.RoleAttr.PtBind;
	        }
	        // 金币
	        else if (moneyType == (byte)MoneyType.MONEY_GOLD)
	        {
	            count = player.RoleAttr.Money;
	        }
	    }

		return count;
	}

	/// <summary>
	/// moneyCost must be a boxed uint, or the unboxing throws InvalidCastException. Example: a cost
	/// of 50 with 30 held fails the check, and the tip shows a needCost of 20.
	/// </summary>
	void CheckMoney(object moneyCost)
	{
		uint costMoney = (uint)moneyCost;

		uint playerCount = GetMoneyPlayerCount(MagicArrayData.m_nExchangeMoneyType);

		if(playerCount >= costMoney)
		{
			RequestRefreshExchangeList();
		}
		else
		{
			string tips = string.Empty;

			// This is only reached when playerCount is below costMoney, so the subtraction stays
			// positive.
			uint needCost = (uint)(costMoney - playerCount);

			if(MagicArrayData.m_nExchangeMoneyType == (byte)MoneyType.MONEY_COUPON)
			{
				RequestRecharge();
			}
			else if(MagicArrayData.m_nExchangeMoneyType == (byte)MoneyType.MONEY_TICKET_BIND)
			{
				tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMBbind", new string[]{string.Empty, needCost.ToString()});

				// Choosing yes still sends the refresh request, and any failure comes back through
				// OnRefreshFail.
				TipsBoxMgr.ShowYesNoTipsBox(tips, RequestRefreshExchangeList, null);
			}
			else if(MagicArrayData.m_nExchangeMoneyType == (byte)MoneyType.MONEY_GOLD)
			{
				tips = SystemTips.GetTipsContent("MagicArray_NotEnoughGlodCoin", new string[]{string.Empty, needCost.ToString()});

				TipsBoxMgr.ShowYesNoTipsBox(tips, RequestRefreshExchangeList, null);
			}
		}
	}

	/// <summary>
	/// A recharge button is offered only when both the function switch and the charge setting allow
	/// it; otherwise a plain notice is shown.
	/// </summary>
	void RequestRecharge()
	{
		string tips = string.Empty;

		// 检测充值功能是否开启
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge())
		{
			// 米币不足，点确定进入充值页面
			tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMB");

			string strOk = SystemTips.GetTipsContent("Goods_Recharge");

			TipsBoxMgr.ShowYesNoTipsBox(tips, strOk, DoRecharge, null);
		}
		else
		{
			// 米币不足
			tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMoney");

			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}

	void DoRecharge()
	{
		MainLogic.RequestRecharge();
	}

	public void SetNeedShowTips(bool need)
	{
		m_bNeedTips = need;
	}
}
