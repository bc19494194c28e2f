/*
 * One page cell of the overlapped room grid, holding up to m_RoomCount room slots taken from a
 * reusable pool. When the grid selects or refreshes the cell, it turns on the list's loading
 * overlay and asks the wedding control for the page through RequestSearch. InitRooms then receives
 * the page data, fills the slots and tells the parent grid the current page and the total page
 * count. Hiding or destroying the cell calls DestorySearch with this cell, and hiding also empties
 * every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;

public class WeddingHallUI_WeddingRoomUnit : UIOverlappedCell
{
	[SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private GameObject m_LeftRoomPrefab = null;
    [SerializeField]
    private GameObject m_RightRoomPrefab = null;

    [SerializeField]
    private int m_RoomCount = 6;             // 单元拥有房间数
    public int RoomPage
    {
        get { return this.mCellIndex; }
    }
    public int RoomCount
    {
        get { return m_RoomCount; }
    }

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private int m_ShowCount = 0;                // 应该显示房间数
    /// <summary>
    /// Slots below this index are in use on the current page. Slots at or above it are free for
    /// OccupyRoom to hand out, or for HideAllRoom to clear.
    /// </summary>
    private int m_OccupyCount = 0;              // 已经占用房间数
    private List<WeddingHallUI_WeddingRoomItem> m_Rooms = new List<WeddingHallUI_WeddingRoomItem>();

    private WeddingHallUI_Wedding m_Wedding = null;
    private WeddingHallUI_WeddingRoomList m_RoomList = null;
	
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex) 
    {
		mParentGrid = parent;
		mCellIndex = 0;
        m_Wedding = NGUITools.FindInParents<WeddingHallUI_Wedding>(gameObject);
        m_RoomList = NGUITools.FindInParents<WeddingHallUI_WeddingRoomList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex) 
    {
		// Acts only when the grid's index matches the one this cell holds; on a mismatch it logs
		// the error and sends no request.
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
        if (m_Wedding != null)
        {
            m_Wedding.DestorySearch(this);
        }
		
        RecycleOccupy();
        HideAllRoom();
	}

    void Awake()
    {
        // Clamping to 1 keeps the modulo and the division in InitRooms from dividing by zero.
        if (m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    void OnDestroy() 
    {
        if (m_Wedding != null)
        {
            m_Wedding.DestorySearch(this);
        }
    }

    // 请求数据
    private void RequestInit()
    {
        if (m_Wedding != null)
        {
            m_Wedding.RequestSearch(this);
        }
    }

    // 隐藏所有房间
    private void HideAllRoom()
    {
        // Starts at m_OccupyCount, so RecycleOccupy must run first when every slot is to be
        // cleared, as OnCellHide and InitRooms do.
        for (int n = m_OccupyCount; n < m_Rooms.Count; ++n)
        {
            m_Rooms[n].ClearRoom();
            m_Rooms[n].gameObject.SetActive(false);
        }
    }

    // 回收占用
    void RecycleOccupy()
    {
        m_OccupyCount = 0;
    }

	// 占用房间
	WeddingHallUI_WeddingRoomItem OccupyRoom(GameObject m_RoomPrefab)
    {
		if (m_RoomPrefab == null) 
        {
            Debug.LogError("prefab for wedding room can not be null");
            return null;
        }

		WeddingHallUI_WeddingRoomItem roomItem = null;
		// Free pooled slots are reused in order, and a new instance is made only when all are
		// taken. If the prefab lacks a WeddingHallUI_WeddingRoomItem, the instance is destroyed
		// and null is returned, leaving the count unchanged.
		if (m_OccupyCount < m_Rooms.Count) 
        {
			roomItem = m_Rooms[m_OccupyCount];
			roomItem.gameObject.SetActive(true);
			m_OccupyCount++;
		} 
        else
        {
			GameObject roomObj = Instantiate(m_RoomPrefab, 
			                                 m_RoomPrefab.transform.position,
			                                 m_RoomPrefab.transform.rotation) as GameObject;
			if (roomObj != null)
            {
				roomItem = roomObj.GetComponent<WeddingHallUI_WeddingRoomItem>();
				if (roomItem != null)
                {
					m_SimpleGrid.AddItemToGrid(roomObj, m_Shifting);
					roomItem.SetButtonTarget(m_Wedding);
					m_Rooms.Add(roomItem);
					m_OccupyCount++;
				}
                else
                {
					Destroy(roomObj);
				}
			}
		}

		return roomItem;
	}

	public void InitRooms(int nCurPage, int nTotalCount, List<WeddingRoomBriefInfo> roomList)
    {
        if (m_RoomList != null)
        {
            m_RoomList.Loading = false;
        }
        RecycleOccupy();
        HideAllRoom();

        // Shows the smaller of m_RoomCount and the list size, so extra entries are ignored;
        // roomList must not be null. Even positions use the left prefab and odd positions the
        // right. A reused slot at position n came from the matching prefab as long as every
        // earlier occupation succeeded.
        m_ShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
        for (int n = 0; n < m_ShowCount; ++n)
        {
            WeddingHallUI_WeddingRoomItem roomItem = null;
            if (n % 2 == 0)
            {
                roomItem = OccupyRoom(m_LeftRoomPrefab);
            }
            else
            {
                roomItem = OccupyRoom(m_RightRoomPrefab);
            }
            
            if (roomItem != null)
            {
                roomItem.UpdateRoom(roomList[n]);
            }
        }

        mCellIndex = nCurPage;
        // Rounds the page count up. With 6 rooms per page, 13 rooms give 2 plus 1 for the
        // remainder, so 3 pages, while 12 rooms give exactly 2.
        int nTotalPage = nTotalCount % m_RoomCount == 0 ? nTotalCount / m_RoomCount : nTotalCount / m_RoomCount + 1;
		if (mParentGrid != null)
        {
			mParentGrid.SyncCell(nCurPage, nTotalPage);
		}
	}
}
