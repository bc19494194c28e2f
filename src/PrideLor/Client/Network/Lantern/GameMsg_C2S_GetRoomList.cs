namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for a page of the lobby's room list (all rooms, or only the waiting ones, of a mode).
    /// </summary>
    public class GameMsg_C2S_GetRoomList : GameMsgBase
    {
        public bool m_bAll;
        public byte m_nMode;
        public byte m_nPage;

        public GameMsg_C2S_GetRoomList() : base(GameMsgType.MSG_C2S_GetRoomList)
        {
        }

        /// <summary>
        /// Wire order: m_bAll, m_nMode, m_nPage.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAll);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAll = DataIn.GetBool();
            m_nMode = DataIn.GetByte();
            m_nPage = DataIn.GetByte();
            return true;
        }
    }
}
