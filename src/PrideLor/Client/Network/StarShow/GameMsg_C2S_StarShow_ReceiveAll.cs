/*
 * Sends the ReceiveAll message type with no payload, so encoding writes nothing and returns true.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_ReceiveAll : GameMsgBase
	{
		public GameMsg_C2S_StarShow_ReceiveAll()
			: base(GameMsgType.MSG_C2S_StarShow_ReceiveAll)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
