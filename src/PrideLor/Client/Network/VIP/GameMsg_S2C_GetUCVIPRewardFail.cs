namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward of a user-centre VIP level could not be taken; errorStr is the tip key.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardFail : GameMsgBase
    {
        public string errorStr = string.Empty;

        public GameMsg_S2C_GetUCVIPRewardFail() : base(GameMsgType.MSG_S2C_GainUCVIPRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardFail();
        }
    }
}
