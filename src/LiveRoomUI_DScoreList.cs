/*
 * Wraps the score grid with a loading overlay and a timed refresh. Each time loading ends, a
 * 30-second countdown starts. When it runs out, the grid is asked to refresh its current cell.
 */
using UnityEngine;

public class LiveRoomUI_DScoreList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_RoomGrid;

    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    bool m_bHasInit;

    bool m_bLoading = false;

    /// <summary>
    /// Seconds left until the timed refresh; 0 or less means none is pending, which is also the
    /// starting state.
    /// </summary>
    float m_RefreshTime;

    public bool HasInit
	{
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
	}

    public bool Loading
    {
        set
        {
            m_bLoading = value;

            // Only ending a load restarts the countdown; setting Loading to true leaves a running
            // countdown as it is.
            if (!m_bLoading)
            {
                m_RefreshTime = 30;
            }

            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    void Update()
    {
        // Fires once per countdown: after it drops to 0 or below, Update does nothing until
        // Loading is cleared again. At 60 frames per second, that is about 1800 frames after a
        // load ends.
        if (m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;

            if (m_RefreshTime <= 0)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
        // Marks the list as built so later shows call ShowList.
        m_bHasInit = true;
        m_RoomGrid.InitGrid(nPage);
    }

	public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    } 
}
