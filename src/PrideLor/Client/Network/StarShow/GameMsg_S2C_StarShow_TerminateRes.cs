/*
 * Decodes the Terminate reply as a one-byte result code cast to StarShowTerminateRes, then the
 * unsigned 32-bit friend ID it applies to, in that order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_TerminateRes : GameMsgBase
	{
		public StarShowTerminateRes m_TerminateRes;
		public uint m_nFriendID;
		public GameMsg_S2C_StarShow_TerminateRes()
			: base(GameMsgType.MSG_S2C_StarShow_TerminateRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_TerminateRes = (StarShowTerminateRes)DataIn.GetByte();
			this.m_nFriendID = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_TerminateRes();
		}
	}
}
