/*
 * Decodes the NotifyAccepted server message, which carries only an unsigned 32-bit friend ID and
 * no result code.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_NotifyAccepted : GameMsgBase
	{
		public uint m_nFriendID;
		public GameMsg_S2C_StarShow_NotifyAccepted()
			: base(GameMsgType.MSG_S2C_StarShow_NotifyAccepted)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_nFriendID = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_NotifyAccepted();
		}
	}
}
