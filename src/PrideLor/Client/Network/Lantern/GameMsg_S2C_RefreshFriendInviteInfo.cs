/*
 * Decodes updated friend invite info: a 16-bit invite count, then a 16-bit count of invalid friend
 * ids followed by those ids as unsigned 32-bit values.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	// 刷新好友邀请
	public class GameMsg_S2C_RefreshFriendInviteInfo : GameMsgBase
	{
		public GameMsg_S2C_RefreshFriendInviteInfo()
			: base(GameMsgType.MSG_S2C_RefreshFriendInviteInfo)
		{ }

		public ushort                                  	m_nInviteCount;
		public List<uint>      							m_ListInvalidFriendID = new List<uint>();    //无效好友列表

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// m_nInviteCount comes first and is not the length of the id list; the second 16-bit
			// value is, and a zero there leaves the list empty.
			m_nInviteCount	= DataIn.GetUShort();
			ushort nCount 	= DataIn.GetUShort();
			for(int i = 0; i < nCount; i++)
            {
                uint lID = DataIn.GetUInt();
                m_ListInvalidFriendID.Add(lID);
            }

			return true;
		}

		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshFriendInviteInfo();
		}
	}
}
