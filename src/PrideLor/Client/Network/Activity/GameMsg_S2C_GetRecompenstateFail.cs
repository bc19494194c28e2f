namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The compensation could not be taken; m_strError is the tip key.
    /// </summary>
    public class GameMsg_S2C_GetRecompenstateFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetRecompenstateFail() : base(GameMsgType.MSG_S2C_GetRecompenstateFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecompenstateFail();
        }
    }
}
