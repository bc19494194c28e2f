/*
 * Asks to enter an amusement room with a password: the room id as a uint, then the password
 * string.
 */
namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_C2S_RequestEnterAmusementRoom : GameMsgBase
    {
        public uint m_RoomId = 0;
        public string m_RoomPwd = string.Empty;

        public GameMsg_C2S_RequestEnterAmusementRoom()
            : base(GameMsgType.MSG_C2S_EnterAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoomId);
            // Written after the id; if no password was set, the default empty string is sent.
            DataOut.PutString(m_RoomPwd);
            return true;
        }
    }
}
