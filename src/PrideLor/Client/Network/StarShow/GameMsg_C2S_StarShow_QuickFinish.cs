/*
 * Sends one string ID for the QuickFinish message type and substitutes an empty string for null,
 * so the field is still written.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_QuickFinish : GameMsgBase
	{
		public string m_StrID;
		public GameMsg_C2S_StarShow_QuickFinish()
			: base(GameMsgType.MSG_C2S_StarShow_QuickFinish)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString((this.m_StrID == null) ? string.Empty : this.m_StrID);
			return true;
		}
	}
}
