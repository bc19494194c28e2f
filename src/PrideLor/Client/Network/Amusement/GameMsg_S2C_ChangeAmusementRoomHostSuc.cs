/*
 * Server confirmation of a host change. doDecode reads the old and new host IDs as unsigned ints,
 * then the room password string, in that wire order. CreateMsg builds an empty instance for it.
 */
using System;

namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_S2C_ChangeAmusementRoomHostSuc : GameMsgBase
	{
		public uint m_OldHostID = 0;

		public uint m_NewHostID = 0;
		
		public String m_RoomPwd = String.Empty; 
		
		
		public GameMsg_S2C_ChangeAmusementRoomHostSuc()
			: base(GameMsgType.MSG_S2C_AmusePromoteHostSuc)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_OldHostID = DataIn.GetUInt();
			m_NewHostID = DataIn.GetUInt();
            m_RoomPwd = DataIn.GetPerfixString(); 
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_ChangeAmusementRoomHostSuc();
		}
	}
}
