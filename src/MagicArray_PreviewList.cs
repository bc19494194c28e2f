/*
 * Wraps the bottom list's overlapped grid; the control reinitialises and pages it, and its cells
 * set IsLoading.
 */
using UnityEngine;

public class MagicArray_PreviewList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid    m_OverLappedGrid;
    [SerializeField]
    private UISprite            m_SpriteLoading;
    [SerializeField]
    private BoxCollider         m_ColliderBlock;

    private bool m_bHasInit;
    private bool m_bIsLoading;

    public bool HasInit
    {
        get{ return m_bHasInit; }
        set{ m_bHasInit = value; }
    }

    /// <summary>
    /// Switches the loading sprite and the block collider on or off together while a page loads.
    /// </summary>
    public bool IsLoading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// The first call builds the grid with the given page count; later calls ignore page and
    /// reinitialise the existing grid.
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

    public void ShowPrevious()
    {
        m_OverLappedGrid.ShowPreviouse();
    }

    public void ShowNext()
    {
        m_OverLappedGrid.ShowNext();
    }
}
