namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Exchanges medal points for the medal m_nID; the scene ID follows.
    /// </summary>
    public class GameMsg_C2S_Medal_Exchange : GameMsgBase
    {
        public int m_nID;
        public byte m_nSceneID;

        public GameMsg_C2S_Medal_Exchange()
            : base(GameMsgType.MSG_C2S_MedalExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nID);
            DataOut.PutByte(m_nSceneID);
            return true;
        }
    }
}
