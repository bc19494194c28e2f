/*
 * Decodes the lantern exchange result: an error-type byte followed by the unsigned 32-bit index,
 * read in this order to stay aligned with the stream.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{

	public class GameMsg_S2C_ExchangeLanternResult : GameMsgBase
	{
		public GameMsg_S2C_ExchangeLanternResult()
			:base(GameMsgType.MSG_S2C_ExchangeLanternResult)
		{}

		public byte			m_nErrorType;
		public UInt32		m_nIndex;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			m_nIndex = DataIn.GetUInt();
		
			return true;
		}

		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ExchangeLanternResult();
		}
	}

}
