/*
 * Reply to an amusement invite. doEncode writes the accept flag followed by the room ID as an
 * unsigned int, in that order.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_AmusementInviteResponse : GameMsgBase
	{

		public bool m_bAccept = false;
		
		public uint m_nRoomID = 0;
		
		
		public GameMsg_C2S_AmusementInviteResponse()
			: base(GameMsgType.MSG_C2S_AmuseInviteeResponse)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutBool(m_bAccept);
			DataOut.PutUInt(m_nRoomID);
			return true;
		}
	}
}
