/*
 * Decodes a one-field server message: a single bool saying whether the daily recharge/spend reward
 * can be claimed now.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Tells whether a daily recharge/spend reward can be claimed now.
    /// </summary>
    public class GameMsg_S2C_SynDailyRechargeSpendRewardState : GameMsgBase
    {
        /// <summary>
        /// This stays false until doDecode has read the flag.
        /// </summary>
        public bool m_bCanHave = false;

        public GameMsg_S2C_SynDailyRechargeSpendRewardState() : base(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is only this one bool, so doDecode always returns true after reading it.
            m_bCanHave = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynDailyRechargeSpendRewardState();
        }
    }
}
