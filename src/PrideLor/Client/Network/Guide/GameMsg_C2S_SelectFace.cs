namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_SelectFace : GameMsgBase
    {
        public byte m_style;

        public GameMsg_C2S_SelectFace() : base(GameMsgType.MSG_C2S_SelectFace) { }

        /// <summary>
        /// The chosen newcomer style index as one byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_style);
            return true;
        }
    }
}
