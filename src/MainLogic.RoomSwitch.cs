using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

/// <summary>
/// The room's colour, and the countdowns before the room switches (to another room, to a room
/// from an amusement scene, back to a normal room after a lantern stage): each countdown is
/// passed on to the screen that shows it as "SWITCH_ROOM_TIME_BEGIN" with its seconds.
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
            Messenger<int>.Broadcast("SWITCH_ROOM_TIME_BEGIN", (int)res.m_Time, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    private void OnSwitchToRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToRoomTimeBegin res = msg as GameMsg_S2C_SwitchToRoomTimeBegin;
        if (res != null)
        {
            Messenger<int>.Broadcast("SWITCH_ROOM_TIME_BEGIN", (int)res.m_Time, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    private void OnSwitchToNormalRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToNormalRoomTimeBegin res = msg as GameMsg_S2C_SwitchToNormalRoomTimeBegin;
        if (res != null)
        {
            Messenger<int>.Broadcast("SWITCH_ROOM_TIME_BEGIN", res.m_nCountDownTime, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
