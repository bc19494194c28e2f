/*
 * Reports a finished guide step to the server; the LanternGuideStep value is cast to a single byte
 * when written.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_LanternUpdateGuide : GameMsgBase
	{
		public GameMsg_C2S_LanternUpdateGuide()
			:base(GameMsgType.MSG_C2S_LanternUpdateGuide)
		{
		}
		
		public LanternGuideStep m_FinishGuideId;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte((byte)m_FinishGuideId);
			return true;
		}
		
	}
}
