/*
 * Receives a reminder text, read with GetPerfixString. m_strReminder has no initializer and stays
 * null until doDecode runs.
 */
using System;

namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_SignUpReminder : GameMsgBase
	{
		public String m_strReminder;
		
		public GameMsg_S2C_TShow_SignUpReminder()
			: base(GameMsgType.MSG_S2C_TShow_SignUpReminder)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_strReminder = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_TShow_SignUpReminder();
		}
	}
}
