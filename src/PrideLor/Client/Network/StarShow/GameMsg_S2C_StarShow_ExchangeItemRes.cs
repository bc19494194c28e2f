/*
 * Decodes the server reply as a one-byte result code followed by an unsigned 32-bit mall ID, and
 * CreateMsg supplies a fresh instance to decode into.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_ExchangeItemRes : GameMsgBase
	{
		public StarShowExchangeItemRes m_ExchangeItemRes;
		public uint m_nMallId;
		public GameMsg_S2C_StarShow_ExchangeItemRes()
			: base(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The byte is cast straight to the enum, so a code with no named member still decodes
			// as a bare numeric enum value.
			this.m_ExchangeItemRes = (StarShowExchangeItemRes)DataIn.GetByte();
			this.m_nMallId = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_ExchangeItemRes();
		}
	}
}
