namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The user-centre VIP reward state could not be fetched; errorStr is the tip key.
    /// </summary>
    public class GameMsg_S2C_UCVIPStateFail : GameMsgBase
    {
        public string errorStr = string.Empty;

        public GameMsg_S2C_UCVIPStateFail() : base(GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UCVIPStateFail();
        }
    }
}
