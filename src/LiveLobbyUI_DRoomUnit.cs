/*
 * One page of the live lobby room list, shown as a cell of an overlapped grid, with a fixed number
 * of room item slots. When the cell is created it finds the lobby controller and room list in its
 * parents and instantiates the slots into its simple grid. Selecting or refreshing the cell marks
 * the list as loading and sends a search request to the controller, passing this unit. InitRooms
 * fills the slots from a list of room summaries and tells the parent grid the current page and
 * page count. Hiding the cell cancels the search and clears and hides every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Role;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveLobbyUI_DRoomUnit : UIOverlappedCell
{
	[SerializeField]
	private GameObject m_RoomPrefab;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;
	[SerializeField]
	private int m_RoomCount = 6;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	public int RoomPage
	{
		get { return mCellIndex; }
	}

	private int mShowCount;
	private LiveLobbyUI_DRoomItem[] mRoomArr;

	private LiveLobbyUI_Ctrl mLobbyControl;
	private LiveLobbyUI_DRoomList mRoomList;

	/// <summary>
	/// Clamps the slot count to at least 1, which the page count in InitRooms divides by.
	/// </summary>
	private void Awake()
	{
		if (m_RoomCount < 1)
		{
			m_RoomCount = 1;
		}
	}

	private void OnDestroy()
	{
		if (mLobbyControl != null)
		{
			mLobbyControl.DestorySearch(this);
		}
	}

	#region 自有方法

	/// <summary>
	/// Destroys any existing slot objects, then reuses the array (it is only allocated when null)
	/// and fills it with new prefab instances added to the grid with the shifting offset. An
	/// instance without a LiveLobbyUI_DRoomItem is destroyed and its slot stays null.
	/// </summary>
	void CreateRooms()
	{
		if (mRoomArr != null)
		{
			for (int i = 0; i < mRoomArr.Length; i++)
			{
				if (mRoomArr[i] != null)
				{
					Destroy(mRoomArr[i].gameObject);
					mRoomArr[i] = null;
				}
			}
		}

		if (m_RoomPrefab != null)
		{
			if (mRoomArr == null)
			{
				mRoomArr = new LiveLobbyUI_DRoomItem[m_RoomCount];
			}

			for (int i = 0; i < m_RoomCount; i++)
			{
				GameObject instObj = (GameObject)Object.Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation);
				if (instObj != null)
				{
					LiveLobbyUI_DRoomItem room = instObj.GetComponent<LiveLobbyUI_DRoomItem>();
					if (room != null)
					{
						m_SimpleGrid.AddItemToGrid(instObj, m_Shifting);
						room.SetControl(mLobbyControl);
						mRoomArr[i] = room;
					}
					else
					{
						GameObject.Destroy(instObj);
					}
				}
			}
		}
	}

	void RequestInit()
	{
		if (mLobbyControl != null)
		{
			mLobbyControl.RequestSearch(this);
		}
	}

	#endregion

	#region UIOverlappedCell 方法实现

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The cell index starts at 0 whatever index is passed; it changes only through OnCellShow
		// or InitRooms.
		mCellIndex = 0;

		mLobbyControl = NGUITools.FindInParents<LiveLobbyUI_Ctrl>(gameObject);
		mRoomList = NGUITools.FindInParents<LiveLobbyUI_DRoomList>(gameObject);
		CreateRooms();
	}

	public override void OnCellSelect(int nCellIndex)
	{
		// The request is only sent when the selected index matches the page this cell holds;
		// otherwise it just logs an error.
		if (mCellIndex == nCellIndex)
		{
			if (mRoomList != null)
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
		// Resetting the show count means a later OnCellShow hides all slots until InitRooms runs
		// again.
		mShowCount = 0;
		for (int i = 0; i < m_RoomCount; i++)
		{
			LiveLobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
			if (room != null)
			{
				room.ClearRoom();
			}
			mRoomArr[i].gameObject.SetActive(false);
		}

		if (mCellIndex == nCellIndex)
		{
			if (mRoomList != null)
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

	/// <summary>
	/// Re-shows the first mShowCount slots from the last InitRooms and hides the rest, without
	/// requesting new data.
	/// </summary>
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (mRoomList != null)
		{
			mRoomList.Loading = false;
		}
		int i = 0;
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

	/// <summary>
	/// Also clears the show count and cell index, so the cell holds nothing until it is selected
	/// again.
	/// </summary>
	public override void OnCellHide()
	{
		mCellIndex = 0;
		mShowCount = 0;
		if (mLobbyControl != null)
		{
			mLobbyControl.DestorySearch(this);
		}
		for (int i = 0; i < m_RoomCount; i++)
		{
			LiveLobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
			if (room != null)
			{
				room.ClearRoom();
			}
			mRoomArr[i].gameObject.SetActive(false);
		}
	}

	#endregion

	public void InitRooms(int nCurPage, int nTotalCount, List<LiveRoomBriefInfo> listRooms)
	{
		// Shows the smaller of the slot count and the list length; with 6 slots and 4 rooms, 4 are
		// filled and the last 2 are cleared and hidden.
		mShowCount = (m_RoomCount > listRooms.Count) ? (listRooms.Count) : (m_RoomCount);

		if (mRoomList != null)
		{
			mRoomList.Loading = false;
		}

		int i = 0;
		for (; i < mShowCount; i++)
		{
			mRoomArr[i].gameObject.SetActive(true);
			LiveLobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
			if (room != null)
			{
				room.UpdateRoom(listRooms[i]);
			}
		}
		for (; i < m_RoomCount; i++)
		{
			LiveLobbyUI_DRoomItem room = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
			if (room != null)
			{
				room.ClearRoom();
			}
			mRoomArr[i].gameObject.SetActive(false);
		}

		mCellIndex = nCurPage;
		// Ceiling division of the total by the slot count: 13 rooms with 6 slots gives 12/6+1 = 3
		// pages, 12 rooms gives 11/6+1 = 2, and 0 rooms gives -1/6+1 = 1, since integer division
		// truncates toward zero.
		int pages = (nTotalCount - 1) / m_RoomCount + 1;
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, pages);
		}
	}
}
