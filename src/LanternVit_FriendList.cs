/*
 * Wraps the overlapped grid of friend pages. ReinitList builds the grid with the page count on its
 * first call and only reinitializes it afterwards. ShowList and RefreshCurrent forward to the
 * grid, and IsLoading toggles the loading animation.
 */
using UnityEngine;


public class LanternVit_FriendList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;

    [SerializeField]
    private GameObject m_LoadingAni;

    /// <summary>
    /// 水晶塔赠送生命力List
    /// </summary>
    [SerializeField]
    private LanternVit_FriendGrid m_VitFriendGrid;

    /// <summary>
    /// Set by the first ReinitList so that InitGrid runs once per instance.
    /// </summary>
    private bool m_HasInit;

    public bool IsLoading
    {
        set
        {
            this.m_LoadingAni.SetActive(value);
        }
    }

    public LanternVit_FriendGrid VitFriendGrid
    {
        get
        {
            return this.m_VitFriendGrid;
        }
    }
    /// <summary>
    /// 初始化好友列表
    /// </summary>
    /// <param name="nPage"></param>
    public void ReinitList(int nPage)
    {
        if (!this.m_HasInit)
        {
            this.m_Grid.InitGrid(nPage);
            this.m_HasInit = true;
        }
        else
        {
            this.m_Grid.ReInitGrid();
        }
    }

    /// <summary>
    /// 显示好友列表
    /// </summary>
    public void ShowList()
    {
        this.m_Grid.ShowGrid();
    }

    /// <summary>
    /// 刷新当前item
    /// </summary>
    public void RefreshCurrent()
    {
        this.m_Grid.RefreshCell();
    }

}
