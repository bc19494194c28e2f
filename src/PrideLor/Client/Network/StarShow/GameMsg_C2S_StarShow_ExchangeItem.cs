/*
 * Builds the client request that carries one item index, written as a single unsigned 32-bit
 * value.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_ExchangeItem : GameMsgBase
	{
		public uint m_nIndex;
		public GameMsg_C2S_StarShow_ExchangeItem()
			: base(GameMsgType.MSG_C2S_StarShow_ExchangeItem)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(this.m_nIndex);
			return true;
		}
	}
}
