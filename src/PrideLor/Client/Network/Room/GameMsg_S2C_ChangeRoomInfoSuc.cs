namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host renamed the room or changed its password.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomInfoSuc : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd;

        public GameMsg_S2C_ChangeRoomInfoSuc() : base(GameMsgType.MSG_S2C_ChangeRoomInfoSuc)
        {
        }

        /// <summary>
        /// Wire order: name, password, password flag.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomInfoSuc();
        }
    }
}
