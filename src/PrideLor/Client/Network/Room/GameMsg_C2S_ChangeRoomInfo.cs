namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host renames the room or changes its password.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomInfo : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_C2S_ChangeRoomInfo() : base(GameMsgType.MSG_C2S_ChangeRoomInfo)
        {
        }

        /// <summary>
        /// Wire order: m_strRoomName, m_strRoomPwd.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }
    }
}
