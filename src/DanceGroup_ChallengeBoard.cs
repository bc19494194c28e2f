/*
 * Requests challenge rank pages from the server for one storey and rank type, and passes each
 * reply to the board unit that asked. The score and inspire checkboxes set the rank type. The
 * first request builds the list with two pages, and later requests ask for page 0. A unit
 * registers itself through RequestSearch and clears itself through DestorySearch. A reply is
 * dropped unless a unit is registered and the reply matches the current type and storey.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeBoard : NetMonoBehaviour
{
	#region ui control

	[SerializeField] private DanceGroup_ChallengeBoardList	m_BoardList;

	[SerializeField] private UICheckboxExtern				m_CheckboxScore;

	#endregion

	#region local value

	/// <summary>
	/// Page count handed to the list when it is first built; set back to 2 at that point.
	/// </summary>
	private int				m_nPageCount = 2;

	private int				m_nCurStoreyIndex;

	private byte			m_nCurBoardType;

	/// <summary>
	/// Becomes true once the list is built; InitList waits for it before passing ranks on.
	/// </summary>
	private bool			m_bListInit;

	/// <summary>
	/// The single unit waiting for a reply; each RequestSearch replaces it.
	/// </summary>
	private DanceGroup_ChallengeBoardUnit m_BoardUnit;

	#endregion

	#region ui event

	public void InitBoard(int storeyIndex)
	{
		m_nCurStoreyIndex = storeyIndex;

		// When the score box is already checked, the handler is called directly; otherwise
		// CheckedInstantly checks the box.
		if(m_CheckboxScore.isChecked)
		{
			OnCheckScore(true);
		}
		else
		{
			m_CheckboxScore.CheckedInstantly = true;
		}
	}

	public void DestorySearch(DanceGroup_ChallengeBoardUnit boardUnit)
	{
		if (m_BoardUnit == boardUnit)
		{
			m_BoardUnit = null;
		}
	}

	public void RequestSearch(DanceGroup_ChallengeBoardUnit boardUnit)
	{
		m_BoardUnit = boardUnit;

		RequestServerRank(boardUnit.BoardPage, boardUnit.RankCount);
	}

	#endregion

	#region net event

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeRankListRes, OnSearchResponse);
	}

	#endregion

	#region server event 

	private void OnSearchResponse(GameMsgBase msg)
	{
		if (m_BoardUnit != null)
		{
			GameMsg_S2C_RequestChallengeRankListRes res = msg as GameMsg_S2C_RequestChallengeRankListRes;

			// A reply for another type or storey is dropped, such as a late score reply after
			// switching to inspire.
			if (res != null && m_nCurBoardType == res.m_nRankType
			    && m_nCurStoreyIndex == res.m_nStoreyIndex)
			{
				StartCoroutine(InitList(res.m_nCurPage, res.m_nTotalCount, res.m_ListRankInfo));
			}
		}
	}

	#endregion

	#region ui event private

	private void RequestServerRank(int page, int count)
	{
		GameMsg_C2S_RequestChallengeRankList msg = new GameMsg_C2S_RequestChallengeRankList();

		msg.m_nRankType = m_nCurBoardType;
		msg.m_nStoreyIndex = m_nCurStoreyIndex;
		msg.m_nRequestPage = page;
		msg.m_nRequestCount = count;

		NetworkMgr.SendMsg(msg);
	}

	private void RequestBoardList()
	{
		// The first call only builds the list; later calls ask for page 0 with the current unit's
		// row count, and do nothing if no unit is registered.
		if (m_bListInit)
		{
			if (m_BoardUnit != null)
			{
				RequestServerRank(0, m_BoardUnit.RankCount);
			}
		}
		else
		{
			m_nPageCount = 2;

			m_BoardList.ReinitList(m_nPageCount);

			m_bListInit = true;
		}
	}

	private void OnCheckScore(bool isCheck)
	{
		if (isCheck)
		{
			m_nCurBoardType = (byte)EChallengeRankType.Score;

			RequestBoardList();
		}
	}

	private void OnCheckInspire(bool isCheck)
	{
		if (isCheck)
		{
			m_nCurBoardType = (byte)EChallengeRankType.Inspire;

			RequestBoardList();
		}
	}

	private IEnumerator InitList(int page, int totle, List<ChallengeRankInfo> rankList)
	{
		// Waits one frame at a time for the list. m_BoardUnit is read after the wait, so it must
		// still be set then.
		while(!m_bListInit)
			yield return null;

		m_BoardUnit.InitRanks(page, totle, rankList);
	}

	#endregion
}
