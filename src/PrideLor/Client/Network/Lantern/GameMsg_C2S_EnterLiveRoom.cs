/*
 * Requests entry to one live room by sending the room ID as a uint and then the phone OS byte;
 * both default to zero if unset.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// 请求进入某个演艺厅房间
    /// </summary>
    public class GameMsg_C2S_EnterLiveRoom : GameMsgBase
    {
        /// <summary>
        /// 房间ID
        /// </summary>
        public uint m_nRoomID = 0;

        /// <summary>
        /// 手机操作系统ID
        /// </summary>
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_EnterLiveRoom() : base(GameMsgType.MSG_C2S_EnterLiveRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
