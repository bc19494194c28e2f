/*
 * Holds the client request for cat treasure info, which sends one type byte. It also holds three
 * record classes that the server replies in this namespace decode field by field. Each record's
 * doDecode reads a fixed sequence and must stay in step with the sender.
 */
using System;

namespace PrideLor.Client.Network.CatTreasure
{
	public class LuckyPlayerInfo
	{
 		public byte m_CoinType = 0;
 		public UInt32 m_CoinNumber = 0;
 		public byte m_Multiple = 0;
		public String m_PlayerName = String.Empty;
	    /// <summary>
	    /// Wire order differs from field order here: the name is read first, then the coin type
	    /// byte, the coin count and the multiple byte.
	    /// </summary>
	    public void doDecode(NetReadBuffer DataIn)
	    { 
			m_PlayerName = DataIn.GetPerfixString();
			m_CoinType = DataIn.GetByte();
			m_CoinNumber = DataIn.GetUInt();
			m_Multiple = DataIn.GetByte();
	    }
	}
	public class TraesureEndInfo
	{
 		public byte m_TreasureType = 0;//藏宝类型
 		public UInt32 m_GetMoney = 0;
 		public byte m_Multiple = 0;
	    public void doDecode(NetReadBuffer DataIn)
    	{ 
			m_TreasureType = DataIn.GetByte();
			m_GetMoney = DataIn.GetUInt();
			m_Multiple = DataIn.GetByte();
    	}
	}

	public class ExpendMBConfig
	{
 		public UInt16 m_MinTimes = 0;
 		public UInt16 m_MaxTimes = 0;
 		public UInt32 m_UseMB = 0;

 		public void doDecode(NetReadBuffer DataIn)
    	{
			m_MinTimes = DataIn.GetUShort();
			m_MaxTimes = DataIn.GetUShort();
			m_UseMB = DataIn.GetUInt();
    	}
	}


	public class GameMsg_C2S_GetCatTreasureInfo : GameMsgBase
	{
		public byte m_TreasureType = 0;//藏宝类型
		
		public GameMsg_C2S_GetCatTreasureInfo()
			: base(GameMsgType.MSG_C2S_GetCatTreasureInfo)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_TreasureType);
			return true;
		}
	}
}
