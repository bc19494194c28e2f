/*
 * Carries the player's room state to the server as two single bytes, the room type and then the
 * state, and reads them back in that same order.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player's state (waiting, ready) in the room.
    /// </summary>
    public class GameMsg_C2S_ChangeRoleRoomState : GameMsgBase
    {
        public byte m_RoomType;
        public byte m_nRoleRoomState;

        public GameMsg_C2S_ChangeRoleRoomState() : base(GameMsgType.MSG_C2S_ChangeRoleRoomState)
        {
        }

        /// <summary>
        /// Wire order: m_RoomType, m_nRoleRoomState.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_RoomType);
            DataOut.PutByte(m_nRoleRoomState);
            return true;
        }

        /// <summary>
        /// Reads the fields in the order doEncode writes them, so any change to one order must be
        /// made to the other as well, or the two fields swap.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomType = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();
            return true;
        }
    }
}
