/*
 * Defines the client's activity protocol messages, one class per message type, with the type
 * passed to the base constructor. Client-to-server requests write their fields in doEncode.
 * Server-to-client replies read theirs in doDecode and offer a static CreateMsg that returns a
 * new, empty instance to decode into. Some replies hand their whole body to a nested info object's
 * own doDecode; others read scalar fields and count-prefixed lists directly. Every doEncode and
 * doDecode shown returns true unconditionally, so the read order in each decoder has to match the
 * server's write order field for field.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    public class GameMsg_S2C_GetCDKeyInfoSuc : GameMsgBase
    {
        /// <summary>
        /// Created at construction so doDecode can fill it in place; the nested object reads the
        /// entire message body.
        /// </summary>
        public CDKeyActivityInfo m_CDKey = new CDKeyActivityInfo();

        public GameMsg_S2C_GetCDKeyInfoSuc() : base(GameMsgType.MSG_S2C_GetCDKeyInfoSuc) 
        {
        }
        
        /// <summary>
        /// Hands the whole payload to the CD-key info decoder and returns true whatever that
        /// decoder does.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CDKey.doDecode(DataIn);

            return true;
        }

        /// <summary>
        /// Each call builds a separate instance, so fields decoded into one reply are never shared
        /// with another.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCDKeyInfoSuc();
        }
    }

    #region 绑定邀请码
    /// <summary>
    /// A request with no body: the message type set in the constructor is all the server receives.
    /// </summary>
    public class GameMsg_C2S_GetBindActivationInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBindActivationInfo() : base(GameMsgType.MSG_C2S_GetBindActivationInfo)
        {
        }

        /// <summary>
        /// Writes nothing; returning true lets the empty request go out as is.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetBindInfoSuc : GameMsgBase
    {
        public BindInvCodeActivityInfo m_BindInvitationCode = new BindInvCodeActivityInfo();
        
        public GameMsg_S2C_GetBindInfoSuc() : base(GameMsgType.MSG_S2C_GetBindInfoSuc)
        {
        }
        
        /// <summary>
        /// The invitation-code info object reads the whole body from the current buffer position.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BindInvitationCode.doDecode(DataIn);
            
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBindInfoSuc();
        }
    }
    #endregion

    #region 累计充值活动
    /// <summary>
    /// 主界面推送这条协议红点显示累计充值活动的领取提示
    /// </summary>
    public class GameMsg_S2C_UpdateCumulativeActivityState : GameMsgBase
    {
        public ChargeRewardActivityInfo m_ChargeReward = new ChargeRewardActivityInfo();
        
        public GameMsg_S2C_UpdateCumulativeActivityState() : base(GameMsgType.MSG_S2C_UpdateCumulativeActivityState)
        {
        }
        
        /// <summary>
        /// The charge-reward info object reads the entire pushed payload; nothing else is read
        /// here.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ChargeReward.doDecode(DataIn);
            
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCumulativeActivityState();
        }
    }

    /// <summary>
    /// 请求领取该档次充值活动奖励
    /// </summary>
    public class GameMsg_C2S_GetCumulativeRechargeReward : GameMsgBase
    {
        /// <summary>
        /// 领取等级
        /// </summary>
        public byte m_nLevel = 0;

        public GameMsg_C2S_GetCumulativeRechargeReward() : base(GameMsgType.MSG_C2S_GetCumulativeRechargeReward)
        {
        }

        /// <summary>
        /// The tier travels as one byte, so only levels 0 to 255 can be requested; an unset field
        /// goes out as 0.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }

    public class GameMsg_S2C_GetCumulativeRechargeRewardSuc : GameMsgBase
    {
        /// <summary>
        /// The tier from the success reply, read as a single byte.
        /// </summary>
        public byte n_nLevel = 0;

        public GameMsg_S2C_GetCumulativeRechargeRewardSuc() : base(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The only field in this reply, so the buffer holds exactly one byte of payload.
            n_nLevel = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeRechargeRewardSuc();
        }
    }

    /// <summary>
    /// 	充值后更新累计充值金额
    /// </summary>
    public class GameMsg_S2C_UpdateCumulativeRechargeNum : GameMsgBase
    {
        /// <summary>
        /// The cumulative recharge amount as a signed 32-bit int.
        /// </summary>
        public int n_nRechargeCount = 0;

        public GameMsg_S2C_UpdateCumulativeRechargeNum() : base(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Assignment replaces any earlier value in this instance rather than adding to it.
            n_nRechargeCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCumulativeRechargeNum();
        }
    }
    #endregion

    #region 累计消费活动
    /// <summary>
    ///	 更新累计消费金额
    /// </summary>
    public class GameMsg_S2C_UpdateCumulativeSpendNum : GameMsgBase
    {
        /// <summary>
        /// The cumulative spend amount as a signed 32-bit int, overwritten on each decode.
        /// </summary>
        public int n_nSpendCount = 0;

        public GameMsg_S2C_UpdateCumulativeSpendNum() : base(GameMsgType.MSG_S2C_UpdateCumulativeSpendNum)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            n_nSpendCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCumulativeSpendNum();
        }
    }

    /// <summary>
    /// 请求领取该档次消费财富活动奖励
    /// </summary>
    public class GameMsg_C2S_GetCumulativeSpendReward : GameMsgBase
    {
        /// <summary>
        /// 领取等级
        /// </summary>
        public byte m_nLevel;

        public GameMsg_C2S_GetCumulativeSpendReward() : base(GameMsgType.MSG_C2S_GetCumulativeSpendReward)
        {
        }

        /// <summary>
        /// Same single-byte level layout as the recharge claim; only the message type differs.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }

    /// <summary>
    ///  领取消费财富成功
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendRewardSuc : GameMsgBase
    {
        public byte n_nLevel = 0;

        public GameMsg_S2C_GetCumulativeSpendRewardSuc() : base(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // One byte of tier, the only field in this reply.
            n_nLevel = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendRewardSuc();
        }
    }

    /// <summary>
    /// 请求领取该档次消费勋章活动奖励
    /// </summary>
    public class GameMsg_C2S_GetCumulativeSpendForMedalReward : GameMsgBase
    {
        /// <summary>
        /// 领取等级
        /// </summary>
        public byte m_nLevel;

        public GameMsg_C2S_GetCumulativeSpendForMedalReward() : base(GameMsgType.MSG_C2S_GetCumulativeSpendForMedalReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Medal claims use the same one-byte tier layout as the spend and recharge claims.
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }

    /// <summary>
    /// 领取消费勋章成功
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc : GameMsgBase
    {
        public byte n_nLevel = 0;

        public GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc() : base(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the confirmed medal tier; nothing follows it in the buffer.
            n_nLevel = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc();
        }
    }

    #region 活动兑换
    /// <summary>
    /// 请求兑换中心兑换
    /// </summary>
    public class GameMsg_C2S_ExchangeItem : GameMsgBase
    {
        /// <summary>
        /// 兑换等级
        /// </summary>
        public byte m_nLevel;

        public GameMsg_C2S_ExchangeItem() : base(GameMsgType.MSG_C2S_ExchangeItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Exchange requests name the tier with one byte, the same layout as the reward claims.
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }

    /// <summary>
    /// 兑换成功
    /// </summary>
    public class GameMsg_S2C_ExchangeItemSuc : GameMsgBase
    {
        public byte n_nLevel = 0;

        public GameMsg_S2C_ExchangeItemSuc() : base(GameMsgType.MSG_S2C_ExchangeItemSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The success reply carries only the tier byte.
            n_nLevel = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangeItemSuc();
        }
    }
    #endregion
    #endregion

    #region 元宵活动

    #region 元宵礼物
    /// <summary>
    /// 查询元宵礼物
    /// </summary>
    public class GameMsg_C2S_GetFestivalFreeGiftInfo : GameMsgBase
    {
        /// <summary>
        /// Query with an empty body; the message type alone asks for the data.
        /// </summary>
        public GameMsg_C2S_GetFestivalFreeGiftInfo() : base(GameMsgType.MSG_C2S_GetFestivalFreeGiftInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 收到元宵礼物数据
    /// </summary>
    public class GameMsg_S2C_GetFestivalFreeGiftInfoSuc : GameMsgBase
    {
        public FestivalFreeGiftInfo m_FreeGift = new FestivalFreeGiftInfo();
        
        public GameMsg_S2C_GetFestivalFreeGiftInfoSuc() : base(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The free-gift info object decodes the full reply body.
            m_FreeGift.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalFreeGiftInfoSuc();
        }
    }
    #endregion

    #region 点许愿
    /// <summary>
    /// 查询时光流影许愿
    /// </summary>
    public class GameMsg_C2S_GetFestivalWishInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFestivalWishInfo() : base(GameMsgType.MSG_C2S_GetFestivalWishInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 收到玩家时光流影许愿数据
    /// </summary>
    public class GameMsg_S2C_GetFestivalWishInfoSuc : GameMsgBase
    {
        public FestivalWishInfo m_Wish = new FestivalWishInfo();
        
        public GameMsg_S2C_GetFestivalWishInfoSuc() : base(GameMsgType.MSG_S2C_GetFestivalWishInfoSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Delegates the whole wish payload to the wish info object.
            m_Wish.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalWishInfoSuc();
        }
    }
    #endregion

    #region 点赐福
    /// <summary>
    /// 查询时光流祥赐福
    /// </summary>
    public class GameMsg_C2S_GetFestivalBlessInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFestivalBlessInfo() : base(GameMsgType.MSG_C2S_GetFestivalBlessInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 玩家收到时光流祥赐福的数据
    /// </summary>
    public class GameMsg_S2C_GetFestivalBlessInfoSuc : GameMsgBase
    {
        public FestivalBlessInfo m_Bless = new FestivalBlessInfo();
        
        public GameMsg_S2C_GetFestivalBlessInfoSuc() : base(GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The bless info object reads everything in this reply.
            m_Bless.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalBlessInfoSuc();
        }
    }
    #endregion

    #region 领取元宵礼物
    /// <summary>
    /// 请求领取元宵礼物
    /// </summary>
    public class GameMsg_C2S_GetFestivalGift : GameMsgBase
    {
        /// <summary>
        /// Index of the gift to claim, sent as one byte.
        /// </summary>
        public byte m_Index;

        public GameMsg_C2S_GetFestivalGift() : base(GameMsgType.MSG_C2S_GetFestivalGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends only the index. The success reply also starts with one index byte, followed by
            // items and money.
            DataOut.PutByte(m_Index);

            return true;
        }
    }

    public class GameMsg_S2C_GetFestivalGiftSuc : GameMsgBase
    {
        /// <summary>
        /// Index read first from the success reply.
        /// </summary>
        public byte m_Index;
        public int m_GiftMoney;
        /// <summary>
        /// Appended to in doDecode; a new instance starts with an empty list.
        /// </summary>
        public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();

        public GameMsg_S2C_GetFestivalGiftSuc() : base(GameMsgType.MSG_S2C_GetFestivalGiftSuc)
        {
        }

        /// <summary>
        /// Layout: byte index, ushort item count, that many RewardItemElem records, then an int
        /// money amount. With a count of 2, RewardItemElem.doDecode runs twice before the money int
        /// is read. Reading the money earlier would shift every later field.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem temp = new RewardItemElem();
                temp.doDecode(DataIn);
                m_GiftList.Add(temp);
            }
            // Money comes after the item list in this reply. A count of 0 skips the loop and reads
            // the money straight after the count.
            m_GiftMoney = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalGiftSuc();
        }
    }

    public class GameMsg_S2C_GetFestivalGiftFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_GetFestivalGiftFail() : base(GameMsgType.MSG_S2C_GetFestivalGiftFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single error byte is the whole failure payload.
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalGiftFail();
        }
    }
    #endregion

    #region 许愿
    /// <summary>
    /// 请求许愿
    /// </summary>
    public class GameMsg_C2S_FestivalWish : GameMsgBase
    {
        public GameMsg_C2S_FestivalWish() : base(GameMsgType.MSG_C2S_FestivalWish)
        {
        }

        /// <summary>
        /// The wish request has no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_FestivalWishSuc : GameMsgBase
    {
        public int m_GiftMoney;
        public int m_NextGiftMoney;
        public bool m_NextMysterious;
        /// <summary>
        /// Read after the mysterious flag; this and m_NextCard are the last two ushorts in the
        /// message.
        /// </summary>
        public ushort m_NextCount;
        public ushort m_NextCard;
        public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();
        public List<RewardItemElem> m_NextGiftList = new List<RewardItemElem>();

        public GameMsg_S2C_FestivalWishSuc() : base(GameMsgType.MSG_S2C_FestivalWishSuc)
        {
        }

        /// <summary>
        /// Reads two count-prefixed reward blocks: the current gift list and its money, then the
        /// next gift list and its money. A bool and two ushorts follow. With counts 1 and 3, four
        /// RewardItemElem records are decoded in all. The next-round fields come from the same
        /// reply as the current reward.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem temp = new RewardItemElem();
                temp.doDecode(DataIn);
                m_GiftList.Add(temp);
            }
            m_GiftMoney = DataIn.GetInt();
            // The count variable is reassigned before the second loop, so the first block's count
            // does not carry over to it.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem temp = new RewardItemElem();
                temp.doDecode(DataIn);
                m_NextGiftList.Add(temp);
            }
            m_NextGiftMoney = DataIn.GetInt();
            // The flag sits between the next-gift money and the two trailing ushorts, so it has to
            // be read at exactly this point.
            m_NextMysterious = DataIn.GetBool();
            m_NextCount = DataIn.GetUShort();
            m_NextCard = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FestivalWishSuc();
        }
    }

    public class GameMsg_S2C_FestivalWishFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_FestivalWishFail() : base(GameMsgType.MSG_S2C_FestivalWishFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single error byte is the whole failure payload.
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FestivalWishFail();
        }
    }
    #endregion

    #region 领取赐福奖励
    /// <summary>
    /// 请求领取赐福奖励
    /// </summary>
    public class GameMsg_C2S_GetFestivalBlessReward : GameMsgBase
    {
        /// <summary>
        /// Index of the blessing reward to claim, sent as one byte.
        /// </summary>
        public byte m_Index;

        public GameMsg_C2S_GetFestivalBlessReward() : base(GameMsgType.MSG_C2S_GetFestivalBlessReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The index is the only payload; the success reply returns one index byte.
            DataOut.PutByte(m_Index);

            return true;
        }
    }

    public class GameMsg_S2C_GetFestivalBlessRewardSuc : GameMsgBase
    {
        public byte m_Index;

        public GameMsg_S2C_GetFestivalBlessRewardSuc() : base(GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the single index byte of the success reply.
            m_Index = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalBlessRewardSuc();
        }
    }

    public class GameMsg_S2C_GetFestivalBlessRewardFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_GetFestivalBlessRewardFail() : base(GameMsgType.MSG_S2C_GetFestivalBlessRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single error byte is the whole failure payload.
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalBlessRewardFail();
        }
    }
    #endregion
    #endregion

    #region 额外活动信息
    /// <summary>
    /// 查询所有额外活动
    /// </summary>
    public class GameMsg_C2S_GetExtraActivityInfo : GameMsgBase
    {
        public GameMsg_C2S_GetExtraActivityInfo() : base(GameMsgType.MSG_C2S_GetExtraActivityInfo)
        {
        }

        /// <summary>
        /// Query with no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 收到额外活动数据
    /// </summary>
    public class GameMsg_S2C_GetExtraActivityInfoSuc : GameMsgBase
    {
        public byte m_AmuseSceneID;

        public GameMsg_S2C_GetExtraActivityInfoSuc() : base(GameMsgType.MSG_S2C_GetExtraActivityInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This reply carries just one byte, which is stored in m_AmuseSceneID.
            m_AmuseSceneID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetExtraActivityInfoSuc();
        }
    }
    #endregion

    #region 好友祝福（老）
    /// <summary>
    /// 赐福好友
    /// </summary>
    public class GameMsg_C2S_BlessFriend : GameMsgBase
    {
        /// <summary>
        /// Sent as an unsigned 32-bit id.
        /// </summary>
        public uint m_FriendId;
        public byte m_BlessWord;

        public GameMsg_C2S_BlessFriend() : base(GameMsgType.MSG_C2S_BlessFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The friend id is written before the blessing byte, and the server must read them in
            // that order. Both fields go out as 0 if they are not set.
            DataOut.PutUInt(m_FriendId);
            DataOut.PutByte(m_BlessWord);

            return true;
        }
    }

    public class GameMsg_S2C_BlessFriendSuc : GameMsgBase
    {
        public int m_RewardMoney;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_BlessFriendSuc() : base(GameMsgType.MSG_S2C_BlessFriendSuc)
        {
        }
        
        /// <summary>
        /// The reward list comes before the money amount, in the same order as the festival gift
        /// reply. A count of 0 skips the loop and the money is read right after the count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem temp = new RewardItemElem();
                temp.doDecode(DataIn);
                m_RewardList.Add(temp);
            }
            m_RewardMoney = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessFriendSuc();
        }
    }

    public class GameMsg_S2C_BlessFriendFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_BlessFriendFail() : base(GameMsgType.MSG_S2C_BlessFriendFail)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single error byte is the whole failure payload.
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessFriendFail();
        }
    }
    #endregion

    #region 好友祝福（主界面小红点通知）
    public class GameMsg_S2C_GetBlessFromFriend : GameMsgBase
    {
        /// <summary>
        /// 祝福好友的名字
        /// </summary>
        public string m_FriendName = string.Empty;
        /// <summary>
        /// 赐福的种类类别
        /// </summary>
        public byte m_BlessType;

        public GameMsg_S2C_GetBlessFromFriend() : base(GameMsgType.MSG_S2C_GetBlessFromFriend)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The name is a prefixed string, so its length prefix decides where the following type
            // byte sits in the buffer.
            m_FriendName = DataIn.GetPerfixString();
            m_BlessType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlessFromFriend();
        }
    }
  
    #endregion

    #region 绑定邀请码
    public class GameMsg_C2S_BindInvitationCode : GameMsgBase
    {
        public string m_strInvitationCode = string.Empty;
        
        public GameMsg_C2S_BindInvitationCode() : base(GameMsgType.MSG_C2S_BindInvitationCode)
        {
        }
        
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The invitation code string is the only payload of this request.
            DataOut.PutString(m_strInvitationCode);
            return true;
        }
    }

    public class GameMsg_S2C_BindInvitationCodeSuc : GameMsgBase
    {
        public GameMsg_S2C_BindInvitationCodeSuc() : base(GameMsgType.MSG_S2C_BindInvitationCodeSuc)
        {
        }
        
        /// <summary>
        /// This reply has no fields; the arrival of the message type is the whole result.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BindInvitationCodeSuc();
        }
    }

    public class GameMsg_C2S_GetInvitationInviterInfo : GameMsgBase
    {
        public GameMsg_C2S_GetInvitationInviterInfo() : base(GameMsgType.MSG_C2S_GetInvitationInviterInfo)
        {
        }
        
        /// <summary>
        /// Query with no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    
    public class GameMsg_S2C_GetInvitationInviterInfoSuc : GameMsgBase
    {
        /// <summary>
        /// 兑换码
        /// </summary>
        public string m_strInvitationCode = string.Empty;
        /// <summary>
        /// 邀请的总人数
        /// </summary>
        public int m_nCumulation;
        /// <summary>
        /// 活动规则
        /// </summary>
        public string m_strInviteRule = string.Empty;
        /// <summary>
        /// 奖励信息
        /// </summary>
        public List<BindInvCodeRewardInfo> m_AccumulateRewardList = new List<BindInvCodeRewardInfo>();
        /// <summary>
        /// 皮肤
        /// </summary>
        public string m_AniName = string.Empty; 

        public GameMsg_S2C_GetInvitationInviterInfoSuc() : base(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc)
        {
            m_AccumulateRewardList.Clear();
        }
        
        /// <summary>
        /// Layout: prefixed code string, int invite total, prefixed rule string, ushort count with
        /// that many BindInvCodeRewardInfo records, then a prefixed skin string. This decoder
        /// clears the list before filling it, so decoding the same instance again replaces the
        /// rewards instead of appending to them.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strInvitationCode = DataIn.GetPerfixString();
            m_nCumulation = DataIn.GetInt();
            m_strInviteRule = DataIn.GetPerfixString();
            m_AccumulateRewardList.Clear();
            // With a count of 4, four BindInvCodeRewardInfo records are read before the trailing
            // string.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                BindInvCodeRewardInfo temp = new BindInvCodeRewardInfo();
                temp.doDecode(DataIn);
                m_AccumulateRewardList.Add(temp);
            } 
            // The last field, read only after every reward record has been consumed.
            m_AniName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterInfoSuc();
        }
    }

    public class GameMsg_C2S_GetInvitationInviterReward : GameMsgBase
    {
        /// <summary>
        /// 领取的奖励类型
        /// </summary>
        public byte m_nType;
        public byte m_nLevel;
        
        public GameMsg_C2S_GetInvitationInviterReward() : base(GameMsgType.MSG_C2S_GetInvitationInviterReward)
        {
        }
        
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The type byte is written before the level byte; the server reads them as two
            // consecutive bytes in this order.
            DataOut.PutByte(m_nType);
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }

    /// <summary>
    /// 邀请人奖品领取协议（成功）
    /// </summary>
    public class GameMsg_S2C_GetInvitationInviterRewardSuc : GameMsgBase
    {
        public byte m_nType;
        public byte m_nLevel;
        public int m_Cmulation;

        public GameMsg_S2C_GetInvitationInviterRewardSuc() : base(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc)
        {
        }

        /// <summary>
        /// Reads type and level in the same order the request wrote them, then an int total. This
        /// lets the reply be matched to the claim that caused it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_Cmulation = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterRewardSuc();
        }
    }
    #endregion

    #region 新手礼包
    /// <summary>
    /// 领取新手礼包
    /// </summary>
    public class GameMsg_C2S_GetFresherReward : GameMsgBase
    {
        /// <summary>
        /// 礼包ID (1.第一级, 2.第二级, 3.第三级, 4.补签, 5.一键领取)
        /// </summary>
        public byte m_nID = 0;

        public GameMsg_C2S_GetFresherReward() : base(GameMsgType.MSG_C2S_GetFresherReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A single byte selects the package. The default 0 is not among the ids 1 to 5 in the
            // field comment, so it must be set before encoding.
            DataOut.PutByte(m_nID);

            return true;
        }
    }

    /// <summary>
    /// 领取新手礼包
    /// </summary>
    public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
    {
        /// <summary>
        /// 礼包ID (1.第一级, 2.第二级, 3.第三级, 4.补签, 5.一键领取)
        /// </summary>
        public byte m_nID = 0;

        public GameMsg_S2C_GetFresherRewardSuc() : base(GameMsgType.MSG_S2C_GetFresherRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The package id comes back as one byte, in the same numbering as the request.
            m_nID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherRewardSuc();
        }
    }

    /// <summary>
    /// 一键补签所有的签到奖励
    /// </summary>
    public class GameMsg_S2C_GetFresherAllSignReward : GameMsgBase
    {
        public GameMsg_S2C_GetFresherAllSignReward() : base(GameMsgType.MSG_S2C_GetFresherAllSignReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing to read; the message type is the whole notification.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherAllSignReward();
        }
    }
    #endregion

    #region 回归礼包（重大补偿/推送提示）
    /// <summary>
    /// 回归玩家推送消息提示可以领取礼包
    /// </summary>
    public class GameMsg_S2C_SyncRecompenstateData : GameMsgBase
    {
        public GameMsg_S2C_SyncRecompenstateData() : base(GameMsgType.MSG_S2C_SyncRecompenstateData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This push has no payload; only its type is handled.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRecompenstateData();
        }
    }

    public class GameMsg_C2S_GetRecompenstate : GameMsgBase
    {
        public GameMsg_C2S_GetRecompenstate() : base(GameMsgType.MSG_C2S_GetRecompenstate)
        {
        }
        
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The request has no body.
            return true;
        }
    }

    public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
    {
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public List<RewardItemElem> mListReward = new List<RewardItemElem>();
        public int m_nMoney;

        public GameMsg_S2C_GetRecompenstateSuc() : base(GameMsgType.MSG_S2C_GetRecompenstateSuc)
        {
        }
        
        /// <summary>
        /// Order: title string, content string, money int, then the count-prefixed reward list.
        /// Here money comes before the list, the reverse of the festival and blessing replies. A
        /// count of 0 leaves mListReward empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_nMoney = DataIn.GetInt();
            // Read after the money int. With a count of 2, two RewardItemElem records follow and
            // end the message.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem temp = new RewardItemElem();
                temp.doDecode(DataIn);
                mListReward.Add(temp);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecompenstateSuc();
        }
    }
    #endregion

    #region VIP独家额外奖励
    public class GameMsg_C2S_RequestVipExtraReward : GameMsgBase
    {
        /// <summary>
        /// 领取Vip奖励的类型
        /// </summary>
        public byte m_nVipRewardType = 0;

        public GameMsg_C2S_RequestVipExtraReward() : base(GameMsgType.MSG_C2S_RequestVipExtraReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // One byte selects which VIP reward to claim. The reply carries a type byte after its
            // error byte.
            DataOut.PutByte(m_nVipRewardType);

            return true;
        }
    }

    public class GameMsg_S2C_RequestVipExtraRewardRes : GameMsgBase
    {
        /// <summary>
        /// 领取结果确认的类型
        /// </summary>
        public byte m_nErrorType = 0;
        /// <summary>
        /// Vip奖励的类型
        /// </summary>
        public byte m_nVipRewardType = 0;
        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();

        public GameMsg_S2C_RequestVipExtraRewardRes() : base(GameMsgType.MSG_S2C_RequestVipExtraRewardRes)
        {
        }
        
        /// <summary>
        /// Reads the error byte first, then the reward type, then a ushort count of
        /// RewardItemAndMoney records. With a count of 3 the loop decodes three records into
        /// m_ListStudioReward. The loop runs whatever the error byte holds, because decoding does
        /// not branch on it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nVipRewardType = DataIn.GetByte();
            // The count is kept in a local variable and read only to drive the loop below.
            ushort m_nExtraRewardNum = DataIn.GetUShort();
            for (int i = 0; i < m_nExtraRewardNum; ++i)
            {
                RewardItemAndMoney tempExtraRewardItem = new RewardItemAndMoney();
                tempExtraRewardItem.doDecode(DataIn);
                m_ListStudioReward.Add(tempExtraRewardItem);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestVipExtraRewardRes();
        }
    }
    #endregion
}
