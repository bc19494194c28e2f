namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Claims the medal of a finished goal; the scene ID follows.
    /// </summary>
    public class GameMsg_C2S_Medal_GetConditionReward : GameMsgBase
    {
        public int m_nConditionID;
        public byte m_nSceneID;

        public GameMsg_C2S_Medal_GetConditionReward()
            : base(GameMsgType.MSG_C2S_GetMedalConditionReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nConditionID);
            DataOut.PutByte(m_nSceneID);
            return true;
        }
    }
}
