/*
 * Carries the name, password, type and phone OS of a new lantern room to the server. doEncode
 * writes the four fields and doDecode reads them back in the same order, so the two must change
 * together.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Creates a lantern room.
    /// </summary>
    public class GameMsg_C2S_CreateLanternRoom : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType;
        public byte m_nPhoneOS;

        public GameMsg_C2S_CreateLanternRoom() : base(GameMsgType.MSG_C2S_CreateLanternRoom)
        {
        }

        /// <summary>
        /// Wire order: m_strRoomName, m_strRoomPwd, m_nRoomType, m_nPhoneOS.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The order here must match doDecode, which reads the two strings before the two
            // bytes.
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_nRoomType = DataIn.GetByte();
            m_nPhoneOS = DataIn.GetByte();
            return true;
        }
    }
}
