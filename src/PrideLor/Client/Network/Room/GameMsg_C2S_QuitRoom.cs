namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player leaves the room, to the lobby or the world (RoomQuitTo).
    /// </summary>
    public class GameMsg_C2S_QuitRoom : GameMsgBase
    {
        public byte m_nQuitTo;

        public GameMsg_C2S_QuitRoom() : base(GameMsgType.MSG_C2S_QuitRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitTo);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitTo = DataIn.GetByte();
            return true;
        }
    }
}
