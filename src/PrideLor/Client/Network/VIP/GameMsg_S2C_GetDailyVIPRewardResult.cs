namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Reply to the daily VIP reward claim. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_GetDailyVIPRewardResult : GameMsgBase
    {
        public GameMsg_S2C_GetDailyVIPRewardResult() : base(GameMsgType.MSG_S2C_GetDailyVIPRewardResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDailyVIPRewardResult();
        }
    }
}
