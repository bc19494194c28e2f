/*
 * Hosts the overlapped grid of limited-edition pages and covers it with a loading animation and an
 * input-blocking collider while a page loads. Once loading ends in the ShowTime state, a 30 second
 * countdown in Update refreshes the current cell. That refresh sets Loading true again, which
 * stops the timer until the page's results arrive.
 */
using UnityEngine;


public class MallSpecialUI_LimitedEditionList : MonoBehaviour {
    [SerializeField]
    private UIOverlappedGrid m_LimitedEditionGrid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    private bool m_HasInit = false;
    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    private bool m_Loading = false;
    public bool Loading 
    {
        // Setting false starts a 30 second countdown only when the state is ShowTime; setting true
        // or any other state stops the timer, so no refresh fires mid-load.
        set
        {
            m_Loading = value;
            if (!m_Loading && PrideLor.Client.Logic.Mall.MallSpecialData.m_LimitedEditionState == (int)PrideLor.Client.Logic.Mall.MallSpecialOpenState.ShowTime)
                m_RefreshTime = 30f;
            else
                m_RefreshTime = 0f;
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }
    /// <summary>
    /// Starts at 30, so a countdown runs from the first frame even before Loading is ever set.
    /// </summary>
    private float m_RefreshTime = 30f;

    void Update()
    {
        if(m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;
            // Fires once, on the frame the timer crosses zero; the timer then stays at or below
            // zero until Loading is next set false in ShowTime.
            if (m_RefreshTime <= 0)
                RefreshCurrent();
        }
    }

    public void ReinitList(int nPage)
    {
        // Only the first call uses nPage, passing it to InitGrid; later calls reinitialize the
        // existing grid and ignore it.
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_LimitedEditionGrid.InitGrid(nPage);
        }
        else
        {
            m_LimitedEditionGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_LimitedEditionGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_LimitedEditionGrid.RefreshCell();
    }
}
