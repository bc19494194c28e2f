/*
 * Sends a new room name and a new password as two strings in that fixed order. Both fields start
 * as empty strings.
 */
using System;

namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_ChangeAmusementRoomInfo : GameMsgBase
	{
		public String m_NewName = String.Empty;

		public String m_NewPwd = String.Empty;

		
		public GameMsg_C2S_ChangeAmusementRoomInfo()
			: base(GameMsgType.MSG_C2S_ChangeAmuseRoomInfo)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_NewName);
			DataOut.PutString(m_NewPwd);
			return true;
		}
	}
}
