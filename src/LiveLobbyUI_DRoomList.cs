/*
 * Wraps the room grid. HasInit records whether the grid has been built. Setting Loading to false
 * arms a 30-second countdown, and Update refreshes the current cell when it runs out; only another
 * false Loading arms it again. Loading also shows or hides the spinner and the input blocker.
 */
using UnityEngine;

/*****************
 * 
 * 
 * 房间列表
 * 
 * *****************/

public class LiveLobbyUI_DRoomList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_RoomGrid;//动态列表

    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    bool m_bHasInit = false;
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    bool m_bLoading = false;
    public bool Loading
    {
        set
        {
            m_bLoading = value;
            if(!m_bLoading)
            {
                // The countdown is in seconds, because Update subtracts Time.deltaTime.
                m_RefreshTime = 30f;
            }
            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    float m_RefreshTime = 0f;
    void Update()
    {
        if(m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;
            if(m_RefreshTime <= 0)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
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
