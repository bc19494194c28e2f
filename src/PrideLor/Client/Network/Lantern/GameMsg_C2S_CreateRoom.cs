/*
 * Sends the settings of a new ordinary room: name, password, type, theme flag and phone OS.
 * doDecode mirrors doEncode field by field, so a new field must be added to both at the same
 * position.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Creates a room.
    /// </summary>
    public class GameMsg_C2S_CreateRoom : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType;
        /// <summary>
        /// Written as a bool between the type and OS bytes. The lantern room request lacks this
        /// value, so the two layouts differ here.
        /// </summary>
        public bool m_ThemeRoom;
        public byte m_nPhoneOS;

        public GameMsg_C2S_CreateRoom() : base(GameMsgType.MSG_C2S_CreateRoom)
        {
        }

        /// <summary>
        /// Wire order: m_strRoomName, m_strRoomPwd, m_nRoomType, m_ThemeRoom, m_nPhoneOS.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutBool(m_ThemeRoom);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_nRoomType = DataIn.GetByte();
            m_ThemeRoom = DataIn.GetBool();
            m_nPhoneOS = DataIn.GetByte();
            return true;
        }
    }
}
