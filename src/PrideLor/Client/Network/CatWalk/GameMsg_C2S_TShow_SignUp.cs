/*
 * Sign-up request with an empty body. doEncode only returns true.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_C2S_TShow_SignUp : GameMsgBase
	{
		public GameMsg_C2S_TShow_SignUp()
			: base(GameMsgType.MSG_C2S_TShow_SignUp)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
