namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward items of a user-centre VIP level could not be fetched; errorStr is the tip key.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailFail : GameMsgBase
    {
        public string errorStr = string.Empty;

        public GameMsg_S2C_GetUCVIPRewardDetailFail() : base(GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailFail();
        }
    }
}
