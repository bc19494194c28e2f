/*
 * Decodes the end-of-stage result for a multi-player lantern stage. Per-dancer results come first
 * for exactly four slots, then the target and players' best marks; the rest goes into
 * lanternEndData: experience, count-prefixed reward items and piece rewards, star count, newly
 * activated zone and stage, total stars and a story flag.
 */
using System;
using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_LanternStageMultiEnd : GameMsgBase
	{
		public GameMsg_S2C_LanternStageMultiEnd() : base(GameMsgType.MSG_S2C_LanternStageMultiEnd)
		{
			// All ten arrays get four slots here because doDecode writes indexes 0 to 3 without
			// sizing them.
			m_szDancerPlace = new byte[4];
			m_szDancerGrade = new byte[4];
			m_szDancerMark = new UInt32[4];
			m_szDancerExp = new UInt32[4];
			m_szDancerPerfect = new Int32[4];
			m_szDancerCool = new Int32[4];
			m_szDancerGood = new Int32[4];
			m_szDancerBad = new Int32[4];
			m_szDancerMiss = new Int32[4];
			m_szDancerSpecial = new Int32[4];
		}

		public byte[] m_szDancerPlace;  
		public byte[] m_szDancerGrade;
		public UInt32[] m_szDancerMark;
		public UInt32[] m_szDancerExp;
		
		public Int32[] m_szDancerPerfect;
		public Int32[] m_szDancerCool;
		public Int32[] m_szDancerGood;
		public Int32[] m_szDancerBad;
		public Int32[] m_szDancerMiss;
		public Int32[] m_szDancerSpecial;
		
		public UInt32 m_uTargetMark;  //可获得的最高分
        public UInt32 m_uPlayersMark; //玩家最高分
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Fields are interleaved per dancer: slot 0's place, grade, mark, exp and six Int32
			// counters are all read before slot 1 begins, so the order inside the loop is part of
			// the format.
			for (int i = 0; i < 4; ++i)
			{
				m_szDancerPlace[i] = DataIn.GetByte();		
				m_szDancerGrade[i] = DataIn.GetByte();	
				m_szDancerMark[i] = DataIn.GetUInt();	
				m_szDancerExp[i] = DataIn.GetUInt();	
				
				m_szDancerPerfect[i] = DataIn.GetInt();	
				m_szDancerCool[i] = DataIn.GetInt();			
				m_szDancerGood[i] = DataIn.GetInt();		
				m_szDancerBad[i] = DataIn.GetInt();	
				m_szDancerMiss[i] = DataIn.GetInt();			
				m_szDancerSpecial[i] = DataIn.GetInt();		
			}

            m_uTargetMark = DataIn.GetUInt();
            m_uPlayersMark = DataIn.GetUInt();

			// lanternEndData is built by its field initializer at construction, so it already
			// exists here though it is declared below.
			lanternEndData.m_Exp = DataIn.GetUInt();

			// 奖励物品
			ushort rewardItemCount = DataIn.GetUShort();
			for (int i = 0; i < rewardItemCount; ++i)
			{
				RewardItemElem rewardInfo = new RewardItemElem();
				rewardInfo.doDecode(DataIn);
				
				lanternEndData.m_RewardList.Add(rewardInfo);
			}
			
			//碎片
			ushort pieceRewardCount = DataIn.GetUShort();
			for (int i = 0; i < pieceRewardCount; ++i)
			{
				LanternPieceRewardInfo pieceRewardInfo = new LanternPieceRewardInfo();
				pieceRewardInfo.DoDecode(DataIn);
				
				lanternEndData.m_PieceRewardList.Add(pieceRewardInfo);
			}
			
			// These single values follow the two variable-length lists, so they are reached only
			// after every reward and piece entry has been read.
			lanternEndData.m_StarCount = DataIn.GetByte();
			lanternEndData.m_NewActivedZone = DataIn.GetByte();
			lanternEndData.m_NewActivedStage = DataIn.GetByte();
			lanternEndData.m_TotalStarCount = DataIn.GetUShort();
			lanternEndData.m_HasStroy = DataIn.GetBool();
			
			return true;
		}
		
		public LanternEndDataInfo lanternEndData = new LanternEndDataInfo();

		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_LanternStageMultiEnd();
		}
	}
}
