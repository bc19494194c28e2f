/*
 * Paged reward list built on an overlapped grid. Each page shows rewards from the last period
 * first and then fills with rewards from the current period. A "get reward" reply from the server
 * refreshes the visible cell.
 */
using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkMainUI_PeriodRewardList : NetMonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private GameObject m_LoadingObj;
    [SerializeField]
    private CatWalkMainUI_Reward m_Control;

    private bool m_hasInit;

    private int m_nCurPage;

    private CatWalkMainUI_PeriodRewardUnit m_curUnit;

    private void Start()
    {
        Loading = false;
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRewardRes, OnCatWalkGetRewardRes);
    }

    private void OnCatWalkGetRewardRes(GameMsgBase msg)
    {
        RefreshCurrent();
    }

    public int CurPage
    {
        get
        {
            return m_nCurPage;
        }
    }

    public bool Loading
    {
        set
        {
            if(m_LoadingObj != null)
            {
                m_LoadingObj.SetActive(value);
            }
        }
    }

    public void InitRewardList(int nPage)
    {
        m_nCurPage = nPage;

        ReinitList();
    }

    public void ChangeCurUnit(CatWalkMainUI_PeriodRewardUnit replayUnit)
    {
        m_curUnit = replayUnit;

        m_nCurPage = m_curUnit.CurPage;
        RefreshList();
    }

    public void RefreshList()
    {
        List<CatWalkRewardInfo> curList = null;
        List<CatWalkRewardInfo> nextList = null;
        // Page index times page size gives the position in the combined list. With ItemCount 5,
        // page 2 starts at 10.
        int nIndex = m_nCurPage * m_Control.ItemCount;

        curList = CatWalkRewardData.GetLastRewardsListRange(nIndex, m_Control.ItemCount);
        // A null last-period range means the page lies wholly in the current period, so the start
        // shifts by LastRewardsCount. For example, 10 − 7 = 3.
        if(null == curList)
        {
            nextList = CatWalkRewardData.GetCurrRewardsListRange(nIndex - CatWalkRewardData.LastRewardsCount, m_Control.ItemCount);
        }
        else if(curList.Count < m_Control.ItemCount)
        {
            nextList = CatWalkRewardData.GetCurrRewardsListRange(0, m_Control.ItemCount - curList.Count);
        }
        
        m_curUnit.CreateItems(curList, nextList, m_nCurPage, m_Control.MaxPage);
    }

    public void ReinitList()
    {
        // The first call builds the grid with 2 cells, and later calls re-initialise it.
        if (!m_hasInit)
        {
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
        m_Grid.RefreshCell();
    }
}
