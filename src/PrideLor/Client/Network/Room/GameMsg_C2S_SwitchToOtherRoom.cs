namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Moves the room's players to another kind of room.
    /// </summary>
    public class GameMsg_C2S_SwitchToOtherRoom : GameMsgBase
    {
        public byte m_nOtherRoomType;

        public GameMsg_C2S_SwitchToOtherRoom() : base(GameMsgType.MSG_C2S_SwitchToOtherRoom)
        {
        }

        /// <summary>
        /// Wire order: m_nOtherRoomType.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOtherRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOtherRoomType = DataIn.GetByte();
            return true;
        }
    }
}
