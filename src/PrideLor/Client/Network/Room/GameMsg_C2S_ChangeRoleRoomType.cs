namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player moves to the dancers or the audience.
    /// </summary>
    public class GameMsg_C2S_ChangeRoleRoomType : GameMsgBase
    {
        public byte m_nRoleRoomType;

        public GameMsg_C2S_ChangeRoleRoomType() : base(GameMsgType.MSG_C2S_ChangeRoleRoomType)
        {
        }

        /// <summary>
        /// Wire order: m_nRoleRoomType.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            return true;
        }
    }
}
