/*
 * Builds the client-to-server bug report message, whose body is just the m_BugList string written
 * by doEncode.
 */
namespace PrideLor.Client.Network.SystemSetting
{
    public class GameMsg_C2S_Msg_BugReport : GameMsgBase
    {
		public string m_BugList = string.Empty;

		public GameMsg_C2S_Msg_BugReport()
			: base( GameMsgType.MSG_C2S_BugReport )
		{
		}

		public override bool doEncode( NetWriteBuffer DataOut )
		{
			DataOut.PutString( m_BugList );
			return true;
		}
	}
}
