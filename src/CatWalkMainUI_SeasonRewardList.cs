/*
 * Owns the paged reward grid and decides which slice of reward data the current cell shows.
 * InitRewardList stores the page and the tab, then initialises or re-initialises the grid. When a
 * cell reports itself through ChangeCurUnit, its page becomes the current one. RefreshList then
 * fetches that page's rewards for the tab and hands them to the cell, together with the page count
 * from the reward screen.
 */
using UnityEngine;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatWalk;
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// CatWalk 活动 -> 变身奖励界面 -> 滚动列表
/// </summary>
public class CatWalkMainUI_SeasonRewardList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid = null;

    [SerializeField]
    private GameObject m_LoadingObj = null;

    [SerializeField]
    private CatWalkMainUI_Reward m_Control = null;      //控制界面

    private bool m_hasInit = false;

    private CatWalkRewardTabType m_tabType;
    private CatWalkMainUI_SeasonRewardUnit m_curUnit = null;  //当前列表单元
    private int m_nCurPage = 0;//当前列表页码

    /// <summary>
    /// Write-only: it toggles the loading indicator when one is assigned, and Start hides it.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingObj != null)
            {
                m_LoadingObj.SetActive(value);
            }
        }
    }

    public CatWalkRewardTabType TabType { get { return m_tabType; } }
    public int CurPage { get { return m_nCurPage; } }

    void Start()
    {
        Loading = false;
    }

    /// <summary>
    /// 重新初始化列表
    /// </summary>
    /// <param name="nPage">当前页码</param>
    /// <param name="tabType">奖励列表类型</param>
    public void InitRewardList(int nPage, CatWalkRewardTabType tabType)
    {
        m_nCurPage = nPage;
        m_tabType = tabType;
        this.ReinitList();
    }

    /// <summary>
    /// 修改当前列表的单元
    /// </summary>
    /// <param name="replayUnit"></param>
    public void ChangeCurUnit(CatWalkMainUI_SeasonRewardUnit replayUnit)
    {
        m_curUnit = replayUnit;
        // The page is taken from the cell, replacing whatever InitRewardList stored.
        m_nCurPage = m_curUnit.CurPage;
        this.RefreshList();
    }

    public void RefreshList()
    {
        // The page's start offset: page 2 at 5 rows per page starts at reward 10 and asks for 5
        // rewards.
        int nTotalNum = m_nCurPage * m_Control.ItemCount;

        List<CatWalkRewardInfo> curRewardList = null;
        switch(m_tabType)
        {
            case CatWalkRewardTabType.Current:
                curRewardList = CatWalkRewardData.GetCurrRewardsListRange(nTotalNum, m_Control.ItemCount);
                break;

            case CatWalkRewardTabType.Season:
                curRewardList = CatWalkRewardData.GetSeasonRewardsListRange(nTotalNum, m_Control.ItemCount);
                break;
        }

        // m_curUnit must already be set by ChangeCurUnit. A tab value other than the two handled
        // leaves the list null, which the cell shows as an empty page.
        m_curUnit.CreateItems(curRewardList, m_nCurPage, m_Control.MaxPage);
    }

    /// <summary>
    /// 重新初始化所有的子内容，这会重新初始化列表，请谨慎调用
    /// </summary>
    public void ReinitList()
    {
        // The first call initialises the grid; later calls re-initialise it instead.
        if (!m_hasInit)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    /// <summary>
    /// 刷新当前单元
    /// </summary>
    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
