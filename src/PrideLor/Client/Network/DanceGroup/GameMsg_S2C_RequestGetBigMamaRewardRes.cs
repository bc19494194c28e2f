/*
 * Server reply to collecting the BigMama reward. It holds the reward items and money, a
 * contribution value and a guide-reward flag.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//返回大妈领取奖励信息
	public class GameMsg_S2C_RequestGetBigMamaRewardRes : GameMsgBase
	{
		public GameMsg_S2C_RequestGetBigMamaRewardRes() : base(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes) { }
	
        public byte m_nErrorType;  // 是否成功领取奖励
        public bool m_bIsGuideReward; // 是否是入门奖励
        public uint m_nContribution; // 贡献度
        
        public RewardItemAndMoney m_RewardInfo = new RewardItemAndMoney();

		public override bool doDecode(NetReadBuffer DataIn)
		{
            // The wire order is error byte, reward block, contribution uint, then the flag, which
            // differs from the field declaration order above. Keep the reads in this sequence.
            m_nErrorType = DataIn.GetByte();
            m_RewardInfo.doDecode(DataIn);
            m_nContribution = DataIn.GetUInt();
            m_bIsGuideReward = DataIn.GetBool();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestGetBigMamaRewardRes();
		}
	}
}
