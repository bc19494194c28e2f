/*
 * Decodes the treasure info reply in order: rules text, current and maximum rock counts, and a
 * free flag. It then reads a counted list of LuckyPlayerInfo records and a counted map of
 * ExpendMBConfig entries keyed by an unsigned int.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatTreasure
{
	public class GameMsg_S2C_GetCatTreasureInfoSuc : GameMsgBase
	{
		public String m_Rules = String.Empty;
		public UInt16 m_RockTimes = 0;
		public UInt16 m_MaxRockTimes = 0;
		public bool m_IsFree = false;
		public List<LuckyPlayerInfo> m_LackyList = null;
		public Dictionary<UInt32,ExpendMBConfig> m_ExpendMBDic = null;
		
		public GameMsg_S2C_GetCatTreasureInfoSuc()
			: base(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc)
		{
		}
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_Rules = DataIn.GetPerfixString();
			m_RockTimes = DataIn.GetUShort();
			m_MaxRockTimes = DataIn.GetUShort();
			m_IsFree = DataIn.GetBool();
			UInt16 tmpTreasureListNum = DataIn.GetUShort();
			// A zero count leaves m_LackyList null rather than empty, so readers must null-check
			// it. The same holds for m_ExpendMBDic below.
			if(tmpTreasureListNum > 0)
			{
				m_LackyList = new List<LuckyPlayerInfo>();
				for(int i=0; i<tmpTreasureListNum; i++)
				{
					LuckyPlayerInfo tmpData = new LuckyPlayerInfo();
					tmpData.doDecode(DataIn);
					m_LackyList.Add(tmpData);
				}
			}
			tmpTreasureListNum = DataIn.GetUShort();
			if(tmpTreasureListNum > 0)
			{
				m_ExpendMBDic = new Dictionary<UInt32, ExpendMBConfig>();
				UInt32 tmpKey = 0;
				for(int i=0; i<tmpTreasureListNum; i++)
				{
					tmpKey = DataIn.GetUInt();
					ExpendMBConfig tmpData = new ExpendMBConfig();
					tmpData.doDecode(DataIn);
					// Each entry is a key followed by its config. A repeated key makes
					// Dictionary.Add throw ArgumentException.
					m_ExpendMBDic.Add(tmpKey, tmpData);
				}
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetCatTreasureInfoSuc();
		}
	}
}
