namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks the lobby's quick match for a room of the mode.
    /// </summary>
    public class GameMsg_C2S_ApplyMatch : GameMsgBase
    {
        public byte m_nMode;
        public byte m_nPhoneOS;

        public GameMsg_C2S_ApplyMatch() : base(GameMsgType.MSG_C2S_ApplyMatch)
        {
        }

        /// <summary>
        /// Wire order: m_nMode, m_nPhoneOS.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMode = DataIn.GetByte();
            m_nPhoneOS = DataIn.GetByte();
            return true;
        }
    }
}
