namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal goal has been finished and can be claimed.
    /// </summary>
    public class GameMsg_S2C_GetCompleteMedal : GameMsgBase
    {
        public int m_nConditionID;

        public GameMsg_S2C_GetCompleteMedal()
            : base(GameMsgType.MSG_S2C_GetCompleteMedal)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nConditionID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCompleteMedal();
        }
    }
}
