namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// An option setting could not be changed; m_strErr is the text shown.
    /// </summary>
    public class GameMSG_S2C_OptionSettingFail : GameMsgBase
    {
        public string m_strErr = string.Empty;

        public GameMSG_S2C_OptionSettingFail() : base(GameMsgType.MSG_S2C_OptionSettingFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strErr = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OptionSettingFail();
        }
    }
}
