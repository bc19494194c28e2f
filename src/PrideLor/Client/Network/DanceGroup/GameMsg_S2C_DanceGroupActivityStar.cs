/*
 * Decodes the dance group star activity messages: the full activity snapshot, the result of adding
 * power, a power-growth notification, and the result of opening a stage packet. GetInfoResult
 * builds a fresh DanceGroupActivityInfo from one flat stream. The stream holds fixed counters and
 * a rule string, then four sections, each with a ushort count prefix: star levels, per-key packet
 * rewards, opened packets and a trailing reward list. The other three messages read a few scalars,
 * and their star-level and type fields start at 1 until decode overwrites them.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;
    using Network;

    /**
     * @brief 获取舞团活动舞星返回
     */
    public class GameMsg_S2C_DanceGroupActivityStarGetInfoResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public DanceGroupActivityInfo m_activityInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GameMsg_S2C_DanceGroupActivityStarGetInfoResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult)
        {
        }

        /// <summary>
        /// 数据解码
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The error code is read first, and the whole activity body is decoded after it
            // whatever its value, so the server must always send the full body.
            m_nErrorCode = DataIn.GetUShort();
            // A new DanceGroupActivityInfo replaces any earlier one on each decode, so decoding
            // twice does not mix sections from two messages.
            m_activityInfo = new DanceGroupActivityInfo();
            m_activityInfo.m_nPacketDay = DataIn.GetUShort();
            m_activityInfo.m_nStarLevel = DataIn.GetUShort();
            m_activityInfo.m_nCurrentPowerValue = DataIn.GetUInt();
            m_activityInfo.m_nNormalCount = DataIn.GetUShort();
            m_activityInfo.m_nTotalNormalCount = DataIn.GetUShort();
            m_activityInfo.m_nMoneyCount = DataIn.GetUShort();
            m_activityInfo.m_nTotalMoneyCount = DataIn.GetUShort();
            m_activityInfo.m_nMoneyNum = DataIn.GetUShort();
            m_activityInfo.m_nMCoinCount = DataIn.GetUShort();
            m_activityInfo.m_nTotalMCoinCount = DataIn.GetUShort();
            m_activityInfo.m_nMCoinNum = DataIn.GetUShort();
            m_activityInfo.m_strRuleContent = DataIn.GetPerfixString();
            // First section. Example: starCount 2 means two records of five ushorts plus a name
            // string each.
            ushort starCount = DataIn.GetUShort();
            for (ushort i = 0; i < starCount; ++i)
            {
                DanceGroupActivityStarBaseInfo starInfo = new DanceGroupActivityStarBaseInfo();
                starInfo.m_nStarLevel = DataIn.GetUShort();
                starInfo.m_nProgressValue = DataIn.GetUShort();
                starInfo.m_conLow = DataIn.GetUShort();
                starInfo.m_conMid = DataIn.GetUShort();
                starInfo.m_conHigh = DataIn.GetUShort();
                starInfo.m_strName = DataIn.GetPerfixString();
                // Each record is stored under its own star level as read from the wire, not under
                // the loop index.
                m_activityInfo.m_starBaseInfoList.Add(starInfo.m_nStarLevel, starInfo);
            }
            // Second section. Each entry is a ushort key followed by its own nested reward count.
            // Example: key 5 with rewardCount 3 decodes three RewardItemElem before the next key
            // is read.
            ushort packetCount = DataIn.GetUShort();
            for (ushort i = 0; i < packetCount; ++i)
            {
                ushort key = DataIn.GetUShort();
                ushort rewardCount = DataIn.GetUShort();
                List<RewardItemElem> rewardList = new List<RewardItemElem>();
                for (ushort j = 0; j < rewardCount; ++j)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);
                    rewardList.Add(item);
                }
                m_activityInfo.m_packetRewardList.Add(key, rewardList);
            }
            // Third section: plain ushort values with no nested data.
            ushort openPacketCount = DataIn.GetUShort();
            for (ushort i = 0; i < openPacketCount; ++i)
            {
                m_activityInfo.m_openPacketList.Add(DataIn.GetUShort());
            }
            // Final section: rewards with no key, decoded like the nested packet rewards.
            ushort rewardCount2 = DataIn.GetUShort();
            for (ushort j = 0; j < rewardCount2; ++j)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_activityInfo.m_rewardList.Add(item);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarGetInfoResult();
        }
    }

    /**
     * @brief 增加舞星能量值返回
     */
    public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
    {
        public ushort m_nErrorCode;

        /// <summary>
        /// Holds 1 only until doDecode overwrites it. Callers see the default if they read before
        /// decoding.
        /// </summary>
        public ushort m_nType = 1;

        public ushort m_nStarLevel = 1;

        public ushort m_nCurrentPowerValue;

        public bool m_bReward;

        public GameMg_S2C_DanceGroupActivityAddPowerResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nType = DataIn.GetUShort();
            m_nStarLevel = DataIn.GetUShort();
            // Read as 16 bits here. The notification's m_nCurrentValue and the snapshot's
            // m_nCurrentPowerValue are read as 32 bits.
            m_nCurrentPowerValue = DataIn.GetUShort();
            m_bReward = DataIn.GetBool();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMg_S2C_DanceGroupActivityAddPowerResult();
        }
    }

    /**
     * @brief 舞星活动舞星能量增长通知
     */
    public class GameMsg_S2C_DanceGroupActivityStarAddPowerNotify : GameMsgBase
    {
        public ushort m_nOldStarLevel = 1;

        public ushort m_nStarLevel = 1;

        public uint m_nCurrentValue;

        public GameMsg_S2C_DanceGroupActivityStarAddPowerNotify()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The old level and the new level arrive together, old first, followed by the 32-bit
            // current value.
            m_nOldStarLevel = DataIn.GetUShort();
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentValue = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarAddPowerNotify();
        }
    }

    /**
     * @brief 舞星活动阶段奖赏开包返回
     */
    public class GameMsg_S2C_DanceGroupActivityStarOpenPacketResult : GameMsgBase
    {
        public ushort m_nErrorCode;

        public ushort m_nStarLevel = 1;

        public GameMsg_S2C_DanceGroupActivityStarOpenPacketResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult)
        {
        }

        /// <summary>
        /// The error code comes first, then the star level whose packet was opened.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nStarLevel = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarOpenPacketResult();
        }
    }
}
