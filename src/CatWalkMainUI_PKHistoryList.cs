/*
 * Pages through match history in an overlapped grid whose cells are units, each showing one page.
 * ChangeCurUnit makes a unit current and takes its page. RefreshList then either builds that page
 * from cached history or asks the server for it. The server's reply comes back through the panel,
 * which calls RefreshList again.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkMainUI_PKHistoryList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_Grid;
    [SerializeField]
    UISprite m_LoadingAni;
    [SerializeField]
    BoxCollider m_LoadingBlock;
    [SerializeField]
    CatWalkMainUI_PKHistory m_Control;

    CatWalkMainUI_PKHistoryUnit m_curUnit;

    bool m_hasInit = false;
    int m_nCurPage = 0;

    public int CurPage
    {
        get
        {
            return m_nCurPage;
        }
    }

    /// <summary>
    /// Shows or hides both the spinner and the collider that blocks input while a page is being
    /// requested.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    void Start()
    {
        Loading = false;
    }

    public void InitHistoryList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }

    public void ChangeCurUnit(CatWalkMainUI_PKHistoryUnit replayUnit)
    {
        if (m_curUnit != null)
        {
            m_curUnit.ReleaseAllItem();
        }
        m_curUnit = replayUnit;

        m_nCurPage = m_curUnit.CurPage;

        RefreshList();
    }

    public void RefreshList()
    {
        List<int> CacheList = new List<int>();
        List<int> RequestList = new List<int>();
        int nBeginPos = m_nCurPage * m_Control.ItemCount;
        int nEndPos = nBeginPos + m_Control.ItemCount;
        // A MaxCount of 0 means no cap is applied. For example, with 5 items per page, page 2
        // covers indices 10 to 14. If MaxCount is 12, the end becomes 13, so only 10, 11 and 12
        // are checked.
        if (CatWalkHistoryData.MaxCount != 0 && nEndPos > (CatWalkHistoryData.MaxCount + 1))
        {
            nEndPos = CatWalkHistoryData.MaxCount + 1;
        }
        for (int index = nBeginPos; index < nEndPos; ++index)
        {
            if (CatWalkHistoryData.CheckHasHistoryInfo(index))
            {
                CacheList.Add(index);
            }
            else
            {
                RequestList.Add(index);
            }
        }
        // A single missing index requests the whole page, so a partly cached page is fetched again
        // in full.
        if (RequestList.Count != 0)
        {
            Loading = true;

            GameMsg_C2S_TShow_GetHistory getHistory = new GameMsg_C2S_TShow_GetHistory();
            getHistory.m_nPage = (uint)m_nCurPage;
            getHistory.m_nCount = (uint)m_Control.ItemCount;
            NetworkMgr.SendMsg(getHistory);

            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting((GameMsgType)GameMsgType.MSG_S2C_TShow_GetHistoryRes);
        }
        else
        {
            // This branch uses m_curUnit, which only ChangeCurUnit sets.
            m_curUnit.CreateItems(CacheList, m_nCurPage, m_Control.MaxPage);
            Loading = false;
        }
    }

    public void ReinitList()
    {
        // The first call builds the grid with InitGrid(2); later calls reinitialise the existing
        // grid.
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

    public void ReleaseCurPage()
    {
        if (m_curUnit != null)
        {
            m_curUnit.ReleaseAllItem();
        }
    }
}
