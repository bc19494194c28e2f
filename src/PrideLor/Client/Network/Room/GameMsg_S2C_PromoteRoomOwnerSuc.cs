namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host handed the room to another player.
    /// </summary>
    public class GameMsg_S2C_PromoteRoomOwnerSuc : GameMsgBase
    {
        public byte m_nOldHostType;
        public byte m_nOldHostPos;
        public byte m_nOldHostState;
        public byte m_nNewHostType;
        public byte m_nNewHostPos;
        public byte m_nNewHostState;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_PromoteRoomOwnerSuc() : base(GameMsgType.MSG_S2C_PromoteRoomHostSuc)
        {
        }

        /// <summary>
        /// Wire order: old host type, position, state; new host type, position, state; password.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOldHostType = DataIn.GetByte();
            m_nOldHostPos = DataIn.GetByte();
            m_nOldHostState = DataIn.GetByte();
            m_nNewHostType = DataIn.GetByte();
            m_nNewHostPos = DataIn.GetByte();
            m_nNewHostState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PromoteRoomOwnerSuc();
        }
    }
}
