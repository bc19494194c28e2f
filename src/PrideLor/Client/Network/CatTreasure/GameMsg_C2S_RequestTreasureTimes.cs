/*
 * Requests a treasure draw by sending the treasure type byte followed by the shake type byte. Both
 * default to 0.
 */
namespace PrideLor.Client.Network.CatTreasure
{
	public class GameMsg_C2S_RequestTreasureTimes : GameMsgBase
	{
		public byte m_TreasureType = 0;
		public byte m_ShakeType = 0;
		
		public GameMsg_C2S_RequestTreasureTimes()
			: base(GameMsgType.MSG_C2S_RequestTreasureTimes)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_TreasureType);
			DataOut.PutByte(m_ShakeType);
			return true;
		}
	}
}
