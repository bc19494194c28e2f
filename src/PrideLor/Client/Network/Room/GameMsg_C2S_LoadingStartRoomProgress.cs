namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// How far the player has loaded the match.
    /// </summary>
    public class GameMsg_C2S_LoadingStartRoomProgress : GameMsgBase
    {
        public byte m_nRate;

        public GameMsg_C2S_LoadingStartRoomProgress() : base(GameMsgType.MSG_C2S_LoadingStartRoomProgress)
        {
        }

        /// <summary>
        /// Wire order: m_nRate.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRate);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRate = DataIn.GetByte();
            return true;
        }
    }
}
