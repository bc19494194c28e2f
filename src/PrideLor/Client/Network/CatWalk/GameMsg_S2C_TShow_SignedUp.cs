/*
 * Notice with no payload. doDecode reads nothing and returns true, so only its type carries
 * meaning.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_SignedUp : GameMsgBase
	{
		public GameMsg_S2C_TShow_SignedUp()
			: base(GameMsgType.MSG_S2C_TShow_SignedUp)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_TShow_SignedUp();
		}
	}
}
