/*
 * Outgoing request sent under MSG_C2S_CreateFairyLandGuideRoom whose whole body is the single
 * m_nPhoneOS byte; doEncode always returns true.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewCreateGuideRoom : GameMsgBase
    {
        public byte m_nPhoneOS;

        public GameMsg_C2S_NewCreateGuideRoom() : base(GameMsgType.MSG_C2S_CreateFairyLandGuideRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
