/*
 * Pages the catwalk ranking. It computes the range of ranks for the current page from the item
 * count on CatWalkMainUI_Rank. If every rank in that range is cached in CatWalkRankData, it has
 * the current unit build the rows; otherwise it requests the whole page from the server and shows
 * the loading object. When the reply arrives, CatWalkMainUI_Rank calls RefreshList again, and this
 * time the cached data is found.
 */
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猫步排行-列表功能控制
/// </summary>
public class CatWalkMainUI_RankList : MonoBehaviour
{
    #region Member

    /// <summary>
    /// 网格
    /// </summary>
    [SerializeField]
    private UIOverlappedGrid m_Grid;

    /// <summary>
    /// 加载物体
    /// </summary>
    [SerializeField]
    private GameObject m_LoadingObj;

    /// <summary>
    /// 控制脚本
    /// </summary>
    [SerializeField]
    private CatWalkMainUI_Rank m_Control;

    // 变量
    private bool m_hasInit = false;
    /// <summary>
    /// Zero-based page index; CatWalkMainUI_Rank opens the list at page 0, and ChangeCurUnit takes
    /// it from the unit.
    /// </summary>
    private int m_nCurPage;
    /// <summary>
    /// The unit that builds the rows for the shown page; set only by ChangeCurUnit.
    /// </summary>
    private CatWalkMainUI_RankUnit m_curUnit;
    #endregion

    #region Property

    /// <summary>
    /// 当前页数
    /// </summary>
    public int CurPage
    {
        get
        {
            return m_nCurPage;
        }
    }

    /// <summary>
    /// 是否正在加载中
    /// </summary>
    public bool Loading
    {
        // Write-only; the value only toggles the loading object, when one is assigned.
        set
        {
            if (m_LoadingObj != null)
            {
                m_LoadingObj.SetActive(value);
            }
        }
    }

    #endregion

    #region Event Function
    void Start()
    {
        Loading = false;
    }
    #endregion

    #region Action

    /// <summary>
    /// Sets the page and rebuilds the grid; this method requests no data itself.
    /// </summary>
    public void InitRankList(int nPage)
    {
        m_nCurPage = nPage;

        ReinitList();
    }

    public void ReleaseRankList()
    {
        if (m_curUnit != null)
        {
            m_curUnit.HideAllItem();
        }
    }

    /// <summary>
    /// Hides the old unit's rows, then adopts the new unit and that unit's page before refreshing.
    /// </summary>
    public void ChangeCurUnit(CatWalkMainUI_RankUnit replayUnit)
    {
        if (m_curUnit != null)
        {
            m_curUnit.HideAllItem();
        }
        m_curUnit = replayUnit;
        m_nCurPage = m_curUnit.CurPage;
        RefreshList();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void RefreshList()
    {
        List<ushort> showRankList = new List<ushort>();
        List<ushort> needRequestRankList = new List<ushort>();

        // Ranks are one-based and the end of the range is exclusive. For example, page 1 with
        // ItemCount 10 gives ranks 11 to 20; if MaxRankCount is 15, the end is clamped to 16,
        // giving ranks 11 to 15.
        int nStartRank = m_nCurPage * m_Control.ItemCount + 1;
        int nEndRank = nStartRank + m_Control.ItemCount;
        // When MaxRankCount is 0 the total is unknown, so no clamp is applied.
        if (CatWalkRankData.MaxRankCount != 0 && nEndRank > CatWalkRankData.MaxRankCount + 1)
        {
            nEndRank = (int)CatWalkRankData.MaxRankCount + 1;
        }
        for (int i = nStartRank; i < nEndRank; i += 1)
        {
            if (CatWalkRankData.CheckHasRankInfo((ushort)i))
            {
                showRankList.Add((ushort)i);
            }
            else
            {
                needRequestRankList.Add((ushort)i);
            }
        }

        // 如果有需要请求的
        if (needRequestRankList.Count != 0)
        {
            // A single missing rank causes the whole page to be requested, using the page index
            // and the page size.
            Loading = true;
            GameMsg_C2S_TShow_GetRankList request = new GameMsg_C2S_TShow_GetRankList();
            request.m_nPage = (uint)m_nCurPage;
            request.m_nCount = (uint)m_Control.ItemCount;
            NetworkMgr.SendMsg(request);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_GetRankListRes);
        }
        else
        {
            // 创建需要的item
            m_curUnit.CreateItems(showRankList, m_nCurPage, m_Control.MaxPage);
            // This branch needs m_curUnit to have been set by ChangeCurUnit.
            Loading = false;
        }
    }

    /// <summary>
    /// 初始化舞团列表
    /// </summary>
    public void ReinitList()
    {
        if (!m_hasInit)
        {
            // The first call builds the grid with the argument 2; later calls only reinitialise
            // it.
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
    #endregion
}
