namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Reply to the yearly VIP reward claim. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_GetYearVIPReward : GameMsgBase
    {
        public GameMsg_S2C_GetYearVIPReward() : base(GameMsgType.MSG_S2C_GetYearlyVIPRewardResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetYearVIPReward();
        }
    }
}
