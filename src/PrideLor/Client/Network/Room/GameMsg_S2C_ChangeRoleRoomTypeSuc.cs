namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player moved from one position (dancer or audience) to another.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomTypeSuc : GameMsgBase
    {
        public byte m_nSrcRoleRoomType;
        public byte m_nSrcRoleRoomPos;
        public byte m_nDesRoleRoomType;
        public byte m_nDesRoleRoomPos;
        public byte m_nRoleRoomState;
        public byte m_nRoleTeamColor;

        public GameMsg_S2C_ChangeRoleRoomTypeSuc() : base(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc)
        {
        }

        /// <summary>
        /// Wire order: source type, source position, new type, new position, state, team colour.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSrcRoleRoomType = DataIn.GetByte();
            m_nSrcRoleRoomPos = DataIn.GetByte();
            m_nDesRoleRoomType = DataIn.GetByte();
            m_nDesRoleRoomPos = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();
            m_nRoleTeamColor = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomTypeSuc();
        }
    }
}
