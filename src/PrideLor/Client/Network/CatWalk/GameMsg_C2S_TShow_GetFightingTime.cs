/*
 * Fighting-time request whose message type is all it sends. doEncode writes no bytes.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_C2S_TShow_GetFightingTime : GameMsgBase
	{
		public GameMsg_C2S_TShow_GetFightingTime()
			: base(GameMsgType.MSG_C2S_TShow_GetFightingTime)
		{
		}

		override public bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
