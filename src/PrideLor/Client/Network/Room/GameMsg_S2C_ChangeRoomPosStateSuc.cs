namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host opened or closed a position.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomPosStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoomPosState;

        public GameMsg_S2C_ChangeRoomPosStateSuc() : base(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc)
        {
        }

        /// <summary>
        /// Wire order: room type, position, position state.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoomPosState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomPosStateSuc();
        }
    }
}
