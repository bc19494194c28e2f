/*
 * Drives the medal-obtaining overlapped grid and tracks the current page unit. When a unit becomes
 * current, this loads that page's conditions from MedalData. If any reward medal lacks info, it
 * requests those IDs from the server instead of building the page. The info reply calls
 * RefreshMedalGettingList, which retries the same page, so the page is built once every medal is
 * known.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;


public class MedalUI_GettingMedalList : MonoBehaviour {
	[SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private MedalUI_GettingMedal m_Control;
    private bool m_hasInit;

    private MedalUI_GettingMedalUnit m_curGettingUnit;
    /// <summary>
    /// Stays -1 until ChangeCurUnit sets it from the selected unit.
    /// </summary>
    private int m_nCurPage = -1;

    public void InitMedalGetting() {
        // The control found among the parents replaces the value set in the inspector.
        m_Control = NGUITools.FindInParents<MedalUI_GettingMedal>(gameObject);
		ReinitList();
	}
	
	public void RefreshMedalGettingList(){
		InitMedalGettingList(m_nCurPage);
	}
	public void InitMedalGettingList(int nPage) {
        // First index of the page; page 2 at 4 per page starts at 8.
        int nStart = nPage * m_Control.ItemCount;

        List<MedalConditionInfo> gettingMedalList = MedalData.GetRangeGettingMedal(nStart, m_Control.ItemCount);

        List<int> checkInfo = new List<int>();
        for (int i = 0; i < gettingMedalList.Count; i++)
        {
            checkInfo.Add(gettingMedalList[i].m_nRewardMedalID);
        }
        // An empty result builds the page at once; otherwise the returned IDs are requested, and
        // building waits for the MSG_S2C_GET_MEDALINFO reply.
        List<int> nNotInArrayNum = MedalData.CheckEmptyIDs(checkInfo);
        if (nNotInArrayNum.Count == 0)
        {
            CreateMedalGettingList(gettingMedalList);
        }
        else
        {
            GameMsg_C2S_GetMedalInfo gameMsgMedalInfo = new GameMsg_C2S_GetMedalInfo();
            gameMsgMedalInfo.m_ListIDs = new List<int>(nNotInArrayNum);
            NetworkMgr.SendMsg(gameMsgMedalInfo);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
	}
	
    public void ChangeCurUnit(MedalUI_GettingMedalUnit medalGettingUnit)
    {
        m_curGettingUnit = medalGettingUnit;
        m_nCurPage = m_curGettingUnit.LibraryPage;
        InitMedalGettingList(m_nCurPage);
    }

    private void CreateMedalGettingList(List<MedalConditionInfo> objListInfos)
    {
        List<MedalConditionInfo> listGettingMedalInfo = objListInfos;

        // Builds on m_curGettingUnit, so ChangeCurUnit must have run before any page is built.
        m_curGettingUnit.CreateMedalGettingItems(m_nCurPage, listGettingMedalInfo);
    }
	
	public void FreeResources(){
		if(m_curGettingUnit != null){
			// Freeing from position 0 frees and hides every row of the current unit.
			m_curGettingUnit.FreeEmptyItemNode(0);
		}
	}

    #region utility methods

    //只能初始化一次（clear之后除外）
    public void ReinitList()
    {
        if (!m_hasInit)
        {
            // The first call passes 2 to InitGrid; later calls reinitialize the existing grid.
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        // Makes the grid re-run the current cell's refresh, which reloads its page through
        // ChangeCurUnit.
        m_Grid.RefreshCell();
    }

    #endregion
}
