/*
 * Encodes a zone entry request whose whole body is the one byte m_nLocation.
 */
namespace PrideLor.Client.Network.Player
{
    public class GameMsg_C2S_EnterZone : GameMsgBase
    {
        public GameMsg_C2S_EnterZone() : base ( GameMsgType.MSG_C2S_EnterZone)
        {
        }
	
        public byte m_nLocation;
	
        public override bool doEncode(NetWriteBuffer DataOut )
        {
            DataOut.PutByte(m_nLocation);
            return true;
        }
	
    }
}
