namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host hands the room to the player at a position.
    /// </summary>
    public class GameMsg_C2S_PromoteRoomHost : GameMsgBase
    {
        public byte m_nNewHostType;
        public byte m_nNewHostPos;

        public GameMsg_C2S_PromoteRoomHost() : base(GameMsgType.MSG_C2S_PromoteRoomHost)
        {
        }

        /// <summary>
        /// Wire order: m_nNewHostType, m_nNewHostPos.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nNewHostType);
            DataOut.PutByte(m_nNewHostPos);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nNewHostType = DataIn.GetByte();
            m_nNewHostPos = DataIn.GetByte();
            return true;
        }
    }
}
