namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Claims one daily recharge/spend reward entry; only the int index is sent.
    /// </summary>
    public class GameMsg_C2S_RequestGetDailyRechargeSpendReward : GameMsgBase
    {
        public int m_nIndex = 0;

        public GameMsg_C2S_RequestGetDailyRechargeSpendReward() : base(GameMsgType.MSG_C2S_RequestGetDailyRechargeSpendReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nIndex);
            return true;
        }
    }
}
