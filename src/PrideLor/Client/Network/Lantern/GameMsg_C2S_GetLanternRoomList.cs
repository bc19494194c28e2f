/*
 * Requests one page of the lantern room list, encoding the all flag, a one-byte zone id and a
 * 16-bit page number in that fixed order.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_GetLanternRoomList : GameMsgBase
	{
		public GameMsg_C2S_GetLanternRoomList()
			:base(GameMsgType.MSG_C2S_GetLanternRoomList)
		{
			
		}
		
		public bool		m_bAll;
		public byte		m_nZoneID;
		public UInt16	m_nPage;
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutBool(m_bAll);
			DataOut.PutByte(m_nZoneID);
			DataOut.PutUShort(m_nPage);
			return true;
		}
		
	}
}
