/*
 * The whole payload is the single byte m_PhoneOS. It goes out as 0 unless the caller sets it
 * before encoding.
 */
namespace PrideLor.Client.Network.Amusement
{
    ///////////////////////////////////////////////////////////////////
    // brief: 
    // 切换到房间内消息
    ///////////////////////////////////////////////////////////////////

    public class GameMsg_C2S_SwitchToRoom : GameMsgBase
    {
        public byte m_PhoneOS = 0;




        public GameMsg_C2S_SwitchToRoom()
            : base(GameMsgType.MSG_C2S_SwitchToRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PhoneOS);
            return true;
        }
    }
}
