using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The dance group badge (Tuanhui) answers, the group activity star and the group records: each
/// is kept in MyDanceGroupData, which the dance group windows read. The group ceremony's notice in
/// the message box.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnSelectDanceGroupTuanhui(GameMsgBase msg)
    {
        GameMsg_S2C_SelectDanceGroupTuanhuiResult res = msg as GameMsg_S2C_SelectDanceGroupTuanhuiResult;
        if (res != null && res.m_nErrorCode == (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_Success)
        {
            MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(res);
        }
    }

    private void OnUnlockDanceGroupTuanhui(GameMsgBase msg)
    {
        GameMsg_S2C_UnlockDanceGroupTuanhuiResult res = msg as GameMsg_S2C_UnlockDanceGroupTuanhuiResult;
        if (res != null)
        {
            MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(res);
        }
    }

    private void OnDanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarGetInfoResult res = msg as GameMsg_S2C_DanceGroupActivityStarGetInfoResult;
        if (res != null)
        {
            MyDanceGroupData.SerializeDanceGroupActivityInfo(res);
        }
    }

    private void OnDanceGroupAcitivityAddPower(GameMsgBase msg)
    {
        GameMg_S2C_DanceGroupActivityAddPowerResult res = msg as GameMg_S2C_DanceGroupActivityAddPowerResult;
        if (res != null)
        {
            MyDanceGroupData.SerializeDanceGroupActivityAddPower(res);
        }
    }

    /// <summary>
    /// Another member added power: the star level and power of the group's activity move on.
    /// </summary>
    private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarAddPowerNotify res = msg as GameMsg_S2C_DanceGroupActivityStarAddPowerNotify;
        if (res != null && MyDanceGroupData.m_activityInfo != null)
        {
            MyDanceGroupData.m_activityInfo.m_nStarLevel = res.m_nStarLevel;
            MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue = res.m_nCurrentValue;
        }
    }

    /// <summary>
    /// The packet of a star level was opened: it is marked opened, once.
    /// </summary>
    private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarOpenPacketResult res = msg as GameMsg_S2C_DanceGroupActivityStarOpenPacketResult;
        if (res != null && res.m_nErrorCode == 0 && MyDanceGroupData.m_activityInfo != null)
        {
            if (!MyDanceGroupData.m_activityInfo.m_openPacketList.Contains(res.m_nStarLevel))
            {
                MyDanceGroupData.m_activityInfo.m_openPacketList.Add(res.m_nStarLevel);
            }
        }
    }

    /// <summary>
    /// The message box's notice of the group's ceremony opening (DancegroupCeremonyLogic puts it
    /// there for this object): as the group window's bubble, it offers the ceremony on this line or
    /// a change to the ceremony's line; a ceremony no longer open offers nothing.
    /// </summary>
    private void ShowCeremonyNotice(object wndData)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null || player.RoleAttr == null || DanceGroupCeremonyData.m_nMyGroupCeremonyState != CeremonyState.CeremonyState_Open)
        {
            return;
        }
        string go = SystemTips.GetTipsContent("Ceremony_MsgBoxGo");
        if (player.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine"), go, DancegroupCeremonyLogic.DoEnterCeremony);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName),
                go, DancegroupCeremonyLogic.DoSwitchLine);
        }
    }

    private void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult res = msg as GameMsg_S2C_DanceGroupGetRecrodsResult;
        if (res != null && res.m_nErrorCode == 0)
        {
            MyDanceGroupData.SerializeDanceGroupRecords(res.m_recordList);
        }
    }

    private void DanceGroupAddRecordsNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupAddRecrodsNotify res = msg as GameMsg_S2C_DanceGroupAddRecrodsNotify;
        if (res != null && res.m_recordInfo != null)
        {
            MyDanceGroupData.AddRecord(res);
        }
    }

    /// <summary>
    /// A new day began: the records are the server's new three-day lists.
    /// </summary>
    private void DanceGroupChangeDayNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupChangeDayNotify res = msg as GameMsg_S2C_DanceGroupChangeDayNotify;
        if (res != null && res.m_nErrorCode == 0)
        {
            MyDanceGroupData.SerializeDanceGroupRecords(res.m_recordList);
        }
    }
}
