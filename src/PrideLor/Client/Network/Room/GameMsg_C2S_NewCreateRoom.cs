/*
 * Outgoing room-creation request; doEncode writes the name and password strings first, then the
 * room type byte and the m_nPhoneOS byte, so the receiver must read them in exactly this order.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewCreateRoom : GameMsgBase
    {
        public string m_StrRoomName;
        public string m_StrRoomPwd;
        public byte m_nRoomType;
        public byte m_nPhoneOS;

        public GameMsg_C2S_NewCreateRoom() : base(GameMsgType.MSG_C2S_NewCreateRoom)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_StrRoomName);
            DataOut.PutString(m_StrRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
