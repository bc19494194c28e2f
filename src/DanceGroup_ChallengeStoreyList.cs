/*
 * Wraps the paged storey grid and a loading state. The state shows a spinner and enables a
 * blocking collider together.
 */
using UnityEngine;

public class DanceGroup_ChallengeStoreyList : MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid m_StoreyGrid;

	[SerializeField]
	private UISprite m_SpriteLoading;

	[SerializeField]
	private BoxCollider m_ColliderBlock;

	private bool m_bHasInit;

	private bool m_bIsLoading;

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
		// Only the first call passes the page count. Later calls rebuild the grid with the setup
		// it already has.
		if (!m_bHasInit)
		{
			m_bHasInit = true;
			m_StoreyGrid.InitGrid(page);
		}
		else
		{
			m_StoreyGrid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_StoreyGrid.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_StoreyGrid.RefreshCell();
	}
}
