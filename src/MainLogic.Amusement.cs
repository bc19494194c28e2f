/*
 * The handlers turn amusement room replies into state: each casts its message with as and returns
 * when the type or payload is missing. Invitations go to the message box or are refused, failures
 * become OK tips boxes, and action, pose and event results are handed to AmusementData.
 * Normal-room actions and catwalk group-amusement device and pose results end in the same
 * AmusementData calls, the catwalk device ones with partner type 0.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The amusement room's action, pose, event and invitation replies: they keep AmusementData in
/// step and let the scene show them.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// An invitation into an amusement room goes to the message box; one from a blacklisted role
    /// is refused at once.
    /// </summary>
    private void OnBeInvitedAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementInviteNotice notice = msg as GameMsg_S2C_AmusementInviteNotice;
        if (notice == null)
        {
            return;
        }
        if (FriendData.IsInBlackList(notice.m_InviterID))
        {
            // A blacklisted inviter gets an immediate refusal carrying the notice's room id, and
            // nothing is added to the message box.
            NetworkMgr.SendMsg(new GameMsg_C2S_AmusementInviteResponse() { m_bAccept = false, m_nRoomID = notice.m_RoomID });
            return;
        }
        // The notice's room and inviter fields are copied into the invite data that the message
        // box entry hands to ui_amusementinvite; the inviter name is also passed as the entry's
        // last argument.
        AmusementInviteData data = new AmusementInviteData();
        data.m_RoomID = notice.m_RoomID;
        data.m_RoomName = notice.m_RoomName;
        data.m_RoleID = notice.m_InviterID;
        data.m_RoleName = notice.m_InviterName;
        data.m_IsVIP = notice.m_IsVIP;
        data.m_VIPLevel = notice.m_VIPLevel;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_amusementinvite, data, notice.m_InviterName);
    }

    private void OnResponseInvitFail(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementInviteResponseFail fail = msg as GameMsg_S2C_AmusementInviteResponseFail;
        if (fail != null)
        {
            // The server's error string is a tips key, turned into text by SystemTips.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError));
        }
    }

    /// <summary>
    /// Device use, leave, pose and stop-pose change the room state; a device invitation opens
    /// its dialog.
    /// </summary>
    private void OnDoActionSucNormal(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc suc = msg as GameMsg_S2C_DoAmusementActionSuc;
        if (suc == null || suc.m_Param == null)
        {
            return;
        }
        // The if-chain below takes the first successful cast in this order; a payload of none of
        // these types changes nothing.
        AmusementActionParam_UseItem useItem = suc.m_Param as AmusementActionParam_UseItem;
        AmusementActionParam_StopUseItem stopUseItem = suc.m_Param as AmusementActionParam_StopUseItem;
        AmusementActionParam_Pose pose = suc.m_Param as AmusementActionParam_Pose;
        AmusementActionParam_StopPose stopPose = suc.m_Param as AmusementActionParam_StopPose;
        AmusementActionParam_GetRequest request = suc.m_Param as AmusementActionParam_GetRequest;
        if (useItem != null)
        {
            AmusementData.OnUseItem(useItem.m_RoleID, useItem.m_ItemIndex, useItem.m_PartnerType);
        }
        else if (stopUseItem != null)
        {
            AmusementData.OnStopUseItem(stopUseItem.m_RoleID);
        }
        else if (pose != null)
        {
            AmusementData.OnPose(pose.m_RoleID, pose.m_PoseAniID);
        }
        else if (stopPose != null)
        {
            // Stopping a pose is recorded as pose id 0.
            AmusementData.OnPose(stopPose.m_RoleID, 0);
        }
        else if (request != null)
        {
            // The request payload itself is the window data of the device invite dialog.
            UIMgr.ShowUISync(UIFlag.ui_amusementinvitedevice, request);
        }
    }

    private void OnDoActionSucCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_DoDeviceSuc suc = msg as GameMsg_S2C_GroupAmuse_DoDeviceSuc;
        if (suc == null)
        {
            return;
        }
        // m_bLeave picks leaving the device over using it; catwalk device use passes partner type
        // 0.
        if (suc.m_bLeave)
        {
            AmusementData.OnStopUseItem(suc.m_nRoleID);
        }
        else
        {
            AmusementData.OnUseItem(suc.m_nRoleID, suc.m_nDeviceID, 0);
        }
    }

    private void OnDoPoseSucCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_PosedSuc suc = msg as GameMsg_S2C_GroupAmuse_PosedSuc;
        if (suc != null)
        {
            AmusementData.OnPose(suc.m_nRoleID, suc.m_nPoseID);
        }
    }

    private void OnAmusementEvent(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementEventNotic notice = msg as GameMsg_S2C_AmusementEventNotic;
        if (notice != null)
        {
            // The event parameter goes to AmusementData unread here.
            AmusementData.DoAmusementEvent(notice.m_Param);
        }
    }
}
