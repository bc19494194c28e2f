/*
 * One page cell of the overlapped lobby grid. When it is selected, it turns on the loading
 * indicator and asks the list to request rooms for itself. InitRoomList then fills up to
 * m_RoomCount rows from the item cache, updates the page label, hides the loading indicator and
 * syncs the parent grid to this page and the total page count. RoomPage is the cell index.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Network.DanceGroup;

[RequireComponent (typeof(UISimpleGrid))]
public class DanceGroupFairyLobbyUnit : UIOverlappedCell {

	[SerializeField]
	byte m_RoomCount = 6;

	[SerializeField]
	GameObject m_RoomPrefab;
	[SerializeField]
	UISimpleGrid m_SimpleGrid;
	[SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    DragpanelItemCache<DanceGroupFairyLobbyItem> m_ItemCache;
    DanceGroupFairyLobbyList m_FairyLobbyList;
	int m_nShowCount;


	public uint RoomPage
	{
		get{return (uint)(mCellIndex);}
	}

	public byte RoomCount
	{
		get{return m_RoomCount;}
	}

	#region override

	void Awake()
	{
		// This keeps the rooms-per-page value at least 1, so the page-count division in
		// InitRoomList never divides by zero.
		if (m_RoomCount < 1) {
			m_RoomCount = 1;
		}
	}

	public override void OnCellCreate (UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;

		m_FairyLobbyList = parent.GetComponent<DanceGroupFairyLobbyList> ();
		if (m_FairyLobbyList == null) {
			Debug.LogError ("DanceGroupFairyLobbyUnit.OnCellCreate.Can not find m_FairyLobbyList on parent");
		}

        m_ItemCache = new DragpanelItemCache<DanceGroupFairyLobbyItem>(m_RoomPrefab, m_SimpleGrid, m_Shifting);
	}

	public override void OnCellSelect (int nCellIndex)
	{
		// A request is sent only when the selected index matches the index set by the last
		// OnCellShow.
		if (mCellIndex == nCellIndex) {
			if (m_FairyLobbyList != null) {
				m_FairyLobbyList.ShowLoading (true);
				m_FairyLobbyList.RequestSearch (this);
			}
		} else {
			Debug.LogError ("Overlapped cell select error!");
		}
	}

	public override void OnCellRefresh (int nCellIndex)
	{
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
	}

	public override void OnCellShow (int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (m_FairyLobbyList != null) {
			m_FairyLobbyList.ShowLoading (false);
		}
	}

	public override void OnCellHide ()
	{
		// Hiding clears the index back to 0 and frees all rows for reuse.
		mCellIndex = 0;
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
	}

	#endregion

	#region implement methods

    public void InitRoomList(uint index, uint count, List<FairyRoomBrief> roomList)
    {
        // Up to m_RoomCount briefs are read, e.g. 10 rooms with 6 per page reads 6. Null briefs
        // are skipped but still use up a place.
        m_nShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;

        m_ItemCache.ResetCache();
        for (int i = 0; i < m_nShowCount; i++)
        {
            FairyRoomBrief brief = roomList[i];
            if (brief != null)
            {
                DanceGroupFairyLobbyItem uiItem = m_ItemCache.OccupyItem();
                if (uiItem != null)
                {
                    uiItem.RefreshItem(brief);
                }
            }
        }

		if (m_nShowCount <= 0) {
			m_nShowCount = 1;
		}
        // This is a ceiling division in integers. For example, 13 rooms at 6 per page gives 12/6+1
        // = 3 pages.
        int pageCount = (int)(count-1) / m_RoomCount + 1;
		if (m_FairyLobbyList != null) {
			m_FairyLobbyList.RefreshLabel (index, pageCount);
			m_FairyLobbyList.ShowLoading (false);
		}
		if (mParentGrid != null) {
			// The requested index is treated as the page position when syncing the grid.
			mParentGrid.SyncCell ((int)index, pageCount);
		}
    }

	#endregion
}
