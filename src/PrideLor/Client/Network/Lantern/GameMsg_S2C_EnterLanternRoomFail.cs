/*
 * Decodes the server's reply that entering a lantern room failed, reading one error-type byte;
 * CreateMsg returns a new instance to decode into.
 */
namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_EnterLanternRoomFail : GameMsgBase
	{
		public GameMsg_S2C_EnterLanternRoomFail()
			:base(GameMsgType.MSG_S2C_EnterLanternRoomFail)
		{
			
		}
		
		public byte m_nErrorType;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			return true;
		}	
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterLanternRoomFail();
		}
	}
}
