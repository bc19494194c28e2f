/*
 * Acknowledges an invite with no payload. doDecode reads nothing and returns true, so the message
 * type alone carries the result.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_S2C_InviteAmusementPlayerSuc : GameMsgBase
	{
		public GameMsg_S2C_InviteAmusementPlayerSuc()
			: base(GameMsgType.MSG_S2C_AmuseInvitePlayerSuc)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteAmusementPlayerSuc();
		}
	}
}
