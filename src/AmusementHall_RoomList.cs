/*
 * Shows the paged room grid and its loading state, and refreshes the current page on a timer.
 * Setting Loading to false restarts a 30-second countdown. When Update brings it to zero, the
 * current cell is refreshed once, and the next false starts the countdown again.
 */
using UnityEngine;
using PrideLor.Client.Network.Amusement;

public class AmusementHall_RoomList : MonoBehaviour
{
    [SerializeField] UIOverlappedGrid m_RoomGrid;
    [SerializeField] UISprite m_LoadingAni;
    [SerializeField] BoxCollider m_LoadingBlock;

    bool m_HasInit = false;
    bool m_Loading = false;
    float m_RefreshTime = 0f;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    public bool Loading
    {
        // Setting true shows the spinner and the blocking collider object, and it does not stop a
        // countdown already running.
        set 
        {
            m_Loading = value;
            if (!m_Loading)
            {
                //数据加载完毕，重置刷新时间
                m_RefreshTime = 30f;
            }
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    void Update()
    {
        if (m_RefreshTime > 0f)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0f)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
        m_HasInit = true;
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
