/*
 * Decodes the announcements-list reply by creating a StarShowOfficeAnnounce and letting its own
 * doDecode read the whole body. The message adds no fields of its own.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_GetAnnounceList : GameMsgBase
	{
		public StarShowOfficeAnnounce m_OfficeInfo;
		public GameMsg_S2C_StarShow_GetAnnounceList()
			: base(GameMsgType.MSG_S2C_StarShow_AnnouncementsList)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_OfficeInfo = new StarShowOfficeAnnounce();
			this.m_OfficeInfo.doDecode(DataIn);
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_GetAnnounceList();
		}
	}
}
