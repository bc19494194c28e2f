/*
 * Decodes a treasure start notice: a start type byte followed by four signed ints for last, start,
 * end and current time, read in exactly that order. CreateMsg builds the empty instance the
 * dispatcher fills.
 */
using System;

namespace PrideLor.Client.Network.CatTreasure
{
	public class GameMsg_S2C_BindMBTreasureStart : GameMsgBase
	{
		public byte m_StartType = 0;
		
		public Int32 m_nLastTime = 0;
		
		public Int32 m_nStartTime = 0;
		
		public Int32 m_nEndTime = 0;
		
		public Int32 m_nNowTime = 0;
		
		
		public GameMsg_S2C_BindMBTreasureStart()
			: base(GameMsgType.MSG_S2C_BindMBTreasureStart)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_StartType = DataIn.GetByte();
			m_nLastTime = DataIn.GetInt();
			m_nStartTime = DataIn.GetInt();
			m_nEndTime = DataIn.GetInt();
			m_nNowTime = DataIn.GetInt();
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_BindMBTreasureStart();
		}
	}
}
