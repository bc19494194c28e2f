/*
 * Decodes the GetMyAnnouncement reply by handing the entire body to a new StarShowMyAnnounce's
 * doDecode. CreateMsg supplies the empty instance to decode into.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_GetMyAnnounceRes : GameMsgBase
	{
		public StarShowMyAnnounce m_Announce;
		public GameMsg_S2C_StarShow_GetMyAnnounceRes()
			: base(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_Announce = new StarShowMyAnnounce();
			this.m_Announce.doDecode(DataIn);
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_GetMyAnnounceRes();
		}
	}
}
