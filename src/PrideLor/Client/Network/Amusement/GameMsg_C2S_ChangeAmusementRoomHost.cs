/*
 * Request that sends only the chosen new host's ID as an unsigned int under
 * MSG_C2S_AmusePromoteHost.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_ChangeAmusementRoomHost : GameMsgBase
	{
		public uint m_NewHostID = 0;
		
		
		public GameMsg_C2S_ChangeAmusementRoomHost()
			: base(GameMsgType.MSG_C2S_AmusePromoteHost)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_NewHostID);
			return true;
		}
	}
}
