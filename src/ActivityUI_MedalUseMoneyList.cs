/*
 * Drives the paged spend-for-medal list held in an overlapped grid. When a cell becomes current,
 * ChangeCurUnit records the cell and its page. InitActivityMedalUseMoneyList then either builds
 * the page at once or requests medal info for the ids CheckEmptyIDs returns and waits for the
 * reply. StartCreateMedalGettingList rebuilds the page from the control's data through the current
 * unit, and RefreshActivityMedalUseMoneyList reruns it for the stored page.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
public class ActivityUI_MedalUseMoneyList : MonoBehaviour {
    [SerializeField]
    UIOverlappedGrid m_Grid;

    [SerializeField]
    ActivityUI_MedalUseMoney m_Control = null;

    /// <summary>
    /// Makes the first ReinitList call InitGrid and every later call ReInitGrid.
    /// </summary>
    bool m_hasInit = false;
    
    ActivityUI_MedalUseMoneyUnit m_curUseMoneyUnit;

    /// <summary>
    /// Stays -1 until a cell is chosen.
    /// </summary>
    int m_nCurPage = -1;
    public void InitUseMoney()
	{
		m_Control = NGUITools.FindInParents<ActivityUI_MedalUseMoney>(gameObject);
		ReinitList();
	}

    public void RefreshActivityMedalUseMoneyList()
    {
        StartCreateMedalGettingList(m_nCurPage);
    }

    public void InitActivityMedalUseMoneyList(int nPage)
    {
        m_nCurPage = nPage;
        CumulativeSpendForMedalRewardData crd = m_Control.GetRewardData(nPage);
        if (crd != null)
        {
            // An empty result builds the page now; otherwise the returned ids are requested and
            // the list waits for the S2C_GetMedalInfo message.
            List<int> nIDs = MedalData.CheckEmptyIDs(crd.m_listReward);
            if (nIDs.Count == 0)
            {
                StartCreateMedalGettingList(nPage);
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo() { m_ListIDs = new List<int>(nIDs) });
                MsgWaitMgr.StartWaiting(GameMsgType.S2C_GetMedalInfo);
            }
        }
    }

    public void StartCreateMedalGettingList(int nPage)
    {
        CumulativeSpendForMedalRewardData crd = m_Control.GetRewardData(nPage);
        CreateMedalGettingList(crd);
    }

    public void ChangeCurUnit(ActivityUI_MedalUseMoneyUnit activityUseMontyUnit)
    {
        m_curUseMoneyUnit = activityUseMontyUnit;
        m_nCurPage = m_curUseMoneyUnit.LibraryPage;
        InitActivityMedalUseMoneyList(m_nCurPage);
    }

    void CreateMedalGettingList(CumulativeSpendForMedalRewardData mrd)
    {
        // Needs m_curUseMoneyUnit to have been set by ChangeCurUnit first.
        m_curUseMoneyUnit.CreateMedalRewardItems(m_nCurPage, mrd);
    }

    public void FreeResources()
    {
        if (m_curUseMoneyUnit != null)
        {
            m_curUseMoneyUnit.FreeEmptyItemNode(0);
        }
    }

    public void ReinitList()
    {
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
