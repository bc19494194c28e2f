/*
 * Server confirmation of new room settings, read as name, then password, then a has-password flag.
 * The flag comes from its own field on the wire, separate from whether the password string is
 * empty.
 */
using System;

namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_S2C_ChangeAmusementRoomInfoSuc : GameMsgBase
	{
		public String m_NewName = String.Empty;

		public String m_NewPwd = String.Empty;
		
		public bool m_HasPwd;
		
		
		public GameMsg_S2C_ChangeAmusementRoomInfoSuc()
			: base(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			m_NewName = DataIn.GetPerfixString();
			m_NewPwd = DataIn.GetPerfixString();
			m_HasPwd = DataIn.GetBool();
			return true;
		}
		
		public static  GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_ChangeAmusementRoomInfoSuc();
		}
	}
}
