namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks to enter a lantern room of the lobby's list.
    /// </summary>
    public class GameMsg_C2S_TryEnterLanternRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public bool m_bAudience;
        public byte m_nPhoneOS;

        public GameMsg_C2S_TryEnterLanternRoom() : base(GameMsgType.MSG_C2S_TryEnterLanternRoom)
        {
        }

        /// <summary>
        /// Wire order: m_nRoomID, m_bAudience, m_nPhoneOS.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutBool(m_bAudience);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_bAudience = DataIn.GetBool();
            m_nPhoneOS = DataIn.GetByte();
            return true;
        }
    }
}
