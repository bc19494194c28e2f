/*
 * Carries the host's request to change one room position's state as three bytes: the role room
 * type and position pick the slot, and the third byte is the new state. doEncode and doDecode use
 * the same order, so a message round-trips unchanged.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host opens or closes a position.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomPosState : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoomPosState;

        public GameMsg_C2S_ChangeRoomPosState() : base(GameMsgType.MSG_C2S_ChangeRoomPosState)
        {
        }

        /// <summary>
        /// Wire order: m_nRoleRoomType, m_nRoleRoomPos, m_nRoomPosState.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutByte(m_nRoomPosState);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All three fields are bytes, so reading them out of the write order would swap values
            // without any error.
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoomPosState = DataIn.GetByte();
            return true;
        }
    }
}
