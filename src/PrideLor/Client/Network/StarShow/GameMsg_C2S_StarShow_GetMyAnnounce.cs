/*
 * Sends a body-less request of the GetMyAnnouncement message type, so encoding writes nothing and
 * returns true.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_GetMyAnnounce : GameMsgBase
	{
		public GameMsg_C2S_StarShow_GetMyAnnounce()
			: base(GameMsgType.MSG_C2S_StarShow_GetMyAnnouncement)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
