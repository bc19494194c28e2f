/*
 * Wraps the overlapped grid of exchange pages, and shows a loading sprite plus an input-blocking
 * collider while a page is being fetched.
 */
using UnityEngine;

public class MagicArray_ExchangeList :  MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid m_OverLappedGrid;

	[SerializeField]
	private UISprite m_SpriteLoading;

	[SerializeField]
	private BoxCollider m_ColliderBlock;

	bool m_bHasInit;

	bool m_bIsLoading;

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

	/// <summary>
	/// The spinner and the blocking collider always switch together, so input is blocked exactly
	/// while loading shows.
	/// </summary>
	public bool Loading
	{
		set
		{
			m_bIsLoading = value;

			m_SpriteLoading.gameObject.SetActive(m_bIsLoading);

			m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
		}
	}

	/// <summary>
	/// The first call builds the grid with the given page count; later calls only reinitialise the
	/// existing grid.
	/// </summary>
	public void ReinitList(int page)
	{
		if(!m_bHasInit)
		{
			m_bHasInit = true;

			m_OverLappedGrid.InitGrid(page);
		}
		else
		{
			m_OverLappedGrid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_OverLappedGrid.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_OverLappedGrid.RefreshCell();
	}
}
