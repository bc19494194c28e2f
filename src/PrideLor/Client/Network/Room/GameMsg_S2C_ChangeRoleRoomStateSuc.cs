/*
 * Tells the client that the player in one slot has a new state: the role room type and position
 * bytes pick the slot, and a third byte gives the state. Only decoding is defined here, and
 * CreateMsg returns an empty instance for doDecode to fill.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player's state changed (waiting, ready, ...).
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoleRoomState;

        public GameMsg_S2C_ChangeRoleRoomStateSuc() : base(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc)
        {
        }

        /// <summary>
        /// Wire order: room type, position, state.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The three bytes are read in a fixed order; type and position together name the slot.
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomStateSuc();
        }
    }
}
