/*
 * Wraps the overlapped grid of praise pages. The first ReinitList passes its argument to InitGrid
 * and later calls only re-initialise the grid. The Loading setter shows or hides the spinner and
 * the collider object together.
 */
using UnityEngine;

public class DanceGroup_CeremonyPraiseList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_GridPraise = null;

    [SerializeField]
    private UISprite m_SpriteLoading = null;

    [SerializeField]
    private BoxCollider m_ColliderBlock = null;

    private bool m_bHasInit = false;

    private bool m_bIsLoading = false;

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
        // The HasInit setter can reset this flag so that the next call runs InitGrid again.
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridPraise.InitGrid(page);
        }
        else
        {
            m_GridPraise.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GridPraise.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GridPraise.RefreshCell();
    }
}
