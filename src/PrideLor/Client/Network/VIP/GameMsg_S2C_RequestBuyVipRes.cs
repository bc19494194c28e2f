namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Reply to buying a VIP card: 0 is success, otherwise m_strErrorTips is the tip key.
    /// </summary>
    public class GameMsg_S2C_RequestBuyVipRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public string m_strErrorTips = string.Empty;

        public GameMsg_S2C_RequestBuyVipRes() : base(GameMsgType.MSG_S2C_RequestBuyVipRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_strErrorTips = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyVipRes();
        }
    }
}
