/*
 * Acts as one page cell in the praise detail grid and shows up to m_nPraiseCount items. When the
 * grid selects or refreshes the cell, it turns on the list's loading state and asks the parent
 * detail to request the page numbered by mCellIndex. The reply arrives through InitInfoList, which
 * fills items from a cache, takes the page number from the reply and tells the grid the total page
 * count. Hiding or destroying the cell detaches it from the detail. Awake keeps the page size at
 * least 1 so the page arithmetic never divides by zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_CeremonyPraiseUnit : UIOverlappedCell
{
    public int PraisePage
    {
        get
        {
            // The cell index doubles as the zero-based page number sent to the server.
            return mCellIndex;
        }
    }

    public int PraiseCount
    {
        get
        {
            return m_nPraiseCount;
        }
    }

    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;

    [SerializeField]
    private GameObject m_GoPraisePrefab = null;

    [SerializeField]
    private int m_nPraiseCount = 8;

    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    private int m_nShowCount = 0;

    private DanceGroup_CeremonyPraiseDetail m_PraiseControl = null;

    private DanceGroup_CeremonyPraiseList m_PraiseList = null;

    private DragpanelItemCache<DanceGroup_CeremonyPraiseItem> m_ItemCache = null;
    
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever index is passed; OnCellShow and InitInfoList set it
        // later.
        mCellIndex = 0;

        m_PraiseControl = NGUITools.FindInParents<DanceGroup_CeremonyPraiseDetail>(gameObject);
        m_PraiseList = NGUITools.FindInParents<DanceGroup_CeremonyPraiseList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_PraiseList != null)
            {
                m_PraiseList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;
        // A mismatched index only logs an error and sends no request.
        if (mCellIndex == nCellIndex)
        {
            if (m_PraiseList != null)
            {
                m_PraiseList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_PraiseList != null)
        {
            m_PraiseList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        // Resets page and count and detaches from the detail, so a reply arriving later is not
        // applied to this cell.
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_PraiseControl != null)
        {
            m_PraiseControl.DestorySearch(this);
        }
        HideAllItem();
    }

    public void InitInfoList(int curPage, int totalCount, List<CeremonyPraiseSendInfo> sendInfoList, CeremonyPraiseGainedInfo gainedInfo)
    {
        if (m_PraiseList != null)
        {
            m_PraiseList.Loading = false;
        }
        if (m_ItemCache == null)
        {
            // The cache is created on first fill and reused afterwards.
            m_ItemCache = new DragpanelItemCache<DanceGroup_CeremonyPraiseItem>(m_GoPraisePrefab, m_SimpleGrid, m_VectShifting);
        }
        HideAllItem();
        // Shows the smaller of page size and entries, for example 5 entries at 8 per page gives 5
        // items and 12 entries gives 8.
        m_nShowCount = (m_nPraiseCount > sendInfoList.Count) ? sendInfoList.Count : m_nPraiseCount;
        for (int i = 0; i < m_nShowCount; i++)
        {
            DanceGroup_CeremonyPraiseItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitPraiseItem(sendInfoList[i], gainedInfo);
            }
        }
        mCellIndex = curPage;
        // Rounds up, for example 17 records at 8 per page gives 3 pages.
        int totalPage = totalCount % m_nPraiseCount == 0 ? totalCount / m_nPraiseCount : totalCount / m_nPraiseCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalPage);
        }
    }

    void Awake()
    {
        if (m_nPraiseCount < 1)
        {
            m_nPraiseCount = 1;
        }
    }

    void OnDestroy()
    {
        if (m_PraiseControl != null)
        {
            m_PraiseControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (m_PraiseControl != null)
        {
            m_PraiseControl.RequestSearch(this);
        }
    }

    private void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
