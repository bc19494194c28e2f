/*
 * Pages the full list from WeddingRingMgr into an overlapped grid of ring units. OnShowRingList
 * sets up the grid with two cells. A unit that is selected or refreshed calls RequestSearch; this
 * control cuts out that unit's page and hands it back through the InitList coroutine once the list
 * is ready. The arrow buttons are shown or hidden from the current and total page, and a click
 * tweens the active unit before the grid moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class PersonalBoard_WeddingRingControl : MonoBehaviour
{
	[SerializeField]
	private PersonalBoard_WeddingRingList m_RingList=null;
	
	[SerializeField]
	private PlayMakerFSM m_FsmRingControl=null;
	
	[SerializeField]
	private UIImageButton m_BtnLeftArrow=null;
	
	[SerializeField]
	private UIImageButton m_BtnRightArrow=null;
	
	[SerializeField]
	private UIOverlappedGrid m_OverlappedGrid=null;
	
	/// <summary>
	/// Set by OnShowRingList; InitList waits until it is true.
	/// </summary>
	private bool m_bListInit=false;
	/// <summary>
	/// Unit that made the latest request; DestorySearch clears it when that unit hides or is
	/// destroyed.
	/// </summary>
	private PersonalBoard_WeddingRingUnit m_RingUnit=null;
	
	/// <summary>
	/// Page number starting at 1, as used by the arrow buttons.
	/// </summary>
	private int m_nCurPage=0;
	private int m_nPageCount=2;
	private int m_nTotlePage=0;
	private TweenPosition m_TweenPos=null;
	
	#region Public Methods
	
	public void OnShowRingList()
	{
		m_nPageCount=2;
		m_RingList.ReinitList(m_nPageCount);
		m_bListInit=true;
	}
	
	/// <summary>
	/// Stopping coroutines keeps a pending InitList from filling a unit that is being hidden.
	/// </summary>
	public void OnHideRingList()
	{
		StopAllCoroutines();
		if(m_RingUnit!=null)
		{
			m_RingUnit.OnCellHide();
		}
	}

	/// <summary>
	/// Drops the reference to the unit only when it is the unit passed in.
	/// </summary>
	public void DestorySearch(PersonalBoard_WeddingRingUnit ringUnit)
	{
		if(m_RingUnit==ringUnit)
		{
			m_RingUnit=null;
		}
	}
	
	public void RequestSearch(PersonalBoard_WeddingRingUnit ringUnit)
	{
		m_RingUnit=ringUnit;
		RequestRingInfo(ringUnit.RingPage,ringUnit.RingCount);
	}

	#endregion


	#region RingInfoList
	/// <summary>
	/// Takes count rings starting at page*count and stops at the end of the list. For example, page
	/// 1 with count 6 reads indices 6 to 11; with 8 rings it yields indices 6 and 7. A page past
	/// the end gives an empty list.
	/// </summary>
	private void RequestRingInfo(int page, int count)
	{
		
		List<PrideLor.Client.Data.Couple.WeddingRingInfo> ringInfoListTotal=WeddingRingMgr.GetAllWeddingRing();
		List<PrideLor.Client.Data.Couple.WeddingRingInfo> ringInfoList=new List<PrideLor.Client.Data.Couple.WeddingRingInfo>();
		for(int i=page*count;i<page*count+count;i++)
		{
			if(i>=0 && i<ringInfoListTotal.Count)
			{
				ringInfoList.Add(ringInfoListTotal[i]);
			}
			else
			{
				break;
			}
		}
		
		// Only the latest request is allowed to fill the unit.
		StopAllCoroutines();
		StartCoroutine(InitList(page, ringInfoListTotal.Count, ringInfoList));
	}

	/// <summary>
	/// Waits frame by frame for the list to be set up. Total pages are rounded up: 13 rings at 6
	/// per page give 3, and 0 rings give 0.
	/// </summary>
	private IEnumerator InitList(int page, int totle, List<PrideLor.Client.Data.Couple.WeddingRingInfo> ringInfoList)
	{
		while (!m_bListInit)
		{
			yield return null;
		}
		
		m_RingUnit.InitRingList(page, totle, ringInfoList);
		m_nCurPage = page+1;
		
		int tempTotalCount=totle;
		int tempPageCount =m_RingUnit.RingCount;
		m_nTotlePage = tempTotalCount % tempPageCount==0 ? tempTotalCount/tempPageCount : tempTotalCount/tempPageCount+1;
		
		ArrangeArrowBtn();
	}
	#endregion
	
	#region ArrowBtn
	/// <summary>
	/// The left arrow is hidden on page 1 and the right arrow on the last page or beyond, so with
	/// no rings (page 1 of 0) both are hidden.
	/// </summary>
	private void ArrangeArrowBtn()
	{
		if(m_BtnLeftArrow!=null)
		{
			if(m_nCurPage<=1)
			{
				m_BtnLeftArrow.gameObject.SetActive(false);
			}
			else
			{
				m_BtnLeftArrow.gameObject.SetActive(true);
			}
		}
		
		if(m_BtnRightArrow!=null)
		{
			if(m_nCurPage>=m_nTotlePage)
			{
				m_BtnRightArrow.gameObject.SetActive(false);
			}
			else
			{
				m_BtnRightArrow.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Tweens the unit toward local x=100 over 0.2 seconds, then moves the grid back one cell when
	/// the tween finishes.
	/// </summary>
	private void OnClickLeftBtn()
	{
		if(m_nCurPage!=1 && m_RingUnit!=null)
		{
			m_TweenPos=TweenPosition.Begin(m_RingUnit.gameObject,0.2f,new Vector3(100,0,0));
			m_TweenPos.onFinished= ShowPreviousPage;
		}
	}
	
	private void OnClickRightBtn()
	{
		if(m_nCurPage!=m_nTotlePage && m_RingUnit!=null)
		{
			m_TweenPos=TweenPosition.Begin(m_RingUnit.gameObject,0.2f,new Vector3(-100,0,0));
			m_TweenPos.onFinished= ShowNextPage;
		}
	}
	
	private void ShowPreviousPage(UITweener tween)
	{
		m_OverlappedGrid.DragPrevious();
		m_OverlappedGrid.Press(false);
	}
	
	private void ShowNextPage(UITweener tween)
	{
		m_OverlappedGrid.DragNext();
		m_OverlappedGrid.Press(false);
	}
	#endregion
	
	#region Blocking

	/// <summary>
	/// Forwards a click on the blocking area to the FSM as "OnClick".
	/// </summary>
	private void OnClickRingBlocking()
	{
		m_FsmRingControl.SendEvent("OnClick");
	}
	#endregion
}
