/*
 * Builds the client request to join a lantern match, writing the zone id and then the phone OS
 * value as one byte each, in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_ApplyLanternMatch : GameMsgBase
	{
		public GameMsg_C2S_ApplyLanternMatch()
			:base(GameMsgType.MSG_C2S_ApplyLanternMatch)
		{
		}
		
		public byte m_nZoneID;
		public byte m_nPhoneOS;
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nZoneID);
			DataOut.PutByte(m_nPhoneOS);
			return true;
		}
	}
}
