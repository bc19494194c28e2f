/*
 * Decodes the main stage list response in two count-prefixed sections: picture entries read by
 * LanternPictureInfo, then zone briefs read by LanternInstanceZoneBriefInfo.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//Request MainStage List Response
	public class GameMsg_S2C_RequestMainStageListRes : GameMsgBase
	{
		public GameMsg_S2C_RequestMainStageListRes()
			: base(GameMsgType.MSG_S2C_RequestMainStageListRes)
		{}

		public List<LanternPictureInfo> m_MainPicNameList = new List<LanternPictureInfo>();

		// detail data
		public List<LanternInstanceZoneBriefInfo> m_MainStageList = new List<LanternInstanceZoneBriefInfo>();
		

		public override bool doDecode(NetReadBuffer DataIn)
		{
			ushort nPicNameCount = DataIn.GetUShort();
			for (int i = 0; i < nPicNameCount; i ++)
			{
				LanternPictureInfo picInfo = new LanternPictureInfo();
				picInfo.DoDecode(DataIn);
				m_MainPicNameList.Add(picInfo);
			}

			// zoneInfo is reassigned to a new object on each pass, so every list entry is a
			// separate object.
			LanternInstanceZoneBriefInfo zoneInfo = null;

			// The zone count is read only after the last picture entry, so a misread picture entry
			// shifts this count too.
			ushort zoneCount = DataIn.GetUShort();
			for (int i = 0; i < zoneCount; i ++)
			{
				zoneInfo = new LanternInstanceZoneBriefInfo();
				zoneInfo.DoDecode(DataIn);
				m_MainStageList.Add(zoneInfo);
			}
			
			return true;
		}
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestMainStageListRes();
		}
	}

}
