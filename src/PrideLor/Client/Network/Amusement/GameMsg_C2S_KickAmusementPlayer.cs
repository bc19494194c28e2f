/*
 * Asks to kick one player from the room by sending that role's ID as an unsigned int.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_KickAmusementPlayer : GameMsgBase
	{
		public uint m_RoleId = 0;
		
		
		public GameMsg_C2S_KickAmusementPlayer()
			: base(GameMsgType.MSG_C2S_AmuseKickPlayer)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RoleId);
			return true;
		}
	}
}
