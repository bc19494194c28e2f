namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Turns one option setting (GameSettingType) on or off; answered by OptionSettingSuc/Fail.
    /// </summary>
    public class GameMSG_C2S_OptionSetting : GameMsgBase
    {
        public byte m_nOption = 0;
        public byte m_bState = 0;

        public GameMSG_C2S_OptionSetting() : base(GameMsgType.MSG_C2S_OptionSetting)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOption);
            DataOut.PutByte(m_bState);
            return true;
        }
    }
}
