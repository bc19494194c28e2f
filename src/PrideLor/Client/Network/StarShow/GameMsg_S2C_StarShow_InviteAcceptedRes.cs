/*
 * Decodes the InviteAccepted reply as a one-byte result cast to StarShowInviteAcceptedRes, then an
 * unsigned 32-bit friend ID, read in that fixed order. CreateMsg returns an empty instance for
 * decoding.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_InviteAcceptedRes : GameMsgBase
	{
		public StarShowInviteAcceptedRes m_nAcceptedRes;
		public uint m_nFriendID;
		public GameMsg_S2C_StarShow_InviteAcceptedRes()
			: base(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_nAcceptedRes = (StarShowInviteAcceptedRes)DataIn.GetByte();
			this.m_nFriendID = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_InviteAcceptedRes();
		}
	}
}
