/*
 * Wraps the overlapped grid that pages through bag items and the loading overlay above it.
 * ReinitList builds the grid with the page count on its first call and afterwards only
 * reinitializes it, ignoring the argument. The write-only Loading flag shows or hides the spinner
 * and the blocking collider together.
 */
using UnityEngine;

public class ItemBag_ItemList : MonoBehaviour 
{
	#region SerializeField
	[SerializeField] private UIOverlappedGrid m_Grid;
	[SerializeField] private UISprite m_LoadingAni;
	[SerializeField] private BoxCollider m_LoadingBlock;
	[SerializeField] private ArrangeAni m_ArrangeAni;
	#endregion

	private bool m_HasInit;
	private bool m_Loading;
	public bool HasInit
	{
		set
		{
			m_HasInit = value;
		}
		get
		{
			return m_HasInit;
		}
	}

	public bool Loading
	{
		set
		{
			m_Loading = value;
			m_LoadingAni.gameObject.SetActive(m_Loading);
			m_LoadingBlock.gameObject.SetActive(m_Loading);
		}
	}

	public ArrangeAni ArrangeAnimation
	{
		get
		{
			return m_ArrangeAni;
		}
	}

	public void ReinitList(int nPage)
	{
		if(!m_HasInit)
		{
			m_HasInit = true;
			m_Grid.InitGrid(nPage);
		}
		else
		{
			m_Grid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_Grid.ShowGrid();
	}
	
	public void RefreshCurrent()
	{
		m_Grid.RefreshCell();
	}
}
