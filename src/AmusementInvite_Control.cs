/*
 * Popup for an invitation to an amusement room, showing the inviter's name in a VIP colour, the
 * room number and name, and a countdown. Accept, cancel and the countdown reaching zero all go
 * through ResponseInvite, which sends the answer for the invited room and hides the window.
 */
using UnityEngine;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.VIP;

public class AmusementInvite_Control : UIWnd 
{
    [SerializeField] UILabel m_RoleName;
    [SerializeField] UILabel m_RoomInfo;
    [SerializeField] UILabel m_TimeRemain;

    AmusementInviteData m_InviteData;

    /// <summary>
    /// Seconds left, reset to 30 by InitInviteInfo.
    /// </summary>
    float m_Time = 30f;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_amusementinvite; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteData = (AmusementInviteData)wndData.ExData;
            InitInviteInfo();
        }
        base.OnShowWnd(wndData);
    }

    void Update()
    {
        m_Time -= Time.deltaTime;
        // Truncation sends the refusal once less than one second remains, since 0.9 s becomes 0.
        // While counting down, 12.7 s shows as "00:12".
        int nTime = (int)m_Time;
        if (nTime <= 0)
        {
            ResponseInvite(false);
        }
        else
        {
            m_TimeRemain.text = "00:" + nTime.ToString("D2");
        }
    }

    void InitInviteInfo()
    {
        if (m_InviteData == null)
        {
            Debug.Log("Init Invite Info Error: data is null");
            return;
        }
        m_Time = 30f;
        m_TimeRemain.text = "00:30";
        // The three-digit ID is followed directly by the name, so room 7 named "Fun" gives
        // "007Fun".
        m_RoomInfo.text = m_InviteData.m_RoomID.ToString("D3") + m_InviteData.m_RoomName;
        m_RoleName.text = m_InviteData.m_RoleName;
        // The level-0 colour is used unless the inviter is flagged VIP with a level above 0.
        ushort vipLevel = 0;
        if (m_InviteData.m_IsVIP && m_InviteData.m_VIPLevel > 0)
        {
            vipLevel = m_InviteData.m_VIPLevel;
        }
        m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
    }

    void OnClickInfoBtn()
    {
        MainLogic.RequestViewInfocard(m_InviteData.m_RoleID);
    }
    void OnConfirmClick()
    {
        ResponseInvite(true);
    }

    void OnClickCancelBtn()
    {
        ResponseInvite(false);
    }

    void ResponseInvite(bool accept)
    {
        // Without invite data no reply is sent, but the window still closes.
        if (m_InviteData != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_AmusementInviteResponse()
            {
                m_bAccept = accept,
                m_nRoomID = m_InviteData.m_RoomID,
            });
        }
        UIMgr.HideUI(UIID);
    }
}
