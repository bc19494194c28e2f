/*
 * Pages the medal buy-package rewards through a UIOverlappedGrid, using ActivityUI_MedalBuyPackage
 * as the data source. When a cell reports itself through ChangeCurUnit, the list records that unit
 * and its page. It then builds the page's items at once, or, if MedalData lacks info for some
 * reward IDs, sends a GetMedalInfo request and waits. The host answers that reply by calling
 * RefreshActivityMedalUseMoneyList, which builds the recorded page on the recorded unit.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_MedalBuyPackageList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_Grid;

    [SerializeField]
    ActivityUI_MedalBuyPackage m_Control;

    bool m_hasInit;
    ActivityUI_MedalBuyPackageUnit m_curBuyPackageUnit;
    /// <summary>
    /// Stays -1 until a unit becomes current.
    /// </summary>
    int m_nCurPage = -1;

    public void InitBuyPackageList()
    {
        m_Control = NGUITools.FindInParents<ActivityUI_MedalBuyPackage>(gameObject);
        ReinitList();
    }

    public void RefreshActivityMedalUseMoneyList()
    {
        // Rebuilds the recorded page; building goes through m_curBuyPackageUnit.
        StartCreateMedalGettingList(m_nCurPage);
    }

    void InitActivityMedalUseMoneyList(int nPage)
    {
        m_nCurPage = nPage;
        BuyItemGotMedalRewardData mrd = m_Control.GetRewardData(nPage);
        if (mrd != null)
        {
            // Only IDs missing from MedalData are requested. If none are missing, the page is
            // built now.
            List<int> listEmptyIDs = MedalData.CheckEmptyIDs(mrd.m_listReward);

            if (listEmptyIDs.Count == 0)
            {
                StartCreateMedalGettingList(nPage);
            }
            else
            {
                GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo();
                msg.m_ListIDs = new List<int>(listEmptyIDs);
                NetworkMgr.SendMsg(msg);
                // The page is built later, when the medal info reply arrives at the host.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
            }
        }
    }

    public void StartCreateMedalGettingList(int nPage)
    {
        BuyItemGotMedalRewardData mrd = m_Control.GetRewardData(nPage);
        CreateMedalGettingList(mrd);
    }

    public void ChangeCurUnit(ActivityUI_MedalBuyPackageUnit activityUseMontyUnit)
    {
        m_curBuyPackageUnit = activityUseMontyUnit;
        // The page is the unit's cell index, as set by the grid through OnCellShow.
        m_nCurPage = m_curBuyPackageUnit.LibraryPage;
        InitActivityMedalUseMoneyList(m_nCurPage);
    }

    void CreateMedalGettingList(BuyItemGotMedalRewardData mrd)
    {
        m_curBuyPackageUnit.CreateMedalRewardItems(m_nCurPage, mrd);
    }

    public void FreeResources()
    {
        if (m_curBuyPackageUnit != null)
        {
            m_curBuyPackageUnit.FreeEmptyItemNode(0);
        }
    }

    public void ReinitList()
    {
        // InitGrid runs only on the first call for this component, and every later call uses
        // ReInitGrid instead.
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

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
