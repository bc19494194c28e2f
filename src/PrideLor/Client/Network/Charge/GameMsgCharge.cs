/*
 * Encodes client requests and decodes server replies for the recharge features: first-payment
 * rewards, recharge reward rules grouped by VIP level, daily quota bonuses, and a long-acting
 * recharge activity. Each server message reads its fields from a NetReadBuffer in a fixed order.
 * Every list on the wire is preceded by a UInt16 count, and its elements are decoded by small
 * helper classes such as ChargeRuleMsg (which holds ChargeRuleVipInfoMsg entries),
 * ReChargeRewardParam, ReChargeUserParam, QuotaRechargeInfo and RewardItemElem. Of the client
 * requests here, only the long-acting reward claim writes a payload; the others send just their
 * message type. Because reads are positional, any change to a decoder's read order must match the
 * server's write order exactly, or every later field is misread.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// 充值规则
    /// </summary>
    public class ChargeRuleMsg
    {
        /// <summary>
        /// Lower and upper bounds of the charge amount this rule applies to. They are read as two
        /// signed 32-bit ints, lower first.
        /// </summary>
        public int      m_nChargeRangeLower = 0;
        public int      m_nChargeRangeUpper = 0;
        /// <summary>
        /// Filled by doDecode with one entry per VIP band. The list is created with the object and
        /// is not cleared before filling, so both callers in this file build a fresh ChargeRuleMsg
        /// for each rule they read.
        /// </summary>
        public List<ChargeRuleVipInfoMsg> m_ListVipInfo = new List<ChargeRuleVipInfoMsg>();
        public ChargeRuleMsg()
        {

        }

        /// <summary>
        /// Reads the lower bound, the upper bound, then a UInt16 count followed by that many VIP
        /// entries. For example, a count of 2 adds two ChargeRuleVipInfoMsg objects, kept in wire
        /// order. The method always returns true.
        /// </summary>
        public bool doDecode(NetReadBuffer dataIn)
        {
            m_nChargeRangeLower = dataIn.GetInt();
            m_nChargeRangeUpper = dataIn.GetInt();
            UInt16 VipCount = dataIn.GetUShort();
            for (int i = 0; i < VipCount; ++i )
            {
                ChargeRuleVipInfoMsg newParam = new ChargeRuleVipInfoMsg();
                newParam.doDecode(dataIn);
                m_ListVipInfo.Add(newParam);
            }
            return true;
        }
    }

    /// <summary>
    /// Vip对应充值额度、比例 
    /// </summary>
    public class ChargeRuleVipInfoMsg
    {
        /// <summary>
        /// VIP level band this entry covers, read as two UInt16 values with the lower bound first.
        /// </summary>
        public UInt16 m_nVipLevLower = 0;
        public UInt16 m_nVipLevUpper = 0;
        /// <summary>
        /// The four Int32 values below are read in exactly this declaration order: BMcoin ratio,
        /// BMcoin quota, money ratio, money quota.
        /// </summary>
        public int m_nBMcoinRatio = 0;
        public int m_nBMcoinQuota = 0;
        public int m_nMoneyRatio = 0;
        public int m_nMoneyQuota = 0;

        public ChargeRuleVipInfoMsg()
        {

        }

        /// <summary>
        /// Each entry is six fixed-size reads with no count or nested list, so consecutive entries
        /// follow each other directly in the buffer. The method always returns true.
        /// </summary>
        public bool doDecode(NetReadBuffer dataIn)
        {
            m_nVipLevLower  = dataIn.GetUShort();
            m_nVipLevUpper  = dataIn.GetUShort();

            m_nBMcoinRatio  = dataIn.GetInt();
            m_nBMcoinQuota  = dataIn.GetInt();
            m_nMoneyRatio   = dataIn.GetInt();
            m_nMoneyQuota   = dataIn.GetInt();

            return true;
        }
    }
    /// <summary>
    /// 领取激活奖励
    /// </summary>
    public class GameMsg_S2C_FinishedFirstPayment : GameMsgBase
    {
        /// <summary>
        /// These two Int32 values come first on the wire, ahead of the reward list.
        /// </summary>
        public int  m_Money = 0;
        public int m_Mcoin = 0;
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_FinishedFirstPayment()
            : base(GameMsgType.MSG_S2C_FinishedFirstPayment)
        {
        }

        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            m_Money = DataIn.GetInt();
            m_Mcoin = DataIn.GetInt();
            // Clearing first means that decoding into a reused instance replaces the earlier
            // rewards instead of adding to them.
            m_listRewards.Clear();
            // The count is a UInt16, so at most 65535 rewards can follow. A count of 0 leaves the
            // list empty but not null.
            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i )
            {
                RewardItemElem param = new RewardItemElem();
                param.doDecode(DataIn);
                m_listRewards.Add(param);
            }
            return true;
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FinishedFirstPayment();
        }
    }


    /// <summary>
    /// 获取激活奖励
    /// </summary>
    public class GameMsg_C2S_GetFirstPaymentRewards : GameMsgBase
    {

        public GameMsg_C2S_GetFirstPaymentRewards()
            : base(GameMsgType.MSG_C2S_GetFirstPaymentRewards)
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
    /// 获取激活奖励返回
    /// </summary>
    public class GameMsg_S2C_GetFirstPaymentRewardsRes : GameMsgBase
    {
        /// <summary>
        /// Both lists are decoded back to back, each with its own UInt16 count: all rules first,
        /// then all rewards.
        /// </summary>
        public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();
        public GameMsg_S2C_GetFirstPaymentRewardsRes() : 
                base(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            m_RuleList.Clear();
            // The rules are read completely before the reward count, because the reward count sits
            // right after the last rule's data.
            UInt16 nCountRule = DataIn.GetUShort();
            for (int i = 0; i < nCountRule; ++i )
            {
                ChargeRuleMsg param = new ChargeRuleMsg();
                param.doDecode(DataIn);
                m_RuleList.Add(param);
            }
            m_listRewards.Clear();
            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i )
            {
                RewardItemElem param = new RewardItemElem();
                param.doDecode(DataIn);
                m_listRewards.Add(param);
            }
            return true;
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFirstPaymentRewardsRes();
        }
    }


    /// <summary>
    /// 首冲返利与直充礼包开关(开启-true/关闭-false)
    /// </summary>
    public class GameMsg_S2C_FirstPaymentStateChange : GameMsgBase
    {
        public bool m_bFirstPaymentRewardsIsOpen;        //通知客户端当前首冲活动是否开启

        public GameMsg_S2C_FirstPaymentStateChange()
            : base(GameMsgType.MSG_S2C_FirstPaymentStateChange)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            // A single bool is the whole payload.
            m_bFirstPaymentRewardsIsOpen = DataIn.GetBool();
            return true;
            
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FirstPaymentStateChange();
        }
    }
    
    /// <summary>
    /// 请求首冲返利与直充礼包开关(开启-true/关闭-false)
    /// </summary>
    public class GameMsg_C2S_RechargeRewardEnable : GameMsgBase
    {

        public GameMsg_C2S_RechargeRewardEnable() : 
                base(GameMsgType.MSG_C2S_RechargeRewardEnable)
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
    /// 应答请求首冲返利与直充礼包开关
    /// </summary>
    public class GameMsg_S2C_RechargeRewardsEnableSuc : GameMsgBase
    {
        /// <summary>
        /// Set from the one bool in the reply to GameMsg_C2S_RechargeRewardEnable.
        /// </summary>
        public bool m_bRewardOpenFlag;
        public GameMsg_S2C_RechargeRewardsEnableSuc() : 
                base(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            m_bRewardOpenFlag = DataIn.GetBool();
            return true;
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RechargeRewardsEnableSuc();
        }
    }
    
    /// <summary>
    /// 获取礼包充值比例
    /// </summary>
    public class GameMsg_C2S_GetRechargeRewardsRules : GameMsgBase
    {

        public GameMsg_C2S_GetRechargeRewardsRules() : 
                base(GameMsgType.MSG_C2S_GetRechargeRewardsRules)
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
    /// 礼包充值比例请求成功
    /// </summary>
    public class GameMsg_S2C_GetRechargeRewardsRulesSuc : GameMsgBase
    {
        /// <summary>
        /// Cleared and refilled on every decode, so it always holds only the rules from the latest
        /// message.
        /// </summary>
        public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();

        public GameMsg_S2C_GetRechargeRewardsRulesSuc() : 
                base(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            m_RuleList.Clear();
            UInt16 nCountRule = DataIn.GetUShort();
            for (int i = 0; i < nCountRule; ++i)
            {
                ChargeRuleMsg param = new ChargeRuleMsg();
                param.doDecode(DataIn);
                m_RuleList.Add(param);
            }
            return true;
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRechargeRewardsRulesSuc();
        }
    }

    /// <summary>
    /// 请求当前玩家当天累计额度赠送B豆信息
    /// </summary>
    public class GameMsg_C2S_RequsetQuotaInfo : GameMsgBase
    {

        public GameMsg_C2S_RequsetQuotaInfo() : 
                base(GameMsgType.MSG_C2S_RequsetQuotaInfo)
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
    /// 返回当前玩家当天累计额度赠送B豆信息
    /// </summary>
    public class GameMSG_S2C_QuotaRecharge : GameMsgBase
    {
        /// <summary>
        /// Controls whether any further fields are present on the wire. When it is false, the other
        /// three fields are never read.
        /// </summary>
        public bool m_bQuotaOpenFlag;
        public List<QuotaRechargeInfo> m_InfoList = new List<QuotaRechargeInfo>();
        /// <summary>
        /// Read only when both m_bQuotaOpenFlag and m_bIsSucceedReturn are true. Otherwise it keeps
        /// its initial 0.
        /// </summary>
        public UInt32 m_nGiftToPtBind = 0;
        public bool m_bIsSucceedReturn = false;
        public GameMSG_S2C_QuotaRecharge() : 
                base(GameMsgType.MSG_S2C_QuotaRecharge)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            // The layout is conditional. For example, a message with open = true, one info entry
            // and success = false decodes one QuotaRechargeInfo, then stops without reading a
            // value for m_nGiftToPtBind. A message with open = false ends after its first byte.
            m_bQuotaOpenFlag = DataIn.GetBool();
            if (m_bQuotaOpenFlag)
            {
                UInt16 nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    QuotaRechargeInfo info = new QuotaRechargeInfo();
                    info.doDecode(DataIn);
                    m_InfoList.Add(info);
                }

                // This bool comes after the whole info list, so it can only be located once every
                // entry has been decoded.
                m_bIsSucceedReturn = DataIn.GetBool();
                if (m_bIsSucceedReturn)
                {
                    m_nGiftToPtBind = DataIn.GetUInt();
                }
            }
            return true;
        }
        new public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_QuotaRecharge();
        }
    }

    /// <summary>
    /// 向服务端请求长效充值活动奖励数据
    /// </summary>
    public class GameMsg_C2S_GetLongActingRechargeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetLongActingRechargeInfo()
            : base(GameMsgType.MSG_C2S_GetLongActingRechargeInfo)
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
    /// 从服务端获取长效充值活动奖励数据
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeInfo : GameMsgBase
    {
        /// <summary>
        /// 玩家的最高奖励等级
        /// </summary>
        public UInt32 m_nRewardLevel;
        /// <summary>
        /// 当前各个奖励等级需要的元宝数量
        /// </summary>
        public List<ReChargeRewardParam> m_ReChargeParams = new List<ReChargeRewardParam>();

        public GameMsg_S2C_GetLongActingRechargeInfo()
            : base(GameMsgType.MSG_S2C_GetLongActingRechargeInfo)
        {

        }

        /// <summary>
        /// Returns false only when DataIn is null, in which case nothing is read. On the wire the
        /// reward list comes before m_nRewardLevel, the reverse of the order the fields are
        /// declared in.
        /// </summary>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            bool bSucceed = false;
            if (DataIn != null)
            {
                UInt16 nRewardCount = DataIn.GetUShort();
                // Cleared before filling, so the list reflects only this message's levels.
                m_ReChargeParams.Clear();
                for (int i = 0; i < nRewardCount; i++)
                {
                    ReChargeRewardParam param = new ReChargeRewardParam();
                    param.doDecode(DataIn);
                    m_ReChargeParams.Add(param);
                }
                // Read last, after every ReChargeRewardParam including each one's nested reward
                // items.
                m_nRewardLevel = DataIn.GetUInt();
                bSucceed = true;
            }
            else
            {
                bSucceed = false;
            }
            return bSucceed;
        }

        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeInfo();
        }
    }

    /// <summary>
    /// 客户端获取最近获得长效充值活动奖励的玩家数据
    /// </summary>
    public class GameMsg_C2S_GetLongActingRechargeBroadcast : GameMsgBase
    {
        public GameMsg_C2S_GetLongActingRechargeBroadcast()
            : base(GameMsgType.MSG_C2S_GetLongActingRechargeBroadcast)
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
    /// 向客户端同步最近获得长效充值活动奖励的玩家数据
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeBroadcast : GameMsgBase
    {
        /// <summary>
        /// 最近获得奖励的玩家列表
        /// </summary>
        public List<ReChargeUserParam> m_ReChargeUsers = new List<ReChargeUserParam>();

        public GameMsg_S2C_GetLongActingRechargeBroadcast()
            : base(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast)
        {

        }

        /// <summary>
        /// Same pattern as the info reply: false only for a null buffer. Otherwise it clears the
        /// list and reads a UInt16 count of user entries.
        /// </summary>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            bool bSucceed = false;
            if (DataIn != null)
            {
                m_ReChargeUsers.Clear();
                UInt16 nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; i++)
                {
                    ReChargeUserParam param = new ReChargeUserParam();
                    param.doDecode(DataIn);
                    m_ReChargeUsers.Add(param);
                }
                bSucceed = true;
            }
            else
            {
                bSucceed = false;
            }
            return bSucceed;
        }

        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeBroadcast();
        }
    }

    /// <summary>
    /// 客户端请求领取充值奖励
    /// </summary>
    public class GameMsg_C2S_GetLongActingRechargeReward : GameMsgBase
    {
        public UInt32 m_nRewardIndex;

        public GameMsg_C2S_GetLongActingRechargeReward()
            : base(GameMsgType.MSG_C2S_GetLongActingRechargeReward)
        {

        }

        /// <summary>
        /// Writes the single UInt32 reward index. Returns false without writing when DataOut is
        /// null.
        /// </summary>
        public override Boolean doEncode(NetWriteBuffer DataOut)
        {
            bool bSucceed = false;
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nRewardIndex);
                bSucceed = true;
            }
            else
            {
                bSucceed = false;
            }
            return bSucceed;
        }
    }

    /// <summary>
    /// 客户端请求领取奖励失败
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeFail : GameMsgBase
    {
        /// <summary>
        /// 失败原因
        /// </summary>
        public UInt32 m_ErrorID;

        public GameMsg_S2C_GetLongActingRechargeFail()
            : base(GameMsgType.MSG_S2C_GetLongActingRechargeFail)
        {
        }
        
        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            // The failure reason is a UInt32 code; what the values mean is not defined in this
            // file.
            m_ErrorID = DataIn.GetUInt();
            return true;
        }
        
        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeFail();
        }
    }

    /// <summary>
    /// 客户端请求领取奖励成功
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeSucess : GameMsgBase
    {

        public GameMsg_S2C_GetLongActingRechargeSucess()
            : base(GameMsgType.MSG_S2C_GetLongActingRechargeSucess)
        {
        }

        /// <summary>
        /// Decodes the message from the dataLib buffer. 
        /// </summary>
        /// <returns>True if succeeded.</returns>
        /// <param name="DataIn">the NetReadBuffer</param>
        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            // Carries no payload; receiving this message type is the whole signal.
            return true;
        }

        new public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeSucess();
        }
    }

    /// <summary>
    /// 长效充值活动单个奖励等级数据
    /// </summary>
    public class ReChargeRewardParam
    {
        /// <summary>
        /// 该等级编号
        /// </summary>
        public UInt32 m_nRewardIndex = 0;
        /// <summary>
        /// 达到该奖励等级需要充值的元宝数量
        /// </summary>
        public UInt32 m_nNeedMCoin = 0;
        /// <summary>
        /// 可获得奖励列表
        /// </summary>
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        /// <summary>
        /// 可获得现金
        /// </summary>
        public UInt32 m_nMoney = 0;
        /// <summary>
        /// 可获得B豆
        /// </summary>
        public UInt32 m_nBindMoney = 0;

        public ReChargeRewardParam()
        {
        }

        /// <summary>
        /// Wire order is: index, required MCoin, a UInt16 count with that many reward items, then
        /// money and bind money. The two trailing UInt32 values can only be reached after the whole
        /// item list has been decoded.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRewardIndex = DataIn.GetUInt();
            m_nNeedMCoin = DataIn.GetUInt();
            UInt16 nCount = DataIn.GetUShort();
            // Cleared so that decoding twice into the same object does not duplicate items.
            m_RewardList.Clear();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem param = new RewardItemElem();
                param.doDecode(DataIn);
                m_RewardList.Add(param);
            }
            m_nMoney = DataIn.GetUInt();
            m_nBindMoney = DataIn.GetUInt();
        }
    }

    /// <summary>
    /// 获得长效充值活动奖励的玩家数据
    /// </summary>
    public class ReChargeUserParam
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public UInt32 m_RoleID = 0;
        /// <summary>
        /// 获得的奖励等级编号
        /// </summary>
        public UInt32 m_RewardIndex = 0;
        /// <summary>
        /// 玩家名
        /// </summary>
        public String m_RoleName = String.Empty;

        public ReChargeUserParam()
        {
        }

        /// <summary>
        /// The name is read between the ID and the reward index, which differs from the order the
        /// fields are declared in.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RewardIndex = DataIn.GetUInt();
        }
    }

    /// <summary>
    /// One quota entry inside GameMSG_S2C_QuotaRecharge. Despite its prefix, m_nItemID is a string
    /// read from the buffer.
    /// </summary>
    public class QuotaRechargeInfo
    {
        public uint m_nReturnPtBind = 0;
        public bool m_bCompleteQuota = false;
        public string m_nItemID = String.Empty;

        public QuotaRechargeInfo()
        {
        }
        /// <summary>
        /// Reads the item ID string first, then a UInt32 and a bool.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetPerfixString();
            m_nReturnPtBind = DataIn.GetUInt();
            m_bCompleteQuota = DataIn.GetBool();
        }
    }
}
