using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

/// <summary>
/// The room's colour, and the countdowns before the room switches (to another room, to a room
/// from an amusement scene, back to a normal room after a lantern stage): each countdown shows in
/// the room switch window (ui_themeroomswitch) with the switch's text and its seconds.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnChangeRoomColorSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomColor res = msg as GameMsg_S2C_ChangeRoomColor;
        if (res != null)
        {
            RoomData.RoomColor = res.m_nRoomColor;
        }
    }

    private void OnSwitchToOtherRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToOtherRoomTimeBegin res = msg as GameMsg_S2C_SwitchToOtherRoomTimeBegin;
        if (res != null)
        {
            ShowRoomSwitchCountdown("Room_SwitchMode", (int)res.m_Time);
        }
    }

    private void OnSwitchToRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToRoomTimeBegin res = msg as GameMsg_S2C_SwitchToRoomTimeBegin;
        if (res != null)
        {
            ShowRoomSwitchCountdown("AmusementRoom_SwitchMode", (int)res.m_Time);
        }
    }

    private void OnSwitchToNormalRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToNormalRoomTimeBegin res = msg as GameMsg_S2C_SwitchToNormalRoomTimeBegin;
        if (res != null)
        {
            ShowRoomSwitchCountdown("LanternSwitchToNormalRoom", res.m_nCountDownTime);
        }
    }

    private static void ShowRoomSwitchCountdown(string tipsKey, int seconds)
    {
        ThemeRoomSwitchParam param = new ThemeRoomSwitchParam();
        param.Tips = SystemTips.GetTipsContent(tipsKey);
        param.CountdownTime = seconds;
        UIMgr.ShowUISync(UIFlag.ui_themeroomswitch, param);
    }
}
