/*
 * Decodes a treasure draw result: type and result bytes, the rock count, a counted list of
 * TraesureEndInfo rewards, then one RewardItem.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatTreasure
{
	public class GameMsg_S2C_RequestTreasureTimesSuc : GameMsgBase
	{
		public byte m_TreasureType = 0;
		
		public byte m_ReslutType = 0;
		
		public UInt16 m_RockTimes = 0;
		
		public List<TraesureEndInfo> m_EndRewardList = null;
		
		public RewardItem m_SpecialReward = null;
		
		
		public GameMsg_S2C_RequestTreasureTimesSuc()
			: base(GameMsgType.MSG_S2C_RequestTreasureTimesSuc)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			m_TreasureType = DataIn.GetByte();
			m_ReslutType = DataIn.GetByte();
			m_RockTimes = DataIn.GetUShort();

			UInt16 tmpTreasureListNum = DataIn.GetUShort();
			// With a zero count, m_EndRewardList stays null rather than empty.
			if(tmpTreasureListNum > 0)
			{
				m_EndRewardList = new List<TraesureEndInfo>();
				for(int i=0; i<tmpTreasureListNum; i++)
				{
					TraesureEndInfo tmpData = new TraesureEndInfo();
					tmpData.doDecode(DataIn);
					m_EndRewardList.Add(tmpData);
				}
			}
		
			// The special reward is read after the list in every reply, even when the list is
			// empty, so it is never null after decoding.
			m_SpecialReward = new RewardItem();
			m_SpecialReward.doDecode(DataIn);
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestTreasureTimesSuc();
		}
	}
}
