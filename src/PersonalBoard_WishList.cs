/*
 * Wraps the overlapped grid of wish pages and its loading overlay; the Loading setter shows a
 * spinner and an input-blocking collider together.
 */
using UnityEngine;

public class PersonalBoard_WishList : MonoBehaviour 
{
    [SerializeField] private UIOverlappedGrid m_GridWish = null;
    [SerializeField] private UISprite m_SpriteLoading = null;
    [SerializeField] private BoxCollider m_ColliderBlock = null;

    private bool m_bHasInit = false;
    private bool m_bIsLoading = false;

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

    /// <summary>
    /// The first call builds the grid at the given page; later calls reinitialize it and ignore
    /// page.
    /// </summary>
    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridWish.InitGrid(page);
        }
        else
        {
            m_GridWish.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GridWish.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GridWish.RefreshCell();
    }
}
