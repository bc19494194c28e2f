/*
 * Wraps the overlapped grid that holds the ranking cells, and shows a loading sprite plus a
 * blocking collider while a page is being fetched.
 */
using UnityEngine;

public class LanternBoardList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_RankGrid;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    private bool m_bHasInit;
    private bool m_bIsLoading;

    // init:并且只能被调用一次
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    // store loading info
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            // Both follow the one flag, so input is blocked exactly while the loading sprite
            // shows.
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    public void ReinitList(int page)
    {
        // Later calls ignore the page argument and reuse the existing grid.
        if (!m_bHasInit)
        {
            m_bHasInit = true;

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
}
