namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Tells the room the player went to dress (mall, bag or cloth effects) from the room.
    /// </summary>
    public class GameMsg_C2S_InEquip : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_InEquip() : base(GameMsgType.MSG_C2S_InEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
