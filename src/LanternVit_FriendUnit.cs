/*
 * Acts as one page cell of the overlapped friend grid, holding up to m_nMaxShowCount friend items
 * taken from a cache under a simple grid. When the grid selects this cell, it turns on the parent
 * list's loading animation and asks the list's VitFriendGrid to request data. The data comes back
 * through InitFriends, which fills the items, records the page, and reports the total page count
 * to the grid. Hiding or disabling the cell returns the items to the cache and resets the page
 * index to 0.
 */
using System.Collections;
using System.Collections.Generic;

using System;
using UnityEngine;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// 水晶塔赠送Unit
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LanternVit_FriendUnit : UIOverlappedCell
{

    public int MaxShowCount
    {
        get
        {
            return this.m_nMaxShowCount;
        }
    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int CurPageIndex
    {
        get
        {
            return this.mCellIndex;
        }
    }

    /// <summary>
    /// Item调整
    /// </summary>
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_FriendPrefab;

    [SerializeField]
    private int m_nMaxShowCount = 5;

    private int m_ShowCount;

    private LanternVit_FriendList m_FriendList;

    private DragpanelItemCache<LanternVit_FriendItem> m_ItemCache = null;
    /// <summary>
    /// Created lazily on first use, whether that is InitFriends or OnCellHide.
    /// </summary>
    private DragpanelItemCache<LanternVit_FriendItem> ItemCache
    {
        get
        {
            if (this.m_ItemCache == null)
            {
                this.m_ItemCache = new DragpanelItemCache<LanternVit_FriendItem>(this.m_FriendPrefab, this.m_SimpleGrid, this.m_Shifting);
            }
            return this.m_ItemCache;
        }
    }

    #region unity life cycle

    private void Awake()
    {
        // Clamped to at least 1 so the page-count division in InitFriends never divides by zero.
        if (this.m_nMaxShowCount < 1) this.m_nMaxShowCount = 1;
    }
    private void OnDisable()
    {
        //关闭的处理
        this.OnCellHide();
    }

    #endregion

    #region interface

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        this.mParentGrid = parent;
        // The cell starts at page 0; the real index arrives through OnCellShow or InitFriends.
        this.mCellIndex = 0;

        m_FriendList = parent.gameObject.GetComponent<LanternVit_FriendList>();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A select for an index other than the shown one is only logged, and no request is sent.
        if (this.mCellIndex == nCellIndex)
        {
            if (m_FriendList != null)
            {
                m_FriendList.IsLoading = true;
                LanternVit_FriendGrid vitFriendGrid = m_FriendList.VitFriendGrid;
                if (vitFriendGrid != null)
                {
                    vitFriendGrid.RequestSearch(this);
                }
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        this.m_ShowCount = 0;
    }

    public override void OnCellShow(int nCellIndex)
    {
        this.mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        this.mCellIndex = 0;
        this.m_ShowCount = 0;
        this.ItemCache.ResetCache();
    }

    #endregion
    /// <summary>
    /// 显示好友
    /// </summary>
    /// <param name="nCurPage"></param>
    /// <param name="nTotalCount"></param>
    /// <param name="userList"></param>
    /// <param name="control"></param>
    public IEnumerator InitFriends(int nCurPage, int nTotalCount, List<uint> userList, LanternVitControl control)
    {
        this.ItemCache.ResetCache();
        // With the default of 5, a list of 7 ids draws the first 5, and a list of 3 draws all 3.
        this.m_ShowCount = (this.m_nMaxShowCount > userList.Count) ? userList.Count : this.m_nMaxShowCount;

        for (int i = 0; i < this.m_ShowCount; i++)
        {
            LanternVit_FriendItem item = this.ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitFriendItem(userList[i], control);
            }
            else
            {
                Debug.LogError("LanternGift_FriendUnit,InitFriends,Fail to OccupyItem(),index:" + i);
            }
        }

        this.mCellIndex = nCurPage;
        // Ceiling division: 12 friends at 5 per page gives 3 pages, and 10 friends gives exactly
        // 2.
        int nTotalPage = (nTotalCount % this.m_nMaxShowCount == 0) ? (nTotalCount / this.m_nMaxShowCount) : (nTotalCount / this.m_nMaxShowCount + 1);
        if (this.mParentGrid != null)
        {
            this.mParentGrid.SyncCell(nCurPage, nTotalPage);
        }

        // All the work is done before this single yield, on the first step of the iteration.
        yield return null;
    }
}
