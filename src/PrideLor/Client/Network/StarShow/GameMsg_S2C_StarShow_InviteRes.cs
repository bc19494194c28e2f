/*
 * Decodes the Invite reply in wire order: a one-byte result code cast to StarShowInviteRes, the
 * unsigned 32-bit friend ID, then an unsigned 32-bit invite time stored as read.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_InviteRes : GameMsgBase
	{
		public StarShowInviteRes m_InviteRes;
		public uint m_nFriendID;
		public uint m_nInviteTime;
		public GameMsg_S2C_StarShow_InviteRes()
			: base(GameMsgType.MSG_S2C_StarShow_InviteRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_InviteRes = (StarShowInviteRes)DataIn.GetByte();
			this.m_nFriendID = DataIn.GetUInt();
			this.m_nInviteTime = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_InviteRes();
		}
	}
}
