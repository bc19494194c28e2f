/*
 * Decodes an amusement-room invite as six fields in a fixed order: room id, room name, inviter id,
 * inviter name, VIP flag, then VIP level.
 */
namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Someone invites us into their amusement room.
    /// </summary>
    public class GameMsg_S2C_AmusementInviteNotice : GameMsgBase
    {
        public uint m_RoomID = 0;
        public string m_RoomName = string.Empty;
        public uint m_InviterID = 0;
        public string m_InviterName = string.Empty;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel = 0;

        public GameMsg_S2C_AmusementInviteNotice()
            : base(GameMsgType.MSG_S2C_AmuseInviteeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order of these reads is the wire layout, so moving one shifts every later field.
            // doDecode always returns true, so a short body fails only through the read error that
            // Decode checks.
            m_RoomID = DataIn.GetUInt();
            m_RoomName = DataIn.GetPerfixString();
            m_InviterID = DataIn.GetUInt();
            m_InviterName = DataIn.GetPerfixString();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementInviteNotice();
        }
    }
}
