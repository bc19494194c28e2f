/*
 * Enter request with an empty payload. doEncode writes nothing and returns true.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_C2S_TShow_Enter : GameMsgBase
	{
		public GameMsg_C2S_TShow_Enter()
			: base(GameMsgType.MSG_C2S_TShow_Enter)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
