/*
 * Decodes an invitation into a room: the room type and id, the song mode, and the inviter's id,
 * name and VIP state.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Another player invites the main player into a room.
    /// </summary>
    public class GameMsg_S2C_InviteeNotice : GameMsgBase
    {
        public byte m_nRoomType = 0;
        public uint m_nRoomID = 0;
        public byte m_nSongMode = 0;
        public uint m_nInviterId = 0;
        public string m_strInviterName = string.Empty;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public GameMsg_S2C_InviteeNotice() : base(GameMsgType.MSG_S2C_InviteeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The read order is fixed: type byte, room id uint, song mode byte, inviter id uint,
            // name string, VIP bool, VIP level ushort. Any change on the server side must be made
            // here at the same position.
            m_nRoomType = DataIn.GetByte();
            m_nRoomID = DataIn.GetUInt();
            m_nSongMode = DataIn.GetByte();
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeNotice();
        }
    }
}
