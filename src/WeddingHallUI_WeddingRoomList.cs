/*
 * Wraps the overlapped room grid with a loading overlay and an automatic refresh. While Loading is
 * true, a spinner and a blocking collider are shown. Each time Loading is set to false, a
 * 30-second countdown starts. When the countdown runs out, Update calls RefreshCurrent once to
 * refresh the grid's current cell.
 */
using UnityEngine;

public class WeddingHallUI_WeddingRoomList : MonoBehaviour
{
	[SerializeField]
    private UIOverlappedGrid m_RoomGrid = null;
    [SerializeField]
    private UISprite m_LoadingAni = null;
    [SerializeField]
    private BoxCollider m_LoadingBlock = null;

    private bool m_HasInit = false;
    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }
    private bool m_Loading = false;
    public bool Loading
    {
        set
        {
            m_Loading = value;
            if (!m_Loading)
            {
                m_RefreshTime = 30f;       // 加载完毕开始30s倒计时
            }
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    private float m_RefreshTime = 0;    // 刷新倒计时

    /// <summary>
    /// The countdown starts at 0, so nothing refreshes until Loading is first set to false. After
    /// it fires, it stays at or below 0 until the next Loading = false restarts it.
    /// </summary>
    void Update()
    {
        if (m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0)
            {
                RefreshCurrent();                           // 刷新当前界面
            }
        }
    }

    // 重新生成列表
    public void ReinitList(int nPage)
    {
        m_HasInit = true;
        m_RoomGrid.InitGrid(nPage);
    }

    // 显示列表
    public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    // 刷新当前界面（刷新窗口）
    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    }
}
