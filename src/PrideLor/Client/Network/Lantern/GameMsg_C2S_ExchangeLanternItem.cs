/*
 * Requests a lantern item exchange, encoding only the chosen index as one unsigned 32-bit value,
 * with no null check on the buffer.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_ExchangeLanternItem : GameMsgBase
	{
		public GameMsg_C2S_ExchangeLanternItem()
			:base(GameMsgType.MSG_C2S_ExchangeLanternItem)
		{
		}

		public UInt32 m_nIndex;
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nIndex);
			return true;
		}
	}
}
