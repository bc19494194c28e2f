/*
 * Decodes a successful room creation by handing the whole buffer to LiveRoomWholeInfo, which is
 * created with the message so decoding can fill it directly.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_CreateLiveRoomSuc : GameMsgBase
    {
        public LiveRoomWholeInfo m_RoomInfo = new LiveRoomWholeInfo();

        public GameMsg_S2C_CreateLiveRoomSuc() : base(GameMsgType.MSG_S2C_CreateLiveRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLiveRoomSuc();
        }
    }
}
