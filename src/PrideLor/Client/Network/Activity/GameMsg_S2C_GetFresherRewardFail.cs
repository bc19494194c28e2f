namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// A fresher reward could not be claimed; the tip key of the reason.
    /// </summary>
    public class GameMsg_S2C_GetFresherRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetFresherRewardFail() : base(GameMsgType.MSG_S2C_GetFresherRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherRewardFail();
        }
    }
}
