namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Result of claiming a goal's medal (eMedalGetConditionReward) and the goal it was for.
    /// </summary>
    public class GameMsg_S2C_Medal_GetConditionReward : GameMsgBase
    {
        public byte m_nErrorCode;
        public int m_nConditionID;

        public GameMsg_S2C_Medal_GetConditionReward()
            : base(GameMsgType.MSG_S2C_GET_MEDAL)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nConditionID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_GetConditionReward();
        }
    }
}
