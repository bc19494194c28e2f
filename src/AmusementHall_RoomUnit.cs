/*
 * One page of the room grid, holding up to m_RoomCount room items. Selecting or refreshing the
 * page marks the list as loading and registers this unit with the hall control through
 * RequestSearch. The reply arrives in InitRooms, which fills the items, stores the page number and
 * tells the parent grid the page count. Hiding or destroying the unit removes the registration,
 * and mCellIndex is 0 while hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Amusement;

public class AmusementHall_RoomUnit : UIOverlappedCell 
{
    /// <summary>
    /// Rooms per page. Awake raises values below 1 to 1, which also keeps the page-count division
    /// from dividing by zero.
    /// </summary>
    [SerializeField] int m_RoomCount = 6;
    [SerializeField] UISimpleGrid m_SimpleGrid;
    [SerializeField] Vector3 m_Shifting = Vector3.zero;
    [SerializeField] GameObject m_RoomPrefab;

    int m_ShowCount;
    AmusementHall_Control m_Control;
    AmusementHall_RoomList m_RoomList;
    DragpanelItemCache<AmusementHall_RoomItem> m_ItemCache;

    public int RoomPage
    {
        get { return mCellIndex; }
    }
    public int RoomCount
    {
        get { return m_RoomCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        this.mParentGrid = parent;
        // Starts at page 0 whatever index the grid passes; OnCellShow and InitRooms set the real
        // page.
        this.mCellIndex = 0;
        m_Control = NGUITools.FindInParents<AmusementHall_Control>(this.gameObject);
        m_RoomList = NGUITools.FindInParents<AmusementHall_RoomList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Select and refresh are accepted only for the page this unit currently holds.
        if (mCellIndex == nCellIndex)
        {
            if (m_RoomList != null)
            {
                m_RoomList.Loading = true;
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
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_RoomList != null)
            {
                m_RoomList.Loading = true;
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
        
        if (m_RoomList != null)
        {
            m_RoomList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;
        if (m_Control != null)
        {
            // Unregisters its pending search so late replies do not fill a hidden cell.
            m_Control.DestorySearch(this);
        }
        HideAllRoom();
    }

    public IEnumerator InitRooms(int nCurPage, int nTotalCount, List<AmusementRoomBrief> roomList)
    {
        if (m_RoomList != null)
        {
            m_RoomList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<AmusementHall_RoomItem>(m_RoomPrefab, m_SimpleGrid, m_Shifting);
        }
        HideAllRoom();
        // Shows at most one page of rooms: 10 rooms with a page size of 6 show 6, and 4 rooms show
        // 4.
        m_ShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
        // -1 tells each item to display the room's own ID.
        int nRoomID = -1;
        for (int i = 0; i < m_ShowCount; ++i)
        {
            AmusementHall_RoomItem roomItem = m_ItemCache.OccupyItem();
            if (roomItem != null)
            {
                roomItem.SetButtonTarget(m_Control);
                IEnumerator itor = roomItem.UpdateRoom(roomList[i], nRoomID);
                // Items are filled one after another, and each may wait for a background atlas
                // before the next one starts.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        mCellIndex = nCurPage;
        // Rounds up: 13 rooms at 6 per page give 2 remainder 1, so 3 pages; 12 rooms give exactly
        // 2; 0 rooms give 0.
        int nTotalPage = nTotalCount % m_RoomCount == 0 ? nTotalCount / m_RoomCount : nTotalCount / m_RoomCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nTotalPage);
        }
    }

    void Awake()
    {
        if (m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    void OnDestroy()
    {
        if (m_Control != null)
        {
            m_Control.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (m_Control != null)
        {
            m_Control.RequestSearch(this);
        }
    }

    void HideAllRoom()
    {
        // Before the first reply there is no cache, so nothing needs hiding.
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }        
    }
}
