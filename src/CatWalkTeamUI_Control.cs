/*
 * Team lobby window. On show it hides the create-team button and requests the team list, and Start
 * registers handlers for the list, create, enter, exit and kick responses. Each successful
 * response recomputes the page count from CatWalkTeamData and reinitialises CatWalkTeamUI_List,
 * either at a page derived from the player's position or at page 0 after leaving a team. The
 * window also exposes the per-page item count and page count that the list reads. Player-menu
 * requests from the icons are forwarded to m_Menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

public class CatWalkTeamUI_Control : UIWnd
{
    [SerializeField]
    CatWalkTeamUI_PlayerMenu    m_Menu;
    [SerializeField]
    UIImageButton               m_btnCreateTeam;
    [SerializeField]
    CatWalkTeamUI_List          m_TeamList;
    /// <summary>
    /// Number of teams per page, set in the inspector; a value of zero makes MathMaxPage report no
    /// pages.
    /// </summary>
    [SerializeField]
    int                     m_nItemCount;
    [SerializeField]
    UILabel                     m_txtPage;

    /// <summary>
    /// Page count from the last MathMaxPage call; it keeps its old value until a team response
    /// arrives.
    /// </summary>
    int                         m_nMaxCount;

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int MaxCount
    {
        get
        {
            return m_nMaxCount;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        // Handlers are registered once, in Start, so this window receives responses only after it
        // has started.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_CreateTeamRes, OnMsgCreateTeamRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestTeamListRes, OnMsgGetTeamList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EnterTeamRes, OnCatWalkTeamEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_ExitTeamRes, OnCatWalkTeamExit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_KickTeamMemberRes, OnCatWalkTeamKick);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The button stays hidden until the team list response shows whether the player already
        // has a team.
        if (m_btnCreateTeam != null)
        {
            m_btnCreateTeam.gameObject.SetActive(false);
        }

        GameMsg_C2S_TShow_RequestTeamList sendMsg = new GameMsg_C2S_TShow_RequestTeamList();
        // The request carries an empty client team list.
        sendMsg.m_listClientTeams = new List<uint>();
        NetworkMgr.SendMsg(sendMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_RequestTeamListRes);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_TeamList.ReleaseList();
        base.OnHideWnd();
    }

    /// <summary>
    /// Equals TeamCount / ItemCount rounded up. For
    /// example, 8 teams with 4 per page gives 2; 0 teams gives 0.
    /// </summary>
    void MathMaxPage()
    {
        if (ItemCount == 0)
        {
            m_nMaxCount = 0;
        }
        else
        {
            m_nMaxCount = (CatWalkTeamData.TeamCount + ItemCount - 1) / ItemCount;
        }
    }

    void OnMsgGetTeamList(GameMsgBase msg)
    {
        if (m_btnCreateTeam != null)
        {
            // The create button is offered only to a player who has no team.
            if (CatWalkTeamData.HasTeam)
            {
                m_btnCreateTeam.gameObject.SetActive(false);
            }
            else
            {
                m_btnCreateTeam.gameObject.SetActive(true);
            }
        }
        
        MathMaxPage();
        // Gives a one-based page: with 4 teams per page, position 0 gives (0+4)/4 = 1 and position
        // 5 gives 9/4 = 2.
        int pageIndex = (CatWalkTeamData.IndexMyPos + ItemCount) / ItemCount;
        // The label shows the current page over the page count, for example "1/2".
        m_txtPage.text = pageIndex.ToString() + "/" + m_nMaxCount;
        m_TeamList.InitTeamList(pageIndex);
    }

    void OnMsgCreateTeamRes(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_CreateTeamRes mgsCreateTeam = (GameMsg_S2C_TShow_CreateTeamRes)msg;
        if (mgsCreateTeam.m_eResult == ETShowCreateTeamRes.ETShowCreateTeamRes_Success)
        {
            if (m_btnCreateTeam != null)
            {
                m_btnCreateTeam.gameObject.SetActive(false);
            }
            MathMaxPage();
            // The page index is computed the same way as in OnMsgGetTeamList, but the page label
            // is not updated here.
            int pageIndex = (CatWalkTeamData.IndexMyPos + ItemCount) / ItemCount;
            m_TeamList.InitTeamList(pageIndex);
        }
    }

    void OnCatWalkTeamEnter(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_EnterTeamRes enterTeam = (GameMsg_S2C_TShow_EnterTeamRes)msg;
        if (enterTeam.m_eResult == ETShowEnterTeamRes.ETShowEnterTeamRes_Success)
        {
            MathMaxPage();
            int pageIndex = (CatWalkTeamData.IndexMyPos + ItemCount) / ItemCount;
            m_TeamList.InitTeamList(pageIndex);
        }
    }

    void OnCatWalkTeamExit(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_ExitTeamRes exitTeam = (GameMsg_S2C_TShow_ExitTeamRes)msg;
        if (exitTeam.m_eResult == ETShowExitTeamRes.ETShowExitTeamRes_Success)
        {
            MathMaxPage();
            // After leaving a team, the list goes to page 0 instead of a position-based page.
            m_TeamList.InitTeamList(0);
        }
    }

    void OnCatWalkTeamKick(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_KickTeamMemberRes kickTeam = (GameMsg_S2C_TShow_KickTeamMemberRes)msg;
        if (kickTeam.m_eResult == ETShowKickTeamMemberRes.ETShowKickTeamMemberRes_Success)
        {
            MathMaxPage();
            int pageIndex = (CatWalkTeamData.IndexMyPos + ItemCount) / ItemCount;
            m_TeamList.InitTeamList(pageIndex);
        }
    }

    public void     ShowPlayerMenu(UInt32 nTeamID, UInt32 nRoleID, string strName)
    {
        if (m_Menu != null)
        {
            m_Menu.InitMenu(nTeamID, nRoleID, strName);
        }
        else
        {
            Debug.LogError("CatWalkTeamUI_Control ShowPlayerMenu, m_Menu can not be null.");
        }
    }

    void OnClickCreateTeam()
    {
        GameMsg_C2S_TShow_CreateTeam sendMsg = new GameMsg_C2S_TShow_CreateTeam();
        NetworkMgr.SendMsg(sendMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_CreateTeamRes);
    }

    void OnClickClose()
    {
        // Team data is released before returning to the catwalk main window.
        CatWalkTeamData.ReleaseTeamData();
        UIMgr.ShowUISync(UIFlag.ui_catwalkmain, null, UIID);
    }
}
