/*
 * Decodes the InviteRefused reply, whose body is just one unsigned 32-bit friend ID with no result
 * code ahead of it.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_InviteRefusedRes : GameMsgBase
	{
		public uint m_nFriendID;
		public GameMsg_S2C_StarShow_InviteRefusedRes()
			: base(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_nFriendID = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_InviteRefusedRes();
		}
	}
}
