namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Asks to enter without a password; a locked room answers with GameMsg_S2C_RequestAmusementRoomPwd.
    /// </summary>
    public class GameMsg_C2S_TryEnterAmusementRoom : GameMsgBase
    {
        public uint m_RoomId = 0;

        public GameMsg_C2S_TryEnterAmusementRoom()
            : base(GameMsgType.MSG_C2S_TryEnterAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoomId);
            return true;
        }
    }
}
