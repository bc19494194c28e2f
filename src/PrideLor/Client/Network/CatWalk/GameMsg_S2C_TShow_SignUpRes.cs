/*
 * Reads the sign-up result as one byte cast straight to ETShowSignUpRes, so undefined values still
 * decode without error.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_SignUpRes : GameMsgBase
	{
		public ETShowSignUpRes m_eResult;
		
		public GameMsg_S2C_TShow_SignUpRes()
			: base(GameMsgType.MSG_S2C_TShow_SignUpRes)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowSignUpRes)(DataIn.GetByte());
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_TShow_SignUpRes();
		}
	}
}
