/*
 * Asks to join a lantern room by id with its password, as a dancer or in the audience. Encoding
 * and decoding follow the same three-field order.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Enters a lantern room with its password.
    /// </summary>
    public class GameMsg_C2S_EnterLanternRoom : GameMsgBase
    {
        public uint m_nRoomID;
        /// <summary>
        /// Starts empty, so an unset password is sent as an empty string.
        /// </summary>
        public string m_strRoomPwd = string.Empty;
        /// <summary>
        /// True asks for an audience place; false asks for a dancer place.
        /// </summary>
        public bool m_bAudience;

        public GameMsg_C2S_EnterLanternRoom() : base(GameMsgType.MSG_C2S_EnterLanternRoom)
        {
        }

        /// <summary>
        /// Wire order: m_nRoomID, m_strRoomPwd, m_bAudience.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutBool(m_bAudience);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bAudience = DataIn.GetBool();
            return true;
        }
    }
}
