/*
 * Wraps the hot-list grid and its loading overlay. HasInit records whether the grid was built, so
 * the controller can reshow it rather than rebuild it.
 */
using UnityEngine;

public class LiveRoomDancerHotList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;

    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    bool m_bHasInit;

    bool m_bLoading = false;

    public bool HasInit
    {
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
	}

    public bool Loading
    {
        // The spinner and the block collider are switched on and off together with the flag.
        set
        {
            m_bLoading = value;

            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    public void ReinitList(int nPage)
    {
        // Marks the list as built so later shows call ShowList instead.
        m_bHasInit = true;
        m_Grid.InitGrid(nPage);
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
