/*
 * Decodes the themed stage list response with the same layout as the main stage list:
 * count-prefixed picture entries, then count-prefixed zone briefs.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//Request  ThemedStage List Response
	public class GameMsg_S2C_RequestThemedStageListRes : GameMsgBase
	{
		public GameMsg_S2C_RequestThemedStageListRes()
			: base(GameMsgType.MSG_S2C_RequestThemedStageListRes)
		{}

		/// <summary>
		/// Entries are appended without clearing, so decoding relies on a fresh instance such as
		/// the one CreateMsg returns.
		/// </summary>
		public List<LanternPictureInfo> m_ThemedPicNameList = new List<LanternPictureInfo>();

		// detail data
		public List<LanternInstanceZoneBriefInfo> m_ThemedStageList = new List<LanternInstanceZoneBriefInfo>();
		

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Pictures must be read first; the zone count follows directly after the last picture
			// entry.
			ushort nPicNameCount = DataIn.GetUShort();
			for (int i = 0; i < nPicNameCount; i ++)
			{
				LanternPictureInfo picInfo = new LanternPictureInfo();
				picInfo.DoDecode(DataIn);
				m_ThemedPicNameList.Add(picInfo);
			}

			LanternInstanceZoneBriefInfo zoneInfo = null;
			
			ushort zoneCount = DataIn.GetUShort();
			for (int i = 0; i < zoneCount; i ++)
			{
				zoneInfo = new LanternInstanceZoneBriefInfo();
				zoneInfo.DoDecode(DataIn);
				m_ThemedStageList.Add(zoneInfo);
			}
			
			return true;
		}
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestThemedStageListRes();
		}
	}

}
