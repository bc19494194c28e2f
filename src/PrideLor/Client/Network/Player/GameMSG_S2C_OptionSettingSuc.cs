namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// An option setting was changed; m_bState is its new value (0 is off).
    /// </summary>
    public class GameMSG_S2C_OptionSettingSuc : GameMsgBase
    {
        public byte m_nOption = 0;
        public byte m_bState = 0;

        public GameMSG_S2C_OptionSettingSuc() : base(GameMsgType.MSG_S2C_OptionSettingSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOption = DataIn.GetByte();
            m_bState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OptionSettingSuc();
        }
    }
}
