/*
 * Asks to leave a lantern room, encoding m_nQuitTo as its only byte, with no null check on the
 * buffer.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_QuitLanternRoom : GameMsgBase
	{
		public GameMsg_C2S_QuitLanternRoom()
			:base(GameMsgType.MSG_C2S_QuitLanternRoom)
		{
		}
		
		public byte		m_nQuitTo;
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nQuitTo);
			return true;
		}
	}
}
