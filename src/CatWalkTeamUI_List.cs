/*
 * Pages the team lobby's list in an overlapped grid whose cells are CatWalkTeamUI_Unit objects.
 * When a cell becomes current, ChangeCurUnit hides the previous cell's items, takes over the new
 * cell's page and calls RefreshTeamList. RefreshTeamList takes the page's team ids from
 * CatWalkTeamData and builds items only when every team's cloth-group profile is cached. Missing
 * profiles are requested in a single message, and a successful response runs RefreshTeamList
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

public class CatWalkTeamUI_List : NetMonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid        m_Grid;
    [SerializeField]
    UISprite                m_LoadingAni;
    [SerializeField]
    BoxCollider             m_LoadingBlock;
    [SerializeField]
    CatWalkTeamUI_Control   m_Control;

    bool                    m_hasInit = false;
    int                     m_nCurPage = 0;
    CatWalkTeamUI_Unit      m_curTeamUnit;

    public CatWalkTeamUI_Control TeamControl { get { return m_Control; } }
    public int ItemCount { get { return m_Control.ItemCount; } }
    public int CurPage { get { return m_nCurPage; } }
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    void Start()
    {
        Loading = false;
        // Cloth-group responses are handled by this list, not by the control window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestTeamClothGroupRes, OnCatWalkTeamClothGroup);
    }

    public void InitTeamList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }

    public void RefreshTeamItem(UInt32 nTimeID)
    {
        if (m_curTeamUnit != null)
        {
            m_curTeamUnit.RefreshTeamItem(nTimeID);
        }
        else
        {
            Debug.LogError("CatWalkTeamUI_List RefreshTeamItem, m_curTeamUnit can not be null.");
        }
    }

    public void ChangeCurUnit(CatWalkTeamUI_Unit teamUnit)
    {
        ReleaseList(teamUnit);
        m_curTeamUnit = teamUnit;
        m_nCurPage = m_curTeamUnit.CurPage;
        RefreshTeamList();
    }

    public void RefreshTeamList()
    {
        // The range starts at page times the per-page count; for example, page 2 with 4 per page
        // asks for teams 8 to 11.
        List<UInt32>    listCurTeam = CatWalkTeamData.GetTeamListRange(m_nCurPage * m_Control.ItemCount, m_Control.ItemCount);
        if (listCurTeam != null)
        {
            // Stays null while every team on the page has a cached profile; null selects the build
            // branch below.
            List<UInt32>    lisNewGet = null;
            for (int i = 0; i < listCurTeam.Count; ++i)
            {
                bool    bGet = CatWalkTeamData.CheckHasPlayerClothGroupProfile(listCurTeam[i]);
                if (!bGet)
                {
                    if (lisNewGet == null)
                    {
                        lisNewGet = new List<UInt32>();
                    }
                    lisNewGet.Add(listCurTeam[i]);
                }
            }
            if (lisNewGet == null)
            {
                m_curTeamUnit.CreateTeamItems(listCurTeam, m_nCurPage, m_Control.MaxCount);
            }
            else
            {
                // Only teams without a cached profile are requested, and the page is not built on
                // this pass.
                SendGetMemberInfo(lisNewGet);
            }
        }
        else
        {
            // A null range is passed to CreateTeamItems unchanged.
            m_curTeamUnit.CreateTeamItems(listCurTeam, m_nCurPage, m_Control.MaxCount);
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

    public void ReleaseList()
    {
        ReleaseList(null);
    }

    public void ReleaseList(CatWalkTeamUI_Unit teamUnit)
    {
        // The unit about to become current is not hidden, so reselecting the same cell keeps its
        // items; the parameterless overload passes null and so hides whatever unit is current.
        if (m_curTeamUnit != null && m_curTeamUnit != teamUnit)
        {
            m_curTeamUnit.HideAllItem();
        }
    }

    void SendGetMemberInfo(List<UInt32> listTeams)
    {
        GameMsg_C2S_TShow_RequestTeamClothGroup sendMsg = new GameMsg_C2S_TShow_RequestTeamClothGroup();
        sendMsg.m_listTeams = listTeams;
        NetworkMgr.SendMsg(sendMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_RequestTeamClothGroupRes);
    }

    void OnCatWalkTeamClothGroup(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_RequestTeamClothGroupRes rptClothGroup = (GameMsg_S2C_TShow_RequestTeamClothGroupRes)msg;
        // Only a successful response rebuilds the page; on failure the list stays as it was.
        if(rptClothGroup.m_eResult == ETShowRequestTeamClothGroupRes.ETShowRequestTeamClothGroupRes_Success)
        {
            RefreshTeamList();
        }
    }
}
