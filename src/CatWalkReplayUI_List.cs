/*
 * Pages the replay list in a UIOverlappedGrid whose cells are CatWalkReplayUI_Unit objects. When a
 * cell becomes current, ChangeCurUnit releases the previous cell, takes over the new cell's page,
 * updates the page display through m_Control, and calls RefreshList. RefreshList builds the page's
 * rows from CatWalkReplayData only when every id on the page is already cached. Otherwise it
 * requests that page from the server and starts waiting for the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;

public class CatWalkReplayUI_List : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid        m_Grid;
    [SerializeField]
    UISprite                m_LoadingAni;
    [SerializeField]
    BoxCollider             m_LoadingBlock;
    [SerializeField]
    CatWalkReplayUI_Control m_Control;

    /// <summary>
    /// The first ReinitList call runs InitGrid; later calls run ReInitGrid.
    /// </summary>
    bool                    m_hasInit = false;
    int                     m_nCurPage = 0;
    CatWalkReplayUI_Unit    m_curUnit;

    public int CurPage { get { return m_nCurPage; } }

    /// <summary>
    /// Write-only. Turns the m_LoadingAni sprite and the m_LoadingBlock collider on or off
    /// together, skipping either one if it is unassigned.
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

    public void InitReplayList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }

    public void ChangeCurUnit(CatWalkReplayUI_Unit replayUnit)
    {
        ReleaseReplayList();
        m_curUnit = replayUnit;
        m_nCurPage = m_curUnit.CurPage;
        m_Control.RefreshPage(m_nCurPage);
        RefreshList();
    }

    public void ReleaseReplayList()
    {
        if (m_curUnit != null)
        {
            m_curUnit.ReleaseUnit();
        }
    }

    public void RefreshList()
    {
        // Page ids are contiguous; for example, page 2 with 5 items per page covers ids 10 to 14.
        int nStart = m_nCurPage * m_Control.ItemCount;
        int nEnd = nStart + m_Control.ItemCount;
        List<int> idList = new List<int>();
        bool     bHasAll = true;
        for (int id = nStart; id < nEnd; ++id)
        {
            // The first uncached id stops the scan, so a page is built only when all of its ids
            // are cached.
            if (!CatWalkReplayData.CheckHasReplayInfo(id))
            {
                bHasAll = false;
                break;
            }
            idList.Add(id);
        }
        if (bHasAll)
        {
            m_curUnit.CreateItems(idList, m_nCurPage, m_Control.MaxPage);
        }
        else
        {
            // The request covers the whole page, not just the missing ids.
            GameMsg_C2S_TShow_GetRecordList sendMsg = new GameMsg_C2S_TShow_GetRecordList();
            sendMsg.m_nPage = (UInt32)m_nCurPage;
            sendMsg.m_nCount = (UInt32)m_Control.ItemCount;
            NetworkMgr.SendMsg(sendMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_GetRecordListRes);
        }
    }

    public void ReinitList()
    {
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
