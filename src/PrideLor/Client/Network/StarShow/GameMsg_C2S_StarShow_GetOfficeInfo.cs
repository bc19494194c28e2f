/*
 * Sends a body-less request tagged with the GetAnnouncements message type, so encoding writes no
 * bytes and returns true.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_GetOfficeInfo : GameMsgBase
	{
		public GameMsg_C2S_StarShow_GetOfficeInfo()
			: base(GameMsgType.MSG_C2S_StarShow_GetAnnouncements)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
