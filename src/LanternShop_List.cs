/*
 * Wraps a UIOverlappedGrid. The first ReinitList builds the grid with the given page count, and
 * later calls, like RefreshCurrent, re-initialise it. Loading shows a spinner and a blocking
 * collider together.
 */
using UnityEngine;
using PrideLor.Client.Logic.Mall;

public class LanternShop_List : MonoBehaviour
{
    public bool HasInit
    {
        get { return m_bHasInit; }
        // Setting this back to false makes the next ReinitList call InitGrid again.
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

    [SerializeField]
    private UIOverlappedGrid m_OverLappedGrid;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    private bool m_bHasInit = false;
    private bool m_bIsLoading = false;

    public void ReinitList(int page)
    {
        if (!m_bHasInit)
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
        m_OverLappedGrid.ReInitGrid();
    }
}
