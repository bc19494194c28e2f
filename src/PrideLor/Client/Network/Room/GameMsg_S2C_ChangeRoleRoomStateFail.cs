namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player's state could not change. The body is the tip key of the reason.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomStateFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_ChangeRoleRoomStateFail() : base(GameMsgType.MSG_S2C_ChangeRoleRoomStateFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strError);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomStateFail();
        }
    }
}
