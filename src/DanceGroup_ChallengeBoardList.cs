/*
 * Wraps the overlapped rank grid with a loading flag that switches a spinner and a blocking
 * collider together, and builds the grid on the first ReinitList call.
 */
using UnityEngine;

public class DanceGroup_ChallengeBoardList : MonoBehaviour
{
	#region ui control

	[SerializeField] private UIOverlappedGrid	m_RankGrid;
	
	[SerializeField] private UISprite			m_SpriteLoading;

	[SerializeField] private BoxCollider		m_ColliderBlock;

	#endregion

	#region local value

	private bool m_bHasInit;

	private bool m_bIsLoading;

	#endregion

	#region public function

	public bool HasInit
	{
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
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

			// The page count is used only on this first build; later calls re-initialise the grid
			// and ignore it.
			m_RankGrid.InitGrid(page);
		}
		else
		{
			m_RankGrid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_RankGrid.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_RankGrid.RefreshCell();
	}

	#endregion
}
