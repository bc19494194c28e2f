/*
 * Decodes a successful room quit into a new RoomQuitInfo: a quit type byte, a destination byte and
 * m_nRoleIDKicked as an unsigned 32-bit value.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_QuitLanternRoomSuc : GameMsgBase
    {
        public GameMsg_S2C_QuitLanternRoomSuc()
            :base(GameMsgType.MSG_S2C_QuitLanternRoomSuc)
        {
        }
        
        public RoomQuitInfo m_QuitInfo;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A fresh RoomQuitInfo is made on each decode, so m_QuitInfo stays null until doDecode
            // runs.
            m_QuitInfo = new RoomQuitInfo();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternRoomSuc();
        }
    }
}
