/*
 * Sends the GuestAll message type with an empty body, so encoding writes nothing and returns true.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_GuestAll : GameMsgBase
	{
		public GameMsg_C2S_StarShow_GuestAll()
			: base(GameMsgType.MSG_C2S_StarShow_GuestAll)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
