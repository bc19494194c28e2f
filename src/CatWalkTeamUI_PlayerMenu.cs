/*
 * Builds and runs the pop-up menu shown for one player in a catwalk team. InitMenu stores the role
 * ID and name, then picks one of three layouts: Leave for the main player, Kick for another player
 * when the team is the main player's and CatWalkTeamData.IsTeamLeader accepts the shown role, or
 * neither. The layout also picks the big or small background and the MenuBase anchor transforms.
 * Each click handler uses the stored role ID and name to send a request or open the mail or chat
 * window, then closes the menu.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkTeamUI_PlayerMenu : MenuBase
{
    #region Editor obj

    [SerializeField]
    private Transform m_BigTransTL;

    [SerializeField]
    private Transform m_BigTransBR;

    [SerializeField]
    private Transform m_BigTransCenter;

    [SerializeField]
    private Transform m_SmallTransTL;

    [SerializeField]
    private Transform m_SmallTransBR;

    [SerializeField]
    private Transform m_SmallTransCenter;

    [SerializeField]
    private GameObject m_btnLeave;

    [SerializeField]
    private GameObject m_btnKick;

    [SerializeField]
    private GameObject m_picBackGroundBig;

    [SerializeField]
    private GameObject m_picBackGroundSmall;
    #endregion

    #region Data
    /// <summary>
    /// Role the menu acts on; stays 0 until InitMenu runs, and every click handler except Leave
    /// reads it.
    /// </summary>
    private uint m_nRoleID = 0;
    private string m_strName;
    #endregion

    #region Logic Control
    /// <summary>
    /// Must run before any click handler, since they read only the stored role ID and name. The
    /// Leave and Kick layouts both use the big background and the big anchors; only the plain
    /// layout switches to the small ones.
    /// </summary>
    public void InitMenu(uint nTeamID,uint nRoleID,string strName)
    {
        m_nRoleID = nRoleID;
        m_strName = strName;

        if (CommonLogicData.IsMainPlayer(nRoleID))
        {
            m_btnLeave.SetActive(true);
            m_btnKick.SetActive(false);

            m_picBackGroundBig.SetActive(true);
            m_picBackGroundSmall.SetActive(false);
            TransCenter = m_picBackGroundBig.transform;
            TransTL = m_BigTransTL;
            TransBR = m_BigTransBR;
            TransCenter = m_BigTransCenter;
        }
        else
        {
            m_btnLeave.SetActive(false);
            // Kick needs both checks: the team must be the main player's (nTeamID) and the shown
            // role must pass IsTeamLeader; otherwise the small layout is used.
            if (CatWalkTeamData.IsMyTeam(nTeamID) && CatWalkTeamData.IsTeamLeader(nRoleID))
            {
                m_btnKick.SetActive(true);
                m_picBackGroundBig.SetActive(true);
                m_picBackGroundSmall.SetActive(false);
                TransCenter = m_picBackGroundBig.transform;
                TransTL = m_BigTransTL;
                TransBR = m_BigTransBR;
                TransCenter = m_BigTransCenter;
            }
            else
            {
                m_btnKick.SetActive(false);
                m_picBackGroundBig.SetActive(false);
                m_picBackGroundSmall.SetActive(true);
                TransCenter = m_picBackGroundSmall.transform;
                TransTL = m_SmallTransTL;
                TransBR = m_SmallTransBR;
                TransCenter = m_SmallTransCenter;
            }
        }

        // Enabling comes last, after the buttons, background and anchors are set for the chosen
        // layout.
        EnableMenu(true);
    }

    public override void EnableMenu(bool isEnable)
    {
        base.EnableMenu(isEnable);
    }

    #endregion

    #region Callback
    /// <summary>
    /// Asks the server for the stored role's cloth groups and waits on the same message type. The
    /// menu closes at once rather than on the reply.
    /// </summary>
    public void OnClickPreview()
    {
        GameMsg_C2S_TShow_RequestRoleClothGroups msg = new GameMsg_C2S_TShow_RequestRoleClothGroups();
        msg.m_nRoleID = m_nRoleID;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MsgType_TShow_RequestRoleClothGroups);
        EnableMenu(false);
    }

    /// <summary>
    /// Leaves the request to CatWalkTeamData and closes the menu straight after.
    /// </summary>
    private void SendMsgGetTeamList()
    {
        CatWalkTeamData.SendMsgGetTeamList();
           
        EnableMenu(false);
    }

    /// <summary>
    /// Opens the mail writer addressed to the stored role, with an empty default title.
    /// </summary>
    public void OnClickMail()
    {
        MailWriterParam param = new MailWriterParam();
        param.m_RoleId = m_nRoleID;
        param.m_RoleName = m_strName;
        param.m_DefaultTitle = string.Empty;

        UIMgr.ShowUISync(UIFlag.ui_mailwriter, param);

        EnableMenu(false);
    }

    /// <summary>
    /// Opens the chat window on the private channel to the stored role.
    /// </summary>
    public void OnClickChat()
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = m_nRoleID;
        param.m_Name = m_strName;
        param.m_Channel = ChatChannel.Private;
        UIMgr.ShowUISync(UIFlag.ui_chat, param);
        EnableMenu(false);
    }

    /// <summary>
    /// Sends the stored role ID as the member to kick, then waits on the kick message type.
    /// </summary>
    public void OnClickKick()
    {
        GameMsg_C2S_TShow_KickTeamMember msg = new GameMsg_C2S_TShow_KickTeamMember();
        msg.m_nRoleID = m_nRoleID;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MsgType_TShow_KickTeamMember); 
        EnableMenu(false);
    }

    /// <summary>
    /// The exit request carries no role ID, unlike Kick and Preview.
    /// </summary>
    public void OnClickLeave()
    {
        GameMsg_C2S_TShow_ExitTeam msg = new GameMsg_C2S_TShow_ExitTeam();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MsgType_TShow_ExitTeam);
        EnableMenu(false);
    }



    public void OnClickClose()
    {
        EnableMenu(false);
    }
    #endregion
}
