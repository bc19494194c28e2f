/*
 * Decodes an unsigned short count followed by that many StarShowFriendInfo records into a fresh
 * m_InfoList. Each record's doDecode reads its own fields in turn.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_SyncAllFriendsData : GameMsgBase
	{
		public List<StarShowFriendInfo> m_InfoList;
		public GameMsg_S2C_StarShow_SyncAllFriendsData()
			: base(GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_InfoList = new List<StarShowFriendInfo>();
			StarShowFriendInfo starShowFriendInfo = null;
			ushort count = DataIn.GetUShort();
			// An int counter runs against the ushort count, and a count of 0 leaves an empty list
			// rather than null.
			for (int i = 0; i < count; i++)
			{
				starShowFriendInfo = new StarShowFriendInfo();
				starShowFriendInfo.doDecode(DataIn);
				this.m_InfoList.Add(starShowFriendInfo);
			}
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_SyncAllFriendsData();
		}
	}
}
