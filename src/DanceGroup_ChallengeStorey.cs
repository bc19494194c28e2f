/*
 * Controls the paged list of challenge storeys (floors) and the requests behind it. A list cell
 * calls RequestSearch with its page. This class asks the server for that page, and
 * OnSearchResponse feeds the reply back into the cell that asked. The first request after
 * InitStorey asks for the page holding the current storey instead. Selecting a storey sends a
 * request for its details, and picking the same storey again does not send a second one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeStorey : NetMonoBehaviour
{
	[SerializeField]
	private DanceGroup_ChallengeStoreyList m_StoreyList;

	/// <summary>
	/// Storey to show as selected. Items compare against it when they fill in.
	/// </summary>
	public int m_nChoosedIndex;

	/// <summary>
	/// Last storey whose details were requested. 0 means none, so any index sends a request.
	/// </summary>
	public int m_nTempIndex;

	/// <summary>
	/// True until the first list request, which then asks for the current storey's page.
	/// </summary>
	private bool m_bIsInit;

	/// <summary>
	/// Set once the grid is built. InitList waits on it before filling a cell.
	/// </summary>
	private bool m_bListInit;

	/// <summary>
	/// Cell waiting for the next list reply. It is cleared when that cell is hidden or destroyed.
	/// </summary>
	private DanceGroup_ChallengeStoreyUnit m_StoreyUnit;

	private int m_nPageCount = 2;

	public void InitStorey()
	{
		m_nChoosedIndex = DanceGroupChallengeData.m_nCurStoreyIndex;
		m_bIsInit = true;
		m_nPageCount = 2;
		// Builds the grid with two pages, or rebuilds it if it was built before.
		m_StoreyList.ReinitList(m_nPageCount);
		m_bListInit = true;
	}

	public void ClearStorey()
	{
		// Resetting lets the next selection send a request even for the same storey.
		m_nTempIndex = 0;
		if (m_StoreyUnit != null)
		{
			m_StoreyUnit.OnCellHide();
		}
	}

	public void DestorySearch(DanceGroup_ChallengeStoreyUnit boardUnit)
	{
		if (m_StoreyUnit == boardUnit)
		{
			m_StoreyUnit = null;
		}
	}

	public void RequestSearch(DanceGroup_ChallengeStoreyUnit storeyUnit)
	{
		m_StoreyUnit = storeyUnit;
		RequestServerStorey(storeyUnit.StoreyPage, storeyUnit.StoreyCount);
	}

	public void RequestStoreyInfo(int storeyIndex)
	{
		if (m_nTempIndex != storeyIndex)
		{
			m_nTempIndex = storeyIndex;
			m_nChoosedIndex = storeyIndex;
			NetworkMgr.SendMsg(new GameMsg_C2S_RequestChallengeStoreyInfo
			{
				m_nRequestIndex = storeyIndex
			});
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes);
		}
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeStoreyListRes, OnSearchResponse);
	}

	private void OnSearchResponse(GameMsgBase msg)
	{
		// A reply that arrives with no cell waiting is dropped.
		if (!(m_StoreyUnit == null))
		{
			GameMsg_S2C_RequestChallengeStoreyListRes gameMsg_S2C_RequestChallengeStoreyListRes = msg as GameMsg_S2C_RequestChallengeStoreyListRes;
			if (gameMsg_S2C_RequestChallengeStoreyListRes != null)
			{
				StartCoroutine(InitList(gameMsg_S2C_RequestChallengeStoreyListRes.m_nCurPage, gameMsg_S2C_RequestChallengeStoreyListRes.m_nTotalCount, gameMsg_S2C_RequestChallengeStoreyListRes.m_ListStoreyInfo));
			}
		}
	}

	private void RequestServerStorey(int page, int count)
	{
		int requestPage = page;
		if (m_bIsInit)
		{
			m_bIsInit = false;
			// Example: the first request ignores the cell's page and uses the page holding the
			// current storey for this page size.
			requestPage = DanceGroupChallengeData.GetCurStoreyPage(count);
		}
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestChallengeStoreyList
		{
			m_nRequestPage = requestPage,
			m_nRequestCount = count
		});
	}

	private IEnumerator InitList(int page, int totle, List<ChallengeStoreyBaseInfo> storeyList)
	{
		while (!m_bListInit)
		{
			yield return null;
		}
		IEnumerator enumerator = m_StoreyUnit.InitStoreys(page, totle, storeyList);
		while (enumerator.MoveNext())
		{
			yield return null;
		}
	}
}
