/*
 * Reports that our own quit from an amusement room went through. Three body fields are copied into
 * the RoomQuitInfo created with the message.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_S2C_QuitAmusementRoomSuc : GameMsgBase
    {
        public RoomQuitInfo m_QuitInfo = new RoomQuitInfo();

        public GameMsg_S2C_QuitAmusementRoomSuc()
            : base(GameMsgType.MSG_S2C_QuitAmuseRoomSuc)
        {
        }

        /// <summary>
        /// Quit type, destination (RoomQuitToOther), then the id of the role who kicked us.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The layout is two bytes and then a uint, six bytes in all. A body shorter than that
            // fails through Decode's read-error check, since this method always returns true.
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementRoomSuc();
        }
    }
}
