/*
 * Holds the server's refusal of a cumulative recharge reward claim: CreateMsg returns an empty
 * instance typed as GameMsgBase, then doDecode fills m_strError, the message's only field, from
 * one string read with GetPerfixString.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// A cumulative recharge reward could not be claimed; the reason text.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeRechargeRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetCumulativeRechargeRewardFail() : base(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeRechargeRewardFail();
        }
    }
}
