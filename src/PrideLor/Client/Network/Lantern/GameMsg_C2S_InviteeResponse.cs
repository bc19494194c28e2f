/*
 * Replies to an invitation with whether it is accepted, the room id and type of the invitation,
 * and the phone OS.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Answers an invitation into a room.
    /// </summary>
    public class GameMsg_C2S_InviteeResponse : GameMsgBase
    {
        public bool m_bAccept;
        public uint m_nRoomID;
        public byte m_nRoomType;
        public byte m_nPhoneOS;

        public GameMsg_C2S_InviteeResponse() : base(GameMsgType.MSG_C2S_InviteeResponse)
        {
        }

        /// <summary>
        /// Wire order: m_bAccept, m_nRoomID, m_nRoomType, m_nPhoneOS.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The accept flag leads. The room id, type and OS still follow on a refusal, because
            // doEncode writes all four fields every time.
            DataOut.PutBool(m_bAccept);
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAccept = DataIn.GetBool();
            m_nRoomID = DataIn.GetUInt();
            m_nRoomType = DataIn.GetByte();
            m_nPhoneOS = DataIn.GetByte();
            return true;
        }
    }
}
