/*
 * Shows an incoming studio invitation with a 60 second countdown and sends the invitee's answer to
 * the server. OnShowWnd takes the StudioInviteeData from the window data, resets the timer, shows
 * the inviter's name and picks couple or friend wording. Update counts down every frame and
 * declines on its own when time runs out. The confirm and cancel clicks send the same response
 * message with the stored room id, then hide the window.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;

using UnityEngine;

public class StudioUI_Invitee : UIWnd 
{
    [SerializeField]
    private UILabel m_InviterLabel;

    [SerializeField]
    private UILabel m_TimeLabel;

    [SerializeField]
    private UILabel m_IviteRelation;

    private StudioInviteeData m_InviteeData;

    /// <summary>
    /// Seconds left before the invitation is declined automatically; BeInvited resets it for each
    /// new invitation.
    /// </summary>
    private float m_fTimeLeft = 60;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null&&wndData.ExData!=null)
        {
            m_InviteeData = (StudioInviteeData)wndData.ExData;
            BeInvited(m_InviteeData.RoomID, m_InviteeData.InviterName);
        }
        string content = string.Empty;
        // The couple wording is used only when a couple exists and its partner's role id equals
        // the inviter's role id; otherwise the friend wording is used.
        if (CoupleData.m_HasCouple&&CoupleData.m_MyCoupleInfo.m_CoupleRoleId==m_InviteeData.RoleId)
        {
           content=SystemTips.GetTipsContent("Studio_InviteByCouple");
        }
        else
        {
            content = SystemTips.GetTipsContent("Studio_InviteByFriend");
        }
        m_IviteRelation.text = content;
        base.OnShowWnd(wndData);
    }


	
	// Update is called once per frame
	void Update () 
    {
        m_fTimeLeft -= Time.deltaTime;
        if (m_fTimeLeft <= 0)
        {
            // Running out of time is sent as a refusal, the same as pressing cancel.
            ResponseInviter(false);
            UIMgr.HideUI(UIID);
        }
        else
        {
            // Adding 1 to the truncated seconds keeps the label from showing 00 while time
            // remains: 59.3 shows 60, 0.4 shows 01.
            int value = ((int)m_fTimeLeft) + 1;
            m_TimeLabel.text = value.ToString("D2");
        }	
	}

    /// <summary>
    /// 接受邀请
    /// </summary>
    private void OnConfirmClick(GameObject obj)
    {
        ResponseInviter(true);
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// 拒绝邀请
    /// </summary>
    private void OnCancelClick(GameObject obj)
    {
        ResponseInviter(false);
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// 被邀请
    /// </summary>
    private void BeInvited(uint roomID,string inviterName)
    {
        // Resets the countdown so a reused window starts again from a full minute.
        m_fTimeLeft = 60;
        m_TimeLabel.text = "60";
        m_InviterLabel.text = inviterName;
    }
    /// <summary>
    /// 回应邀请者结果
    /// </summary>
    private void ResponseInviter(bool bAccept)
    {
        
        NetworkMgr.SendMsg(new GameMsg_C2S_InviteeStudioResponse()
        {
            m_bAccept=bAccept,
            m_nRoomID=m_InviteeData.RoomID
        });
    }
    /// <summary>
    /// 扫描按钮事件
    /// </summary>
    private void ScanInfoClickEvent()
    {
        // Opens the info card of the inviter, found by the role id in the invitation data.
        MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
    }
}
