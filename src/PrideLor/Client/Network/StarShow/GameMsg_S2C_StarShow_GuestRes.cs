/*
 * Decodes the Guest reply as a one-byte result code cast to StarShowGuestRes, then the unsigned
 * 32-bit friend ID it concerns. The reads must follow the sender's field order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_GuestRes : GameMsgBase
	{
		public StarShowGuestRes m_nGuestRes;
		public uint m_FriendId;
		public GameMsg_S2C_StarShow_GuestRes()
			: base(GameMsgType.MSG_S2C_StarShow_GuestRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_nGuestRes = (StarShowGuestRes)DataIn.GetByte();
			this.m_FriendId = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_GuestRes();
		}
	}
}
