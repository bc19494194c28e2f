/*
 * Incoming reply holding a room type byte followed by a RoomWholeInfo from the Lantern namespace,
 * decoded in that order from one buffer.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_NewCreateRoomSuc : GameMsgBase
    {
        public byte m_RoomType;
        public PrideLor.Client.Network.Lantern.RoomWholeInfo m_RoomInfo;

        public GameMsg_S2C_NewCreateRoomSuc() : base(GameMsgType.MSG_S2C_NewCreateRoomSuc)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomType = DataIn.GetByte();
            // A new RoomWholeInfo is created on every decode, so m_RoomInfo stays null until
            // doDecode runs.
            m_RoomInfo = new PrideLor.Client.Network.Lantern.RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NewCreateRoomSuc();
        }
    }
}
