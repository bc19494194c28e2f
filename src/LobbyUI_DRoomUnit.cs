/*
 * Fills one page of an overlapped, paged grid with room items. On cell creation it clones
 * m_RoomCount items from a prefab into a UISimpleGrid. On select or refresh it asks the lobby
 * control for a search tied to this unit. Results come back through InitRooms (a coroutine) or
 * InitLanternRooms. Each fills the first mShowCount items, clears and hides the rest, stores the
 * page in mCellIndex and reports current and total pages to the parent grid. OnCellShow reveals
 * the filled items, while OnCellHide and OnDestroy end the search.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DRoomUnit : UIOverlappedCell
{
    // 房间数, 每页显示房间数, 一次请求房间数
    [SerializeField]
    private int m_RoomCount = 9;

    [SerializeField]
    private GameObject m_RoomPrefab;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    private int mShowCount = 0; // 页面显示房间数, 可能小于一页
    private LobbyUI_DRoomItem[] mRoomArr; // 一页展示的房间数组

    private LobbyUI_Ctrl mLobbyControl = null;
    private LobbyUI_DRoomList mRoomList = null;

    /// <summary>
    /// Reads mCellIndex, which stays 0 until OnCellShow or one of the Init methods sets it.
    /// </summary>
    public int RoomPage
    {
        get
        {
            return mCellIndex;
        }
    }

    void Awake()
    {
        // Keeping this at least 1 means the total-page division in the Init methods never divides
        // by zero.
        if (m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    void OnDestroy()
    {
        // Ends the search for this unit only if a LobbyUI_Ctrl was found in the parents.
        if (null != mLobbyControl)
        {
            mLobbyControl.DestorySearch(this);
        }
    }

    void CreateRooms()
    {
        // 将之前的房间清空
        if (null != mRoomArr)
        {
            // Old items are destroyed and their slots nulled, but the array is kept and reused, so
            // its length stays what m_RoomCount was on first creation.
            for (int i = 0; i < mRoomArr.Length; i++)
            {
                if (null != mRoomArr[i])
                {
                    Destroy(mRoomArr[i].gameObject);
                    mRoomArr[i] = null;
                }
            }
        }

        // Without a prefab nothing is created and mRoomArr is left as it was.
        if (null != m_RoomPrefab)
        {
            if (null == mRoomArr)
            {
                mRoomArr = new LobbyUI_DRoomItem[m_RoomCount];
            }

            for (int i = 0; i < m_RoomCount; i++)
            {
                GameObject clone = (GameObject)Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation);
                if (null != clone)
                {
                    LobbyUI_DRoomItem roomItem = clone.GetComponent<LobbyUI_DRoomItem>();
                    if (null != roomItem)
                    {
                        m_SimpleGrid.AddItemToGrid(clone, m_Shifting);

                        // With 9 rooms, indices 1, 3, 5 and 7 get the right-side background.
                        if (i % 2 != 0)
                        {
                            roomItem.SetBackgroundToRight(); // 偶数左, 奇数右
                        }

                        // mLobbyControl must already be set, which is why OnCellCreate looks it up
                        // before calling CreateRooms.
                        roomItem.SetControl(mLobbyControl); // 设置房间控制单元

                        mRoomArr[i] = roomItem;
                    }
                    else
                    {
                        // A clone without the item component is discarded, leaving that slot null.
                        Destroy(clone);
                    }
                }
            }
        }
    }

    void RequestInit()
    {
        if (null != mLobbyControl)
        {
            mLobbyControl.RequestSearch(this);
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The passed index is ignored; the page starts at 0 and is set later by OnCellShow or the
        // Init methods.
        mCellIndex = 0;

        // Both lookups walk this object's parents and may give null, so every later use checks
        // them first.
        mLobbyControl = NGUITools.FindInParents<LobbyUI_Ctrl>(gameObject);
        mRoomList = NGUITools.FindInParents<LobbyUI_DRoomList>(gameObject);

        // 创建房间
        CreateRooms();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A select for an index other than the stored one is only logged, and no search is
        // requested.
        if (mCellIndex == nCellIndex)
        {
            if (null != mRoomList)
            {
                mRoomList.Loading = true;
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
        // Resetting the shown count means an OnCellShow before the reply arrives shows no rooms.
        mShowCount = 0;

        // 先清除房间
        for (int i = 0; i < m_RoomCount; i++)
        {
            // Every slot is cleared and hidden before the new request, so old rooms are not left
            // on screen while loading.
            LobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (null != room)
            {
                room.ClearRoom();
            }
            // 去除背景显示
            mRoomArr[i].gameObject.SetActive(false);
        }

        if (mCellIndex == nCellIndex)
        {
            if (null != mRoomList)
            {
                mRoomList.Loading = true;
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
        // 暂时更新index
        mCellIndex = nCellIndex;

        // loading
        if (null != mRoomList)
        {
            // Showing the cell ends the loading state even if no search reply has come yet.
            mRoomList.Loading = false;
        }

        // 显示已初始化漂漂
        int i = 0;
        // Slots below mShowCount were filled by the last Init call; for example, 4 of 9 shows
        // slots 0–3 and hides 4–8.
        for (; i < mShowCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(true);
            mRoomArr[i].ShowRoom();
        }
        for (; i < m_RoomCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(false);
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0; // 复原
        // With the count at 0, a later OnCellShow shows nothing until new data is filled in.
        mShowCount = 0;

        // 关闭搜索
        if (null != mLobbyControl)
        {
            mLobbyControl.DestorySearch(this);
        }

        // 不显示已初始化漂漂
        for (int i = 0; i < m_RoomCount; i++)
        {
            LobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (null != room)
            {
                room.ClearRoom();
            }
            // 去除背景显示
            mRoomArr[i].gameObject.SetActive(false);
        }
    }

    #region Invoke-Function

    /// <summary>
    /// The caller must drive this enumerator. Each item's UpdateRoom enumerator is run to its end,
    /// yielding one frame per step, so items fill one after another.
    /// </summary>
    public System.Collections.IEnumerator InitRooms(int nCurPage, int nTotalCount, List<PrideLor.Client.Network.Lantern.RoomBriefInfo> listRooms)
    {
        // Takes the smaller of slot count and list size: 9 slots and 4 rooms give 4, while 12
        // rooms give 9 and the extra three are dropped.
        mShowCount = (m_RoomCount > listRooms.Count? listRooms.Count : m_RoomCount);

        // loading
        if (null != mRoomList)
        {
            mRoomList.Loading = false;
        }

        int nIndex = 0;
        while(nIndex < mShowCount)
        {
            mRoomArr[nIndex].gameObject.SetActive(true);
            var curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
            if (null != curRoom)
            {
                var enItor = curRoom.UpdateRoom(listRooms[nIndex]);
                while(enItor.MoveNext())
                {
                    yield return null;
                }                
            }

            ++nIndex;
        }

        // 继续清空
        while (nIndex < m_RoomCount)
        {
            var curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
            if (null != curRoom)
            {
                curRoom.ClearRoom();
            }
            mRoomArr[nIndex].gameObject.SetActive(false);

            ++nIndex;
        }
        
        // The page index is taken from the reply and set only after every slot has been filled or
        // cleared.
        mCellIndex = nCurPage;
        // Ceiling division: 19 rooms at 9 per page gives 18/9+1 = 3 pages, and 18 gives 17/9+1 =
        // 2. A total of 0 gives -1/9+1 = 1, since C# integer division truncates toward zero.
        int nTotalPage = (nTotalCount - 1)/m_RoomCount + 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(nCurPage, nTotalPage);
        }
    }

    /// <summary>
    /// Same flow as InitRooms for LanternRoomBriefInfo lists, but each item is updated at once
    /// through UpdateLanternRoom, not over several frames.
    /// </summary>
    public void InitLanternRooms(int curPage, int totalCount, List<PrideLor.Client.Network.Lantern.LanternRoomBriefInfo> listRooms)
    {
        mShowCount = (m_RoomCount > listRooms.Count ? listRooms.Count : m_RoomCount);

        // loading
        if (null != mRoomList)
        {
            mRoomList.Loading = false;
        }

        for (int i = 0; i < mShowCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(true);
            var curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (null != curRoom)
            {
                curRoom.UpdateLanternRoom(listRooms[i]);
            }
        }

        // 继续清空
        for ( int i= mShowCount; i < m_RoomCount; ++i )
        {
            var curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (null != curRoom)
            {
                curRoom.ClearRoom();
            }
            mRoomArr[i].gameObject.SetActive(false);
        }

        mCellIndex = curPage;
        // Same ceiling division as InitRooms: 10 rooms at 9 per page give 9/9+1 = 2 pages.
        int nTotalPage = (totalCount - 1) / m_RoomCount + 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }
    }
    #endregion
}
