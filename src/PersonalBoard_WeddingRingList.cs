/*
 * Wraps the ring grid. The first ReinitList calls InitGrid with the cell count and later calls use
 * ReInitGrid. Loading turns the spinner and the input-blocking collider on and off together.
 */
using UnityEngine;

public class PersonalBoard_WeddingRingList : MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid m_GridRing = null;

	[SerializeField]
	private UISprite m_SpriteLoading = null;
	
	[SerializeField]
	private BoxCollider m_ColliderBlock=null;
	
	private bool m_bHasInit = false;

	private bool m_bIsLoading = false;
	
	#region Public Methods
	public bool HasInit
	{
		get
		{
			return m_bHasInit;
		}
		set
		{
			m_bHasInit = value;
		}
	}

	public bool Loading
	{
		set
		{
			m_bIsLoading = value;
			m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
			m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
		}
	}
	
	public void ReinitList(int page)
	{
		if (!m_bHasInit)
		{
			m_bHasInit = true;
			m_GridRing.InitGrid(page);
		}
		else
		{
			m_GridRing.ReInitGrid(); 
		}
	}
	public void ShowList()
	{
		m_GridRing.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_GridRing.RefreshCell();
	}
	#endregion
}
