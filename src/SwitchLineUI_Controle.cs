/*
 * Drives the line-switch window. Showing it sends a request for the game server list and starts a
 * wait on the reply. The reply handler stores the list in SwitchLineData and rebuilds the line
 * list. Line items call back into RequestSwitchLine when clicked.
 */
using UnityEngine;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.SwitchLine;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;

public class SwitchLineUI_Controle : UIWnd
{
    [SerializeField]
    private SwitchLineUI_LineList m_LineList;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_switchline; }
    }

    void Start()
    {
        // The reply handler is added once when the component starts, not on each show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes, OnGetAllLineInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The request goes out before the base show logic runs; the rows are filled later, when
        // the reply reaches OnGetAllLineInfo.
        RequestAllLineInfo();
        base.OnShowWnd(wndData);
    }

    private void RequestAllLineInfo()
    {
        GameMsg_Account_C2S_GetGameServersInfo request = new GameMsg_Account_C2S_GetGameServersInfo();
        NetworkMgr.SendMsg(request);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes);
    }

    public void RequestSwitchLine(int lineId)
    {
        // Clicking the line the player is already on sends nothing and starts no wait.
        if (lineId != SwitchLineData.m_CurrentLineID)
        {
            GameMsg_C2S_SwitchLine response = new GameMsg_C2S_SwitchLine();
            response.m_LineId = lineId; 
            NetworkMgr.SendMsg(response);
            // The wait ends on either a switch result or a create-role success message.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);

            ChatData.SaveAutoSpeech();
        }
    }

    void OnGetAllLineInfo(GameMsgBase msg)
    {
        GameMsg_Account_S2C_GetGameServersInfoRes res = msg as GameMsg_Account_S2C_GetGameServersInfoRes;
        if (res != null)
        {
            SwitchLineData.SetGameServerInfosList(res);
            m_LineList.InitLineList();
        }
    }

    void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
}
