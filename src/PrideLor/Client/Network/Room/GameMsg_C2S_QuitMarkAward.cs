namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player leaves the match's result.
    /// </summary>
    public class GameMsg_C2S_QuitMarkAward : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_QuitMarkAward() : base(GameMsgType.MSG_C2S_QuitMarkAward)
        {
        }

        /// <summary>
        /// Wire order: m_nRoomType.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            return true;
        }
    }
}
