/*
 * Drives the wish list. It asks the server for the desire list, keeps the item ids and pages them
 * into wish units. ShowWishItem sends the request. OnGetDesireListSuc appends the ids, sets up the
 * list with two cells and marks it ready. Units then call RequestSearch, and RequestWishInfo cuts
 * out their page and fills them through InitList along with the page label. A delete request waits
 * for success, which removes the id and refreshes the current cell, or failure, which shows a tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

public class PersonalBoard_WishControl : NetMonoBehaviour
{
	[SerializeField]
	private PersonalBoard_WishList m_WishList = null;
		
	[SerializeField]
	private PlayMakerFSM m_FsmWishControl=null;
	
	[SerializeField]
	private UILabel m_LabelPage=null;
	
	[SerializeField]
	private UISprite m_SpriteScollBar=null;
	
	[SerializeField]
	private UISprite m_SpriteScollBarBack=null;
	
	private bool m_bListInit=false;
	private PersonalBoard_WishUnit m_WishUnit=null;
	/// <summary>
	/// Ids are appended on every successful response and are cleared only in ClearWishInfo.
	/// </summary>
	private List<uint> m_WishItemIdList=new List<uint>();
	private int m_nPageCount=2;
	
	#region Execution
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDesireListSuc,OnGetDesireListSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL,OnRemoveDesireFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveDesireSuc,OnRemoveDesireSuc);
	}
	#endregion
	
	#region Public Methods
	public void ShowWishItem()
	{
		GetWishList();
	}
	
	public void ClearWishInfo()
	{
		StopAllCoroutines();
		if(m_WishUnit!=null)
		{
			m_WishUnit.OnCellHide();
		}
		m_WishItemIdList.Clear();
		m_SpriteScollBar.gameObject.SetActive(false);
		m_SpriteScollBarBack.gameObject.SetActive(false);
	}
	
	public void DestorySearch(PersonalBoard_WishUnit wishUnit)
	{
		if(m_WishUnit==wishUnit)
		{
			m_WishUnit=null;
		}
	}
	
	public void RequestSearch(PersonalBoard_WishUnit wishUnit)
	{
		m_WishUnit=wishUnit;
		RequestWishInfo(wishUnit.WishPage,wishUnit.WishCount);
	}
	
	/// <summary>
	/// Opens the mall cart's item detail view with this single item.
	/// </summary>
	public void RequestBuyItem(uint itemID)
	{
		List<uint> list=new List<uint>(){itemID};
		
		CartControl.CallMallCart(CartControl.CartType.Mall_ItemDetail,list);
	}
	
	/// <summary>
	/// Sends the remove request, then waits for either the success or the failure message.
	/// </summary>
	public void RequestDeleteItem(uint itemID)
	{
		GameMsg_C2S_RemoveDesireItem Msg=new GameMsg_C2S_RemoveDesireItem();
		Msg.m_nTypeID=itemID;
		
		NetworkMgr.SendMsg(Msg);
		
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RemoveDesireSuc, GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL);
	}
	#endregion
	
	#region Blocking

	private void OnClickWishBlocking()
	{
		m_FsmWishControl.SendEvent("OnClick");
	}
	#endregion
	
	#region GetDesireItem
	private void GetWishList()
	{
		GameMsg_C2S_GetDesireList msg = new GameMsg_C2S_GetDesireList();
		NetworkMgr.SendMsg(msg);
		
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetDesireListSuc);
	}
	
	private void OnGetDesireListSuc(GameMsgBase msg)
	{
		GameMsg_S2C_GetDesireListSuc Msg = msg as GameMsg_S2C_GetDesireListSuc;
		if (Msg != null)
		{
			m_WishItemIdList.AddRange(Msg.mListWish);
		}
		
		m_SpriteScollBar.gameObject.SetActive(false);
		m_SpriteScollBarBack.gameObject.SetActive(false);
		
		m_nPageCount=2;
		m_WishList.ReinitList(m_nPageCount);
		
		m_bListInit=true;
	}

	/// <summary>
	/// Pages are rounded up and at least 1, and a page past the end is clamped to the last one.
	/// With 7 ids and count 6 there are 2 pages; a request for page 3 becomes page 1 and yields
	/// only index 6. An empty list gives page 0 with no ids.
	/// </summary>
	private void RequestWishInfo(int page, int count)
	{
		int totalItemCount = m_WishItemIdList.Count;
		
		int totalPage = totalItemCount / count;
		
		if (totalItemCount % count > 0)
		{
			totalPage++;
		}
		
		if (totalPage == 0)
		{
			totalPage = 1;
		}
		
		if (page >= totalPage)
		{
			page = totalPage - 1;
		}
		
		
		List<uint> wishItemIdList=new List<uint>();
		for(int i=page*count;i<page*count+count;i++)
		{
			if(i>=0 && i<totalItemCount)
			{
				wishItemIdList.Add(m_WishItemIdList[i]);
			}
			else
			{
				break;
			}
		}
		
		StopAllCoroutines();
		StartCoroutine(InitList(page, m_WishItemIdList.Count, wishItemIdList));
	}

	/// <summary>
	/// Waits until the desire list has arrived. The label shows the page starting at 1 over at
	/// least one page, so an empty list reads "1/1".
	/// </summary>
	private IEnumerator InitList(int page, int totle, List<uint> wishItemIdList)
	{
		while (!m_bListInit)
		{
			yield return null;
		}
		
		m_WishUnit.InitWishList(page, totle, wishItemIdList);
		
		int tempTotalCount=totle;
		int tempPageCount =m_WishUnit.WishCount;
		int tempTotalPage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;

		if (tempTotalPage == 0)
		{
			tempTotalPage++;
		}
		
		m_LabelPage.text=(page+1).ToString()+"/"+tempTotalPage.ToString();
		m_SpriteScollBar.gameObject.SetActive(true);
		m_SpriteScollBarBack.gameObject.SetActive(true);
	}
	#endregion

	#region RemoveDesireItem
	/// <summary>
	/// Removes one occurrence of the id, then refreshes the current cell, which asks again and
	/// re-cuts its page from the shorter list.
	/// </summary>
	private void OnRemoveDesireSuc(GameMsgBase msg)
	{
		GameMsg_S2C_RemoveDesireSuc Msg = msg as GameMsg_S2C_RemoveDesireSuc;
		if (Msg != null)
		{
			if(m_WishItemIdList.Contains(Msg.m_nTypeID))
			{
				m_WishItemIdList.Remove(Msg.m_nTypeID);
			}
			
			m_WishList.RefreshCurrent();
		}
	}
	
	/// <summary>
	/// Looks up the tip text for the error key in the failure message and shows it in an OK box.
	/// </summary>
	private void OnRemoveDesireFail(GameMsgBase msg)
	{
		GameMsg_S2C_RemoveDesireItemFail Msg = msg as GameMsg_S2C_RemoveDesireItemFail;
		if (Msg != null)
		{
			string strTips = SystemTips.GetTipsContent(Msg.m_strEorror);
			TipsBoxMgr.ShowOKTipsBox(strTips, null);
		}
	}
	#endregion
}
