/*
 * Wraps the lobby room grid and refreshes the current page on a timer. Setting Loading toggles the
 * spinner and the input-blocking collider, and turning it off starts a 30-second timer after which
 * Update refreshes the grid once.
 */
using UnityEngine;

/// <summary>
/// 歌单游戏房间列表
/// </summary>
public class LobbyUI_DRoomList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_RoomGrid;

	[SerializeField] UISprite m_LoadingAni;

	[SerializeField] BoxCollider m_LoadingBlock;

	bool m_bHasInit = false;

	public bool HasInit
	{
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
	}

	bool m_bLoading;

	public bool Loading
	{
		set 
		{ 
			m_bLoading = value;
			if(!m_bLoading)
			{
				m_RefreshTime = 30.0f;
			}
			m_LoadingAni.gameObject.SetActive(m_bLoading);
			m_LoadingBlock.gameObject.SetActive(m_bLoading);
		}
	}

	/// <summary>
	/// Starts at 0, so no automatic refresh happens until Loading is first set to false.
	/// </summary>
	float m_RefreshTime = 0.0f;

	void Update()
	{
		if (m_RefreshTime > 0.0f)
		{
			m_RefreshTime -= Time.deltaTime;
			if (m_RefreshTime <= 0.0f)
			{
				RefreshCurrent();
			}
		}		
	}

	public void ReinitList(int nPage)
	{
		m_bHasInit = true;
		m_RoomGrid.InitGrid(nPage);
	}

	public void ShowList()
	{
		m_RoomGrid.ShowGrid();
	}

    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    }   
}
