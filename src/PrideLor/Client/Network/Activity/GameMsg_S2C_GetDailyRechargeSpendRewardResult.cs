namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Result of a daily recharge/spend reward claim: the error code (0 is success) and the index
    /// of the claimed entry.
    /// </summary>
    public class GameMsg_S2C_GetDailyRechargeSpendRewardResult : GameMsgBase
    {
        public enum ErrType
        {
            Sucess = 0,
        }

        public int m_nError = 0;
        public int m_nIndex = 0;

        public GameMsg_S2C_GetDailyRechargeSpendRewardResult() : base(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetInt();
            m_nIndex = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDailyRechargeSpendRewardResult();
        }
    }
}
