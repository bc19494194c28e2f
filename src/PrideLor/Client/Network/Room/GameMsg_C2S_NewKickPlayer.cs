/*
 * Has the same body as GameMsg_C2S_KickPlayer: role room type and position bytes, then the role id
 * as a uint. Only the message type passed to the base constructor differs, so the receiver tells
 * the two apart by type alone.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host removes the player at a position.
    /// </summary>
    public class GameMsg_C2S_NewKickPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public uint m_nRoleID;

        public GameMsg_C2S_NewKickPlayer() : base(GameMsgType.MSG_C2S_NewKickPlayer)
        {
        }

        /// <summary>
        /// Wire order: m_nRoleRoomType, m_nRoleRoomPos, m_nRoleID.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoleID = DataIn.GetUInt();
            return true;
        }
    }
}
