namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// A spend-for-medal tier could not be claimed; the tip key of the reason.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendForMedalRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetCumulativeSpendForMedalRewardFail() : base(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendForMedalRewardFail();
        }
    }
}
