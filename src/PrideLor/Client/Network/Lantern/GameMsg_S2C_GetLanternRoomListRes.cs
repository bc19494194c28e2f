/*
 * Decodes one page of the lantern room list: current page, total count, the number of rooms on
 * this page, then that many LanternRoomBriefInfo records.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_GetLanternRoomListRes : GameMsgBase
	{
		public GameMsg_S2C_GetLanternRoomListRes()
			:base(GameMsgType.MSG_S2C_GetLanternRoomListRes)
		{
		}
		
		public UInt16								m_nCurPage;
		/// <summary>
		/// m_nTotalCount is only stored; the loop length comes from the third value read,
		/// m_nCurCount.
		/// </summary>
		public UInt16								m_nTotalCount;
		/// <summary>
		/// m_nCurCount is private; for a fresh instance it ends up equal to m_RoomInfoList.Count
		/// after decoding.
		/// </summary>
		private UInt16								m_nCurCount;
		public List<LanternRoomBriefInfo>			m_RoomInfoList = new List<LanternRoomBriefInfo>();
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCurPage		= DataIn.GetUShort();
			m_nTotalCount	= DataIn.GetUShort();
			m_nCurCount		= DataIn.GetUShort();
			for(int i = 0; i < m_nCurCount; ++i) 
			{
				LanternRoomBriefInfo RoomInfo = new LanternRoomBriefInfo();
				RoomInfo.doDecode(DataIn);
				m_RoomInfoList.Add(RoomInfo);
			}
			return true;
		}	
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetLanternRoomListRes();
		}
	}
}
