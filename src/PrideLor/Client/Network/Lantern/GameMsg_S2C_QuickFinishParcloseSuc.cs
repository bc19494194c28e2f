/*
 * Decodes a successful quick finish: the experience reward, a 16-bit count of reward items each
 * read by RewardItemElem, then a 16-bit count of piece rewards each read by
 * LanternPieceRewardInfo.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_QuickFinishParcloseSuc : GameMsgBase
	{
		public GameMsg_S2C_QuickFinishParcloseSuc()
			:base(GameMsgType.MSG_S2C_QuickFinishParcloseSuc)
		{
			
		}
		
		public UInt32 m_ExpReward;
		public List<RewardItemElem> m_ListItemRewards = new List<RewardItemElem>();
		public List<LanternPieceRewardInfo> m_PieceRewardInfoList = new List<LanternPieceRewardInfo>();
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				// pieceRewardInfo is declared outside the loop but replaced with a new object on
				// every pass, so each list entry is a separate object.
				LanternPieceRewardInfo pieceRewardInfo = null;

				m_ExpReward = DataIn.GetUInt();
				
				// 获取奖励物品
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					RewardItemElem rewardInfo = new RewardItemElem();
					rewardInfo.doDecode(DataIn);
					
					m_ListItemRewards.Add(rewardInfo);
				}

				//碎片奖励列表
				nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; i ++)
				{
					pieceRewardInfo = new LanternPieceRewardInfo();
					pieceRewardInfo.DoDecode(DataIn);
					m_PieceRewardInfoList.Add(pieceRewardInfo);
				}

				return true;
			}

			return false;
		}
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuickFinishParcloseSuc();
		}
	}

}
