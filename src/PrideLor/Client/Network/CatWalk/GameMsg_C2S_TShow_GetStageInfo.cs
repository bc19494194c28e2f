/*
 * Stage info request carrying no payload. doEncode writes nothing and reports success.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_C2S_TShow_GetStageInfo : GameMsgBase
	{
		public GameMsg_C2S_TShow_GetStageInfo()
			: base(GameMsgType.MSG_C2S_TShow_GetStageInfo)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
