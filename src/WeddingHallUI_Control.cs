/*
 * Runs the wedding hall window: it sets the create and review buttons from the local couple state,
 * pages through the blessing ranking, lists wedding records and shows the results of blessing and
 * room-creation requests. Each server reply arrives through a handler registered in Start. The
 * ranking unit that last called RequestSearch is held in m_RankUnit and gets the next rank-list
 * reply, so one search is tracked at a time. Showing hides both sub-panels, refreshes buttons and
 * ranking and requests records; hiding empties the record dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.SystemSetting;

using PrideLor.Client.Data.Tips;

public class WeddingHallUI_Control : UIWnd
{
	[SerializeField]
	private UIImageButton m_CreateRoom;
	[SerializeField]
	private UILabel m_LabelCreateRoom;
	[SerializeField]
	private UIImageButton m_ReviewWedding;

	[SerializeField]
	private WeddingHallUI_RankingList m_RankingList;
	[SerializeField]
	private WeddingHallUI_WeddingStatusList m_WeddingStatusList;
	[SerializeField]
	private WeddingHallUI_Wedding m_WeddingUI;
	[SerializeField]
	private WeddingHallUI_Create m_RoomCreateUI;
	[SerializeField]
	private UILabel m_PageLabel;

	// RankingUI
	private WeddingHallUI_RankingUnit m_RankUnit;
	/// <summary>
	/// Page count handed to the ranking list on its first initialisation only.
	/// </summary>
	private int m_PageCount = 2;
	/// <summary>
	/// Records keyed by pair id, rebuilt from each record-list reply.
	/// </summary>
	private Dictionary<uint, WeddingStatusItemInfo> m_dicWeddingRecord = new Dictionary<uint, WeddingStatusItemInfo>();
	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_weddinghall;
		}
	}

	public override void OnShowWnd(WndData wndData)
	{
        m_RoomCreateUI.gameObject.SetActive(false);
        m_WeddingUI.gameObject.SetActive(false);

		SetBtn();
		RefreshRank();
        base.OnShowWnd(wndData);
	}

    public override void OnHideWnd()
    {
        m_dicWeddingRecord.Clear();
        base.OnHideWnd();
    }

	private void Start()
	{
		// Every couple-state change, from pairing to divorce, reruns SetBtn so the buttons follow
		// the current state.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleReply, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSeparateSuc, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, OnRefreshCoupleState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail, OnCreateFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlessingRankListResult, OnBlessingRankListResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetWeddingRecordListResult, OnWeddingRecordListResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleInfoResult, OnGetCoupleInfoResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlessingValueResult, OnGetBlessingValueResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessingError, OnBlessingError);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessingPairSuc, OnBlessingPairSuc);
	}

	# region 界面刷新
	private void OnRefreshCoupleState(GameMsgBase msg)
	{
		SetBtn();
	}

	/// <summary>
	/// Three states: married shows only the review button; paired but unmarried shows an enabled
	/// create button with outlined label; no couple shows the create button disabled and without
	/// outline.
	/// </summary>
	private void SetBtn()
	{
		if (CoupleData.m_HasCouple)
		{
			if (CoupleData.m_MyCoupleInfo.m_HasMarried)
			{
				m_CreateRoom.gameObject.SetActive(false);
				m_ReviewWedding.gameObject.SetActive(true);
			}
			else
			{
				m_CreateRoom.gameObject.SetActive(true);
				m_CreateRoom.isEnabled = true;
				m_LabelCreateRoom.effectStyle = UILabel.Effect.Outline;
				m_ReviewWedding.gameObject.SetActive(false);
			}
		}
		else
		{
			m_CreateRoom.gameObject.SetActive(true);
			m_CreateRoom.isEnabled = false;
			m_LabelCreateRoom.effectStyle = UILabel.Effect.None;
			m_ReviewWedding.gameObject.SetActive(false);
		}
	}

	private void OnCreateFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestCreateWeddingRoomFail tempMsg = msg as GameMsg_S2C_RequestCreateWeddingRoomFail;
		if (tempMsg != null)
		{
			string errorStr = string.Empty;
			// Tip arguments follow an empty first slot: type 3 fills in the minimum intimacy for
			// marriage, type 5 the item count, and other types use the tip with no arguments.
			if (tempMsg.m_ErrorType == 3)
			{
				errorStr = SystemTips.GetTipsContent(tempMsg.m_strError, new string[] { string.Empty, SystemManager.SysMgr.m_MinIntiForMarry.ToString() });
			}
			else if (tempMsg.m_ErrorType == 5)
			{
				errorStr = SystemTips.GetTipsContent(tempMsg.m_strError, new string[] { string.Empty, tempMsg.m_ItemNum.ToString() });
			}
            else
            {
                errorStr = SystemTips.GetTipsContent(tempMsg.m_strError);
            }

			// Only type 5 offers a buy option; OnGotoMallCart unboxes its argument as uint, so the
			// value passed must stay a uint or the cast throws InvalidCastException.
			if (tempMsg.m_ErrorType == 5)
			{
				string okStr = SystemTips.GetTipsContent("All_Buy");
				TipsBoxMgr.ShowYesNoTipsBox(errorStr, okStr, OnGotoMallCart, 31018u);
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(errorStr);
			}
		}
	}
    void OnGotoMallCart(object idObj)
    {
        uint itemid = (uint)idObj;
        // 打开商城，并且添加到购物车
        CartControl.CallMallCart(CartControl.CartType.Marriage, new List<uint>() { itemid });
    }
	#endregion

	#region 按钮点击事件
	private void OnClickBackBtn()
	{
		UIMgr.CloseUI(this);
	}

	private void OnClickCreateBtn()
	{
        m_RoomCreateUI.gameObject.SetActive(true);
		m_RoomCreateUI.InitCreate();
	}

	private void OnClickReviewBtn()
	{
        // Opens the same create panel as OnClickCreateBtn.
        m_RoomCreateUI.gameObject.SetActive(true);
		m_RoomCreateUI.InitCreate();
	}

	private void OnClickEnterHallBtn()
	{
        m_WeddingUI.gameObject.SetActive(true);
        m_WeddingUI.Init();
	}
	#endregion

	#region 获取数据
	private void RefreshRank()
	{
		// The ranking list is built with m_PageCount on first show and only refreshed on later
		// shows; records are requested every time.
		if (m_RankingList.HasInit)
		{
			m_RankingList.RefreshCurrent();
		}
		else
		{
			m_RankingList.ReinitList(m_PageCount);
		}

		RequestAllWeddingRecordInfo();
	}

	private void OnClickShowMyBlessCard()
	{
		if(CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_HasMarried)
		{
			RequestCoupleInfo(CoupleData.m_pairId);
		}
		else
		{
            string tip = SystemTips.GetTipsContent("Find_YourRightOne");
            string ok = SystemTips.GetTipsContent("All_OkYes");
			TipsBoxMgr.ShowOKTipsBox(tip, ok);
		}
	}

	// 婚礼记录
	private void RequestAllWeddingRecordInfo()
	{
		GameMsg_C2S_GetWeddingRecordList msg = new GameMsg_C2S_GetWeddingRecordList();
		NetworkMgr.SendMsg(msg);
        // Each request arms a wait on its result message type through MsgWaitMgr.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetWeddingRecordListResult);
	}

	public void DestorySearch(WeddingHallUI_RankingUnit rankUnit)
	{
		// Only the unit that is the current target clears it.
		if (m_RankUnit == rankUnit)
		{
			m_RankUnit = null;
		}
	}

	public void RequestSearch(WeddingHallUI_RankingUnit rankUnit)
	{
		// The unit is stored before sending, so the reply goes to whichever unit asked last. Page
		// and count are cast to ushort, so values above 65535 wrap: 70000 becomes 4464.
		m_RankUnit = rankUnit;
		NetworkMgr.SendMsg(new GameMsg_C2S_GetBlessingRankList()
		{
			m_pageIndex = (ushort)rankUnit.RankPage,
			m_everyPageCount = (ushort)rankUnit.RankCount
		});
	}

	void OnWeddingRecordListResponse(GameMsgBase msg)
	{
		GameMsg_S2C_GetWeddingRecordListResult responseMsg = msg as GameMsg_S2C_GetWeddingRecordListResult;
		if (responseMsg != null)
		{
			// Null entries are logged and left out of the dictionary, but the whole list, nulls
			// included, still goes to the status list.
			m_dicWeddingRecord.Clear();
			List<WeddingStatusItemInfo> tempList = responseMsg.m_WeddingInfoList;
			int len = tempList.Count;
			for (int i = 0; i < len; i++)
			{
				WeddingStatusItemInfo itemInfo = tempList[i];
				if (itemInfo != null)
				{
					m_dicWeddingRecord.Add(itemInfo.m_nPairId, itemInfo);
				}
                else
                {
                    Debug.LogError("WeddingHallUI_Control OnWeddingRecordListResponse failed.WeddingStatusItemInfo can not be null.");
                }
			}
			m_WeddingStatusList.InitLineList(responseMsg.m_WeddingInfoList);
		}
	}

	void OnBlessingRankListResponse(GameMsgBase msg)
	{
		GameMsg_S2C_GetBlessingRankListResult responseMsg = msg as GameMsg_S2C_GetBlessingRankListResult;
		if (responseMsg != null)
		{
			m_RankUnit.InitList(responseMsg.m_pageIndex, responseMsg.m_nTotalCount, responseMsg.m_RankInfoList);

			int countPerPage = m_RankUnit.RankCount;
			int totalCount = responseMsg.m_nTotalCount;
			// Pages are the total over the page size, rounded up: 25 entries at 10 per page give 3
			// pages, 20 give 2. A total of 0 shows as 1 page, so the label never reads page 1 of
			// 0.
			int totalPage = (totalCount % countPerPage == 0) ? (totalCount / countPerPage) : (totalCount / countPerPage + 1);
            if (totalPage == 0)
            {
                totalPage++;
            }

			// The zero-based index plus 1 is summed as a number before joining string.Empty, so
			// index 0 shows as page 1.
			m_PageLabel.text = SystemTips.GetTipsContent("Wedding_Page", new string[] { string.Empty, responseMsg.m_pageIndex + 1 + string.Empty, totalPage + string.Empty });
		}
	}


	void OnGetBlessingValueResponse(GameMsgBase msg)
	{
		GameMsg_S2C_GetBlessingValueResult serverMsg = msg as GameMsg_S2C_GetBlessingValueResult;
		if (serverMsg != null)
		{
			string tip = SystemTips.GetTipsContent("Show_BlessingValue", new string[] { string.Empty, serverMsg.m_nCurrentLineName, serverMsg.m_nBlessingValue.ToString() });
			string ok = SystemTips.GetTipsContent("All_OkYes");
			TipsBoxMgr.ShowOKTipsBox(tip, ok);
		}
	}

	public void RequestCoupleInfo(uint coupleId)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_GetCoupleInfo()
		{
			coupleID = coupleId
		});
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCoupleInfoResult);
	}

	void OnGetCoupleInfoResponse(GameMsgBase msg)
	{
		GameMsg_S2C_GetCoupleInfoResult serverMsg = msg as GameMsg_S2C_GetCoupleInfoResult;
		if (serverMsg != null)
		{
			// Opens the bless card window with the reply's card info as its data.
			UIMgr.ShowUISync(UIFlag.ui_weddingblesscard, serverMsg.m_BlessCardInfo);
		}
	}

	void OnBlessingError(GameMsgBase msg)
	{
		GameMsg_S2C_BlessingError errorMsg = msg as GameMsg_S2C_BlessingError;
		if (errorMsg != null)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorMsg.m_errorCode));
		}
	}

	void OnBlessingPairSuc(GameMsgBase msg)
	{
		string tip = SystemTips.GetTipsContent("Blessing_Success");
		string ok = SystemTips.GetTipsContent("All_OkYes");
		TipsBoxMgr.ShowOKTipsBox(tip, ok);
		// After a blessing succeeds, the records are requested again so the status list is rebuilt
		// from fresh data.
		RequestAllWeddingRecordInfo();
	}

    public void UpdateItemMark()
    {
        // Does nothing when no ranking unit is held, as after DestorySearch cleared it.
        if (m_RankUnit != null)
        {
            m_RankUnit.UpdateItem();
        }
    }
	#endregion

}
