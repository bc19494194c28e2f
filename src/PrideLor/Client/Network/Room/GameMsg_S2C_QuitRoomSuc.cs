/*
 * Incoming quit confirmation copied into a RoomQuitInfo: quit type byte, quit destination byte,
 * then an unsigned 32-bit role ID, read in that order.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_QuitRoomSuc : GameMsgBase
    {
        public PrideLor.Client.Common.RoomQuitInfo m_QuitInfo;

        public GameMsg_S2C_QuitRoomSuc() : base(GameMsgType.MSG_S2C_QuitRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A fresh RoomQuitInfo is made per decode, so m_QuitInfo is null before the first one.
            m_QuitInfo = new Common.RoomQuitInfo();

            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitRoomSuc();
        }
    }
}
