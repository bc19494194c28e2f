using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.CatWalk
{
	/// <summary>
	/// 入场后， 通知队员客户端Loading百分比
	/// </summary>
	public class GameMsg_S2C_TShow_NotifyLoading : GameMsgBase
	{
		public UInt32 m_nRoleID;
        // 客户端进度
        public Byte m_nLoadingPercent = 0;
        /// <summary>
        /// The percentage is carried in one byte, so it fits 0 to 255; nothing here checks that it
        /// stays within 0 to 100.
        /// </summary>
        public GameMsg_S2C_TShow_NotifyLoading()
            : base(GameMsgType.MSG_S2C_TShow_NotifyLoading)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// Field order must match the server's layout exactly: role ID first, then the loading
			// byte.
			m_nRoleID = DataIn.GetUInt();
			m_nLoadingPercent = DataIn.GetByte();
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_NotifyLoading();
		}
	}

	/// <summary>
	/// T台排行
	/// </summary>
	public class CatWalkRankGroupInfo
	{
        /// <summary>
        /// 舞队排名
        /// </summary>
        public UInt32 m_nRank = 0;
        /// <summary>
        /// 舞队ID
        /// </summary>
        public UInt32 m_nDanceGroupID = 0;
        /// <summary>
        /// 舞队名
        /// </summary>
        public String m_strGroupName;
        /// <summary>
        /// 队长Id
        /// </summary>
        public UInt32 m_nLeaderID = 0;
        /// <summary>
        /// 队长昵称
        /// </summary>
        public String m_strLeaderName;
        /// <summary>
        /// 队长性别
        /// </summary>
        public bool m_isLeaderBoy;
        /// <summary>
        /// 舞队成员数
        /// </summary>
        public UInt32 m_nMemberCount = 0;
        /// <summary>
        /// 舞队勋章id
        /// </summary>
        public UInt16 m_nBadgeID = 0;
        /// <summary>
        /// 当前连胜数
        /// </summary>
        public Int16 m_nComboWinCount = 0;
        /// <summary>
        /// 累计胜场
        /// </summary>
        public Int16 m_nAllWinCount = 0;
        /// <summary>
        /// 舞队成员ID列表(前6个)
        /// </summary>
        public List<UInt32> m_listMemberIDs;
        /// <summary>
        /// 舞队成员性别列表(前6个)
        /// </summary>
        public List<bool> m_listIsBoy;



		/// <summary>
		/// Reads one team entry in server order; any change to field order or width shifts every
		/// later entry in the rank list.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
            m_nRank = DataIn.GetUInt();
            m_nDanceGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nLeaderID = DataIn.GetUInt();
            m_strLeaderName = DataIn.GetPerfixString();
            // Only a byte equal to 1 counts as a boy; 0 and any other value decode as false.
            m_isLeaderBoy = DataIn.GetByte() == 1;
            m_nMemberCount = DataIn.GetUInt();
            m_nBadgeID = DataIn.GetUShort();
            m_nComboWinCount = DataIn.GetShort();
            m_nAllWinCount = DataIn.GetShort();

            // The member ID list and the gender list share one count and are read interleaved, ID
            // then gender, so both lists always end up the same length.
            UInt16 nListCount = DataIn.GetUShort();
            // When the count is zero both lists stay null rather than empty, so callers must check
            // for null before iterating.
            if (nListCount > 0)
            {
                m_listMemberIDs = new List<UInt32>();
                m_listIsBoy = new List<bool>();
                for (int i = 0; i < nListCount; i++)
                {
                    m_listMemberIDs.Add(DataIn.GetUInt());
                    m_listIsBoy.Add(DataIn.GetByte() == 1);
                }
            }
		}
	}

	/// <summary>
	/// 取T台排行数据
	/// </summary>
	public class GameMsg_C2S_TShow_GetRankList : GameMsgBase
	{
		/// <summary>
		/// Page and count are both sent as unsigned 32-bit values, page first; the server reads
		/// them in that order.
		/// </summary>
		public UInt32 m_nPage = 0;
        public UInt32 m_nCount = 0;

        public GameMsg_C2S_TShow_GetRankList()
            : base(GameMsgType.MSG_C2S_TShow_GetRankList)
		{
		}
		
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nPage);
			DataOut.PutUInt(m_nCount);
			return true;
		}
		
	}
	
	/// <summary>
	/// 取T台排行成功
	/// </summary>
	public class GameMsg_S2C_TShow_GetRankListRes : GameMsgBase
	{
		public UInt32 m_nCurPage;
        public UInt32 m_nTotalCount;
        public UInt32 m_nMyRank;
        // 数组
        public List<CatWalkRankGroupInfo> m_listGroupInfo;
        public GameMsg_S2C_TShow_GetRankListRes() : 
                base(GameMsgType.MSG_S2C_TShow_GetRankListRes)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
            m_nCurPage = DataIn.GetUInt();
            m_nTotalCount = DataIn.GetUInt();
            m_nMyRank = DataIn.GetUInt();
            // The list count is a 16-bit value, so one reply holds at most 65535 teams.
            UInt16 nListCount = DataIn.GetUShort();
            // An empty page leaves m_listGroupInfo null, not an empty list.
            if (nListCount > 0)
            {
                m_listGroupInfo = new List<CatWalkRankGroupInfo>();
                for (int i = 0; i < nListCount; i++)
                {
                    CatWalkRankGroupInfo info = new CatWalkRankGroupInfo();
                    info.doDecode(DataIn);
                    m_listGroupInfo.Add(info);
                }
            }

            return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_GetRankListRes();
		}
	}

	/// <summary>
	/// T台奖励
	/// </summary>
	public class CatWalkRewardInfo
	{
        /// <summary>
        /// 奖励Key
        /// </summary>
        public String m_strRewardKey;
        /// <summary>
        /// 奖励类型
        /// </summary>
        public ETShowRewardType m_eType;	
		/// <summary>
		/// 是否领取
		/// </summary>
		public bool m_isReceived = false;
        /// <summary>
        /// 赛季奖励
        ///     对应Boss积分配置索引
        /// </summary>
		public Int32 m_nCondition = 0;
        /// <summary>
        /// 奖励物品
        /// </summary>
        public RewardItem m_RewardItem = null;
        /// <summary>
        /// 下一个赛季奖励起始索引
        /// </summary>
        public Int32 m_nSeasonRewardBeginIndex = 0;

        /// <summary>
        /// True when the reward key is null or empty, which is the reverse of the usual meaning of
        /// a key being present; it is independent of m_isReceived.
        /// </summary>
        public bool HasGet
        {
            get
            {
                return String.IsNullOrEmpty(m_strRewardKey);
            }
        }

		/// <summary>
		/// m_nSeasonRewardBeginIndex is not on the wire; only the season reply sets it after this
		/// returns.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
            m_strRewardKey = DataIn.GetPerfixString();
            // The reward type is one byte cast straight to the enum; an unknown value still
            // decodes without error.
            m_eType = (ETShowRewardType)DataIn.GetByte();
            m_isReceived = DataIn.GetBool();
            m_nCondition = DataIn.GetInt();
            m_RewardItem = new RewardItem();
            m_RewardItem.doDecode(DataIn);
		}
	}

	/// <summary>
	/// 领取T台定期奖励
	/// </summary>
	public class GameMsg_C2S_TShow_RequestPeriodReward : GameMsgBase
	{
        public GameMsg_C2S_TShow_RequestPeriodReward() :
				base(GameMsgType.MSG_C2S_TShow_RequestPeriodReward)
		{
		}
		
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{ 
			return true;
		}
		
	}
	
	/// <summary>
	/// 领取T台定期奖励成功
	/// </summary>
	public class GameMsg_S2C_TShow_RequestPeriodRewardRes : GameMsgBase
	{
        public List<CatWalkRewardInfo> m_listRewards;
        public GameMsg_S2C_TShow_RequestPeriodRewardRes() : 
                base(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
            // A zero count leaves m_listRewards null.
            UInt16 nListCount = DataIn.GetUShort();
            if (nListCount > 0)
            {
                m_listRewards = new List<CatWalkRewardInfo>();
                for (int i = 0; i < nListCount; i++)
                {
                    CatWalkRewardInfo reward = new CatWalkRewardInfo();
                    reward.doDecode(DataIn);
                    m_listRewards.Add(reward);
                }
            }

			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
            return new GameMsg_S2C_TShow_RequestPeriodRewardRes();
		}
	}

	/// <summary>
	/// 领取T台赛季奖励
	/// </summary>
	public class GameMsg_C2S_TShow_RequestSeasonReward : GameMsgBase
	{
        public GameMsg_C2S_TShow_RequestSeasonReward()
            : base(GameMsgType.MSG_C2S_TShow_RequestSeasonReward)
		{
		}
		
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{ 
			return true;
		}
	}
	
	/// <summary>
	/// 领取T台赛季奖励成功
	/// </summary>
	public class GameMsg_S2C_TShow_RequestSeasonRewardRes : GameMsgBase
	{
		public List<CatWalkRewardInfo> m_listRewards;

        public GameMsg_S2C_TShow_RequestSeasonRewardRes()
            : base(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
            // A zero count leaves m_listRewards null.
            UInt16 nListCount = DataIn.GetUShort();
            if (nListCount > 0)
            {
                // 转换Boss配置表索引与积分奖励区间
                Int32 nBeginIndex = 1;
                m_listRewards = new List<CatWalkRewardInfo>();
                for (int i = 0; i < nListCount; i++)
                {
                    CatWalkRewardInfo reward = new CatWalkRewardInfo();
                    reward.doDecode(DataIn);
                    // Each reward's start index is one past the previous reward's condition, and
                    // the first starts at 1. For conditions 5, 12 and 20 the ranges become 1-5,
                    // 6-12 and 13-20. This assumes the server sends rewards in ascending condition
                    // order.
                    reward.m_nSeasonRewardBeginIndex = nBeginIndex;
                    nBeginIndex = reward.m_nCondition + 1;
                    m_listRewards.Add(reward);
                }
            }
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
            return new GameMsg_S2C_TShow_RequestSeasonRewardRes();
		}
	}

	/// <summary>
	/// 兑换T台代币赠送道具
	/// </summary>
	public class GameMsg_C2S_TShow_GetReward : GameMsgBase
	{
		public String m_strLogID;

		public GameMsg_C2S_TShow_GetReward()
            : base(GameMsgType.MSG_C2S_TShow_GetReward)
		{
		}
		
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// The log ID must be the value returned earlier in GameMsg_S2C_TShow_GetRewardRes, so
			// the server can match the request.
			DataOut.PutString(m_strLogID);
			return true;
		}
		
	}
	
	/// <summary>
	/// 兑换T台代币赠送道具，服务器应答
	/// </summary>
	public class GameMsg_S2C_TShow_GetRewardRes : GameMsgBase
	{
		public ETShowGetRewardRes m_eResult;
		public String m_strLogID;

		public GameMsg_S2C_TShow_GetRewardRes() : 
                base(GameMsgType.MSG_S2C_TShow_GetRewardRes)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// The result byte comes before the log ID; reading them in the other order would
			// misparse the string prefix.
			m_eResult = (ETShowGetRewardRes)DataIn.GetByte();
			m_strLogID = DataIn.GetPerfixString();
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_GetRewardRes();
		}
	}

}
