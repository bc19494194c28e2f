/*
 * Cancels a lantern match request; the message carries only its type and encodes no body.
 */
namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_CancelLanternMatch : GameMsgBase
	{
		public GameMsg_C2S_CancelLanternMatch()
			:base(GameMsgType.MSG_C2S_CancelLanternMatch)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
