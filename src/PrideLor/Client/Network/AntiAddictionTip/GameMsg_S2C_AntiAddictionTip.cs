/*
 * Receives a server tip text, read with GetPerfixString into m_strTipText. The field stays an
 * empty string until doDecode runs, and CreateMsg creates the blank instance.
 */
using System;

namespace PrideLor.Client.Network.AntiAddictionTip
{
	public class GameMsg_S2C_AntiAddictionTip : GameMsgBase
	{
		// 防沉迷提示文本
		public String m_strTipText = String.Empty;
		
		public GameMsg_S2C_AntiAddictionTip()
			: base(GameMsgType.MSG_S2C_AntiAddictionTip)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			m_strTipText = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AntiAddictionTip();
		}
	}
}
