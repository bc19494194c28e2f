/*
 * Decodes the activity-center messages from a NetReadBuffer into one class per activity kind. Most
 * kinds derive from CActivityCommonInfo, whose doDecode reads a type byte and, only when the
 * virtual CheckSelfActivityType accepts it, a shared header. Each override then calls the base
 * first and reads its own body under the same check, so a mismatched type consumes only that one
 * byte. The festival classes repeat this pattern on their own. The share activities instead read
 * the type byte, hand the rest to a CShareActivtiyInfoBase subclass without checking the type, and
 * copy its flags into the common fields.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// //活动基础类
    /// </summary>
    public class ActivityBaseInfo
    {
        /// <summary>
        /// These fields are common to every activity entry. CActivityCommonInfo.doDecode fills them
        /// from the header, while the share activities copy them from their nested share record.
        /// </summary>
        public bool m_hasRead = false;
        public byte m_ActivityType;
        public string m_PictureName = string.Empty;
        public int m_Weight = 0;
    }

    /// <summary>
    /// //活动公共类
    /// </summary>
    public class CActivityCommonInfo : ActivityBaseInfo
    {
        /// <summary>
        /// The shown doDecode only ever sets this to true, when the type matches. The share
        /// subclasses instead copy the share on/off switch into it.
        /// </summary>
        public bool m_ActivityOpen = false;
        public bool m_IsHot = false;
        public string m_HotPicName = string.Empty;

        /// <summary>
        /// Reads the type byte first, because the virtual CheckSelfActivityType tests
        /// m_ActivityType. Only when it matches does it read the header, in this order: hot flag,
        /// read flag, int weight, hot picture name, picture name.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();

            if (CheckSelfActivityType())
            {
                m_ActivityOpen = true;
                m_IsHot = DataIn.GetBool();
                m_hasRead = DataIn.GetBool();
                m_Weight = DataIn.GetInt();
                m_HotPicName = DataIn.GetPerfixString();
                m_PictureName = DataIn.GetPerfixString();
            }
        }

        /// <summary>
        /// The base version returns false, so a plain CActivityCommonInfo reads nothing past the
        /// type byte. Each subclass compares the byte with its own ActivityType value.
        /// </summary>
        public virtual bool CheckSelfActivityType()
        {
            return false;
        }

        /// <summary>
        /// CActivityShareInfo overrides this to use its own show flag instead of the open flag.
        /// </summary>
        public virtual bool IsShowActivity()
        {
            return m_ActivityOpen;
        }
    }

    //玩家累计消费活动
    public class SpendRewardActivityInfo : CActivityCommonInfo
    {
        /// <summary>
        /// This is a separate byte read after the common header; it is not the same as
        /// m_ActivityType.
        /// </summary>
        public byte m_type = 0;
        public uint m_nStartTime = 0;
        public uint m_nEndTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;

        public int m_nSpendGrandTotal = 0;
        public List<SpendRewardInfo> m_ListSpendInfo = new List<SpendRewardInfo>();

        /// <summary>
        /// base.doDecode must run first: it consumes the type byte that CheckSelfActivityType
        /// reads. Body order: type byte, start and end uint, title, content, int total, ushort
        /// count, then SpendRewardInfo records.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_type = DataIn.GetByte();
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nSpendGrandTotal = DataIn.GetInt();
                // Clearing first makes a repeated decode replace the tiers instead of adding to
                // them.
                m_ListSpendInfo.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    SpendRewardInfo info = new SpendRewardInfo();
                    info.doDecode(DataIn);
                    m_ListSpendInfo.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.SpendRewardActivity;
        }

    }

    ///玩家消费活动子结构
    public class SpendRewardInfo
    {
        public byte m_nIndex = 0;                                                   //!  索引
        public int m_nTarget = 0;                                                   //!  目标值
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();       //!  奖励物品
        public int m_nMoney = 0;                                                      //!  奖励金额
        public int m_nBindMCoin = 0;
        public bool m_bAlreadyGet = false;                                                  //!  是否已经领取过 true 已经领取 false 尚未领取

        /// <summary>
        /// Wire order: byte index, int target, ushort item count with its items, int money, int
        /// bind amount, bool already-claimed.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nTarget = DataIn.GetInt();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }

            m_nMoney = DataIn.GetInt();
            m_nBindMCoin = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }

    /// <summary>
    /// 专属活动
    /// </summary>
    public class ProprietaryActivityInfo : CActivityCommonInfo
    {
        public bool m_bHasReward = false;
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;

        public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();
        public uint m_nMoney = 0;
        public bool m_bIsCharge = false;

        /// <summary>
        /// Body order after the header: bool reward flag, title, content, ushort count of reward
        /// items, uint money, bool charge flag. Items are added to m_Rewards without clearing it
        /// first.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_bHasReward = DataIn.GetBool();
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();

                ushort nSize = DataIn.GetUShort();
                for (int i = 0; i < nSize; ++i)
                {
                    RewardItemElem RewardItem = new RewardItemElem();
                    RewardItem.doDecode(DataIn);
                    m_Rewards.Add(RewardItem);
                }
                m_nMoney = DataIn.GetUInt();
                m_bIsCharge = DataIn.GetBool();
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.ProprietaryActivity;
        }
    }

    /// <summary>
    /// 纯文本活动
    /// </summary>
    public class PlainTextActivityInfo : CActivityCommonInfo
    {
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;
        public List<PlainTextInfo> m_ListRewardInfo = new List<PlainTextInfo>();
        /// <summary>
        /// Body order after the header: title, content, ushort count, then PlainTextInfo records.
        /// The list is cleared before reading.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
                m_ListRewardInfo.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    PlainTextInfo info = new PlainTextInfo();
                    info.doDecode(DataIn);
                    m_ListRewardInfo.Add(info);
                }
            }
        }
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.PlainTextActivity;
        }
    }

    ///纯文本活动奖励信息
    public class PlainTextInfo
    {
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
        public int m_nMoney = 0;
        public string m_ExtraStr = string.Empty;
        /// <summary>
        /// Reads the extra string first, then the item list, then the int money, which is the
        /// reverse of the field declaration order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_ExtraStr = DataIn.GetPerfixString();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }
            m_nMoney = DataIn.GetInt(); 
        }
    }

    //在线时长领取奖励活动基本信息
    public class OnLineTimeRewardInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;                                                  //!  开始时间
        public uint m_nEndTime = 0;                                                                //!  结束时间
        public string m_strTitle = string.Empty;                                            //!  活动标题
        public string m_strContent = string.Empty;                                          //!  活动内容
        public List<OnLineTimeItem> m_OnLineTimeList = new List<OnLineTimeItem>();         //!  时间奖励列表

        /// <summary>
        /// Both values are read after the title and content and before the tier list.
        /// </summary>
        public ushort m_CurIndex = 0;                 //当前领取的奖励
        public float m_CurTimeRemain = 0;                //当前领取的时间

        /// <summary>
        /// Body order: start and end uint, title, content, ushort current index, uint remaining
        /// time, ushort count, then OnLineTimeItem records.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_CurIndex = DataIn.GetUShort();
                uint time = DataIn.GetUInt();
                // The uint is kept in a float. Values above 16,777,216 may round; for example,
                // 16,777,217 is stored as 16,777,216.
                m_CurTimeRemain = time;
                m_OnLineTimeList.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    OnLineTimeItem item = new OnLineTimeItem();
                    item.doDecode(DataIn);
                    m_OnLineTimeList.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.OnLineTimeReward;
        }
        /// <summary>
        /// True when the remaining time is zero or less. Right after a decode it is true only when
        /// the server sent 0, because the wire value is unsigned; for example, a received 30 stays
        /// false until something lowers m_CurTimeRemain.
        /// </summary>
        public bool CanGetReward()
        {
            return m_CurTimeRemain <= 0;
        }

    }

    ///在线时长领取奖励活动基本子结构
    public class OnLineTimeItem
    {
        public ushort m_nIndex = 0;                                                //!  索引
        public uint m_nRequireTime = 0;                                                  //!  领取奖励需要在线时间
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();                 //!  奖励物品
        public int m_nMoney = 0;                                                      //!  奖励绑定金额
        public bool m_bAlreadyGet = false;                                                //!  是否已经领取过 true 已经领取 false 尚未领取

        /// <summary>
        /// This record uses a ushort index, where the other reward records use a byte. Order:
        /// index, uint required time, item list, int money, bool already-claimed.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nRequireTime = DataIn.GetUInt();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }
            m_nMoney = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();

        }
    }

    //道具领取活动
    public class ItemRewardActivityInfo : CActivityCommonInfo
    {
        public uint m_nStartTime;                                                  //!  开始时间
        public uint m_nEndTime;                                                                //!  结束时间
        public string m_strTitle = string.Empty;                                            //!  活动标题
        public string m_strContent = string.Empty;                                          //!  活动内容
        public uint m_ItemType;                                       //!  道具领取活动的道具id
        public List<ItemRewardInfo> m_ListRewardInfo = new List<ItemRewardInfo>(); //!  准备领取的道具列表
        public int m_CoinCount;                                            //!  要兑换的绑定麦币数

        /// <summary>
        /// m_CoinCount is read right after m_ItemType and before the list, even though it is
        /// declared after the list.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_ItemType = DataIn.GetUInt();
                m_CoinCount = DataIn.GetInt();
                m_ListRewardInfo.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    ItemRewardInfo info = new ItemRewardInfo();
                    info.doDecode(DataIn);
                    m_ListRewardInfo.Add(info);
                }

            }
        }
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.ItemReward;
        }
    }
    ///道具领取活动奖励信息
    public class ItemRewardInfo
    {
        public byte m_nIndex = 0;                                                   //!  索引
        public uint m_nItemType = 0;                                                  //!  更换道具
        public int m_nTarget = 0;                                                   //!  目标值
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>(); //!  奖励物品
        public int m_nMoney = 0;                                                      //!  奖励绑定麦币

        /// <summary>
        /// Wire order: byte index, uint item type, int target, ushort item count with its items,
        /// int money.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nItemType = DataIn.GetUInt();
            m_nTarget = DataIn.GetInt();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }

            m_nMoney = DataIn.GetInt();
        }
    }

    //整点收益活动
    public class HourlyOnlineActivityInfo : CActivityCommonInfo
    {
        public string m_strTitle = string.Empty;                                            //!  活动标题
        public string m_strContent = string.Empty;                                          //!  活动内容
        public List<HourlyOnlineItem> m_ListHourlyOnlineInfo = new List<HourlyOnlineItem>();//!  整点活动列表

        /// <summary>
        /// Every item is read in full even when it is later dropped, so the buffer stays aligned
        /// for the next record. CheckDataValid must run before Sort, because it fills the day
        /// fields that Compare uses.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_ListHourlyOnlineInfo.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    HourlyOnlineItem info = new HourlyOnlineItem();
                    info.doDecode(DataIn);
                    if (info.CheckDataValid())
                    {
                        m_ListHourlyOnlineInfo.Add(info);
                    }
                    else
                    {
                        Debug.LogWarning("HourlyOnlineItem is invalid.");
                    }
                }

                // This sort uses HourlyOnlineItem.Compare: first day, then last day, then trigger
                // hour, then trigger minute.
                m_ListHourlyOnlineInfo.Sort(HourlyOnlineItem.Compare);
            }
        }
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.HourlyOnline;
        }      
    }

    //整点收益活动子结构
    public class HourlyOnlineItem
    {
        public uint m_nStartTime = 0;                                                  //!  开始时间
        public uint m_nEndTime = 0;                                                                //!  结束时间

        public int m_nTriggerHour = 0;
        public int m_nTriggerMin = 0;
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();                 //!  奖励物品
        public int m_nMoney = 0;                                                      //!  奖励金额

        /// <summary>
        /// These are not on the wire. They hold the DateTime default until CheckDataValid sets them
        /// to the first and last day on which the trigger time falls inside the window.
        /// </summary>
        public System.DateTime m_datetimeStart = new System.DateTime();
        public System.DateTime m_datetimeEnd = new System.DateTime();

        /// <summary>
        /// Wire order: uint start, uint end, int hour, int minute, item list, int money.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_nTriggerHour = DataIn.GetInt();
            m_nTriggerMin = DataIn.GetInt();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }
            m_nMoney = DataIn.GetInt();
        }

        /// <summary>
        /// Rejects windows where end is not after start, a minute outside 0..59, an hour outside
        /// 0..24, or 24 with a non-zero minute. It then moves start and end to the first and last
        /// day that contain the trigger time. For example, with trigger 20:00, start at 21:30 on
        /// day D and end at 19:00 on D+3, the range becomes D+1 through D+2.
        /// </summary>
        public bool CheckDataValid()
        {
            if (m_nEndTime <= m_nStartTime)
            {
                return false;
            }
            if (m_nTriggerMin < 0 || m_nTriggerMin >= 60)
            {
                return false;
            }
            if (m_nTriggerHour < 0 || m_nTriggerHour > 24)
            {
                return false;
            }
            if (m_nTriggerHour == 24 && m_nTriggerMin > 0)
            {
                return false;
            }

            // The uint seconds are cast to int for the CommonFunc helper.
            DateTime start = CommonFunc.GetDateTimeByInt32From1970((int)m_nStartTime);
            DateTime end = CommonFunc.GetDateTimeByInt32From1970((int)m_nEndTime);

            TimeSpan	day1 = new TimeSpan(1,0,0,0);
	
            // The trigger has already passed on the start day, so the first eligible day is the
            // next one. A trigger hour of 24 never takes this branch, because DateTime.Hour is at
            // most 23.
            if(start.Hour > m_nTriggerHour || (start.Hour == m_nTriggerHour && start.Minute > m_nTriggerMin))
            {
                //活动开始时间已经过了
                start += day1;
            }
            // The trigger has not been reached on the end day, so the last eligible day is the one
            // before. With trigger hour 24 this branch is always taken.
            if(end.Hour < m_nTriggerHour || (end.Hour == m_nTriggerHour && end.Minute < m_nTriggerMin))
            {
                //活动结束时间还没有到
                end -= day1;
            }

            //活动开始时间和结束时间，最终交换为都在每天的零点
            m_datetimeStart = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
            m_datetimeEnd = new DateTime(end.Year, end.Month, end.Day, 0, 0, 0);

            // Example: trigger 20:00, start at 21:30 on D, end at 22:00 on D. Start moves to D+1
            // and end stays on D, so no trigger falls inside the window.
            if(m_datetimeStart > m_datetimeEnd)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 0 only when the first day, last day, hour and minute all match. For example, two
        /// items on the same days with hours 8 and 20 sort 8 first.
        /// </summary>
        public static int Compare(HourlyOnlineItem x, HourlyOnlineItem y)
        {
            int res = -1;
            res = x.m_datetimeStart.CompareTo(y.m_datetimeStart);

            if (res == 0)
            {
                res = x.m_datetimeEnd.CompareTo(y.m_datetimeEnd);
                if (res == 0)
                {
                    res = x.m_nTriggerHour.CompareTo(y.m_nTriggerHour);
                    if (res == 0)
                    {
                        res = x.m_nTriggerMin.CompareTo(y.m_nTriggerMin);
                    }
                }
            }

            return res;
        }
    }

    //麦乐庆典活动许愿
    public class FestivalWishInfo
    {
        /// <summary>
        /// Set to true at the end of every doDecode call, even when the type does not match. It
        /// records that a decode happened, separately from m_ActivityOpen.
        /// </summary>
        public bool m_HasSerialize = false;
        public byte m_ActivityType = 0;
        public bool m_ActivityOpen = false;
        public ushort m_WishCount = 0;
        public ushort m_WishCard = 0;
        public List<RewardItemElem> m_WishItemList = new List<RewardItemElem>(); //!  奖励物品
        public int m_WishMoney = 0;                                                      //!  奖励金额
        public bool m_MysteriousGift = false;

        /// <summary>
        /// Body order when the type matches: ushort wish count, ushort wish cards, item list, int
        /// money, bool gift flag. Items are added without clearing the list first.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();

            if (CheckSelfActivityType())
            {
                m_ActivityOpen = true;

                m_WishCount = DataIn.GetUShort();
                m_WishCard = DataIn.GetUShort();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);
                    m_WishItemList.Add(item);
                }
                m_WishMoney = DataIn.GetInt();
                m_MysteriousGift = DataIn.GetBool();
            }

            m_HasSerialize = true;
        }

        public bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.FestivalWish;
        }
    }

    //麦乐庆典活动免费领取
    public class FestivalFreeGiftInfo
    {
        public bool m_HasSerialize = false;
        public byte m_ActivityType = 0;
        public bool m_ActivityOpen = false;
        public List<FestivalFreeGift> m_FreeGiftIndex = new List<FestivalFreeGift>(); //!  物品索引

        /// <summary>
        /// Body order when the type matches: ushort count, then FestivalFreeGift records of two
        /// bytes each, added without clearing the list first.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();

            if (CheckSelfActivityType())
            {
                m_ActivityOpen = true;

                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    FestivalFreeGift item = new FestivalFreeGift();
                    item.doDecode(DataIn);
                    m_FreeGiftIndex.Add(item);
                }
            }

            m_HasSerialize = true;
        }

        public bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.FestivalFreeReward;
        }
    }

    //麦乐庆典活动免费领取子结构
    public class FestivalFreeGift
    {
        public byte m_Index = 0;        //!  物品索引
        public byte m_State = 0;        //!  领取状态  0 不可领取 1 可领取 2 已经领取

        /// <summary>
        /// The index byte comes before the state byte.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetByte();
            m_State = DataIn.GetByte();
        }
    }

    //麦乐庆典活动祝福相关
    public class FestivalBlessInfo
    {
        public bool m_HasSerialize = false;
        public byte m_ActivityType = 0;
        public bool m_ActivityOpen = false;
        public int m_BeBlessed;                        //!  被祝福数
        public List<FestivalBlessItem> m_BlessItemList = new List<FestivalBlessItem>();            //!  被祝福列表
        public List<FestivalBlessGiftItem> m_BlessGiftItemList = new List<FestivalBlessGiftItem>();            //!  祝福奖励列表
        public List<FestivalBlessWord> m_BlessWordList = new List<FestivalBlessWord>();            //!  祝福语列表

        /// <summary>
        /// Body order: int count of blessings received, then three lists, each with its own ushort
        /// count: blessings, gift tiers, wording entries. nCount is reused for each list.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();

            if (CheckSelfActivityType())
            {
                m_ActivityOpen = true;
                m_BeBlessed = DataIn.GetInt();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    FestivalBlessItem item = new FestivalBlessItem();
                    item.doDecode(DataIn);
                    m_BlessItemList.Add(item);
                }

                nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    FestivalBlessGiftItem item = new FestivalBlessGiftItem();
                    item.doDecode(DataIn);
                    m_BlessGiftItemList.Add(item);
                }

                nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    FestivalBlessWord item = new FestivalBlessWord();
                    item.doDecode(DataIn);
                    m_BlessWordList.Add(item);
                }
            }

            m_HasSerialize = true;
        }

        public bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.FestivalBless;
        }
    }

    ///祝福语属性
    public class FestivalBlessWord
    {
        public byte m_WordIndex = 0;         //!         索引
        public string m_WordContent = string.Empty; //!         祝福语内容

        /// <summary>
        /// The byte index comes first, then the text.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_WordIndex = DataIn.GetByte();
            m_WordContent = DataIn.GetPerfixString();
        }
    }

    ///祝福领取物品属性
    public class FestivalBlessGiftItem
    {
        public byte m_Index = 0;                                //!  索引
        public int m_BeBlessed = 0;                                   //!  需要被祝福数
        public List<RewardItemElem> m_GiftList = new List<RewardItemElem>(); //!  物品列表
        public int m_Money = 0;                                       //!  金额
        public bool m_AlreadyGet = false; 
        /// <summary>
        /// Wire order: byte index, int blessings required, item list, int money, bool
        /// already-claimed.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetByte();
            m_BeBlessed = DataIn.GetInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_GiftList.Add(item);
            }
            m_Money = DataIn.GetInt();
            m_AlreadyGet = DataIn.GetBool();
        }

    }

    ///被祝福结构
    public class FestivalBlessItem
    {
        public byte m_BlessWord = 0;                      //!  祝福语索引
        public string m_RoleName = string.Empty;    //!  玩家角色名
        /// <summary>
        /// The role name is read before the byte index, which is the reverse of the declaration
        /// order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleName = DataIn.GetPerfixString();
            m_BlessWord = DataIn.GetByte();
        }
    }

    //-----------------------------------------------
    //共享活动信息
    //-----------------------------------------------
    public class CActivityShareInfo : CActivityCommonInfo
    {
        /// <summary>
        /// 是否已经分享
        /// </summary>
        public bool m_IsAlreadyGet = false;

        /// <summary>
        /// Subclasses copy this from the nested share record during doDecode.
        /// </summary>
        public bool m_IsOpenShare = false;      //!  分享总开关 开启true 关闭 false

        protected bool m_IsShowInActCenter = false;  //!  是否显示在活动中心
        /// <summary>
        /// Visibility follows the activity-center flag, not m_ActivityOpen, so an activity can be
        /// open but hidden, or shown while switched off.
        /// </summary>
        public override bool IsShowActivity()
        {
            return m_IsShowInActCenter;
        }
    }

    /// <summary>
    /// 活动奖励基类
    /// </summary>
    public class RewardBase
    {
        public ushort m_Index = 0;                          //索引
        public string m_nRewardDescription = string.Empty;  //描述

        /// <summary>
        /// Subclasses call this first, then read their own fields, so the index and description
        /// always come before them on the wire.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUShort();
            m_nRewardDescription = DataIn.GetPerfixString();
        }
    }

    /// <summary>
    /// 分享活动基类
    /// </summary>
    public class CShareActivtiyInfoBase
    {
        public byte m_nActivityType = 0;             //活动类型
        public bool m_IsHot = false;            //!  是否热点 是true 不是false
        public bool m_hasRead = false;

        /// <summary>
        /// 权重，越高排序越靠前
        /// </summary>
        public int m_nWeight = 0;

        /// <summary>
        /// These times exist only in the share header; CActivityCommonInfo has no such fields.
        /// </summary>
        public uint m_nStartTime = 0;        //!  活动开始时间
        public uint m_nEndTime = 0;          //!  活动结束时间

        /// <summary>
        /// 标题
        /// </summary>
        public string m_strTitle;
        /// <summary>
        /// 内容
        /// </summary>
        public string m_strContent;
        /// <summary>
        /// 热点图片名字
        /// </summary>
        public string m_HotPicName;
        /// <summary>
        /// 图片名字
        /// </summary>
        public string m_PictureName;

        /// <summary>
        /// 分享内容
        /// </summary>
        public string m_strShareText;


        public bool m_AlreadyGet = false;       //!  是否已分享领取奖励 是true 不是false
        public bool m_IsOpenShare = false;      //!  分享总开关 开启true 关闭 false

        public bool m_IsShowInActCenter = false; //!  在活动中心是否显示 是true 不是false

        /// <summary>
        /// This holds RewardItemStudio or RewardItemMall objects, depending on the subclass that
        /// decoded it, so readers must cast to reach the extra data.
        /// </summary>
        public List<RewardBase> m_RewordList = new List<RewardBase>();       //!  活动奖励列表

        /// <summary>
        /// Reads no type byte; the owning CActivityShareInfo subclass reads it first. Order: hot,
        /// read, int weight, start and end uint, title, content, hot picture, picture, share text.
        /// This differs from the CActivityCommonInfo header order.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_IsHot = DataIn.GetBool();
            m_hasRead = DataIn.GetBool();
            m_nWeight = DataIn.GetInt();
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_HotPicName = DataIn.GetPerfixString();
            m_PictureName = DataIn.GetPerfixString();
            m_strShareText = DataIn.GetPerfixString();
        }
    }
    //! 工作室合作分享活动
    public class CStudioShareActivity : CShareActivtiyInfoBase
    {
        /// <summary>
        /// After the header: ushort count with that many RewardItemStudio records, then bools for
        /// already-claimed, share switch and activity-center display. The list is cleared first.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_RewordList.Clear();

            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemStudio sb = new RewardItemStudio();
                sb.doDecode(DataIn);
                m_RewordList.Add(sb);
            }

            m_AlreadyGet = DataIn.GetBool();
            m_IsOpenShare = DataIn.GetBool();
            m_IsShowInActCenter = DataIn.GetBool();
        }
    }
    //! 工作室合作
    public class CStudioShareActivityInfo : CActivityShareInfo
    {
        public CStudioShareActivity m_StudioShareInfo = new CStudioShareActivity();
    
        /// <summary>
        /// Neither the base doDecode nor the type check runs here: the whole share record is read
        /// whatever the type byte says. Only the fields assigned below are refreshed; m_Weight and
        /// m_HotPicName of the outer object keep their earlier values.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {                 
            m_ActivityType = DataIn.GetByte();

            m_StudioShareInfo.doDecode(DataIn);

            //公共赋值
            m_ActivityOpen = m_StudioShareInfo.m_IsOpenShare;
            m_hasRead = m_StudioShareInfo.m_hasRead;
            m_IsHot = m_StudioShareInfo.m_IsHot;
            m_PictureName = m_StudioShareInfo.m_PictureName;
            m_IsOpenShare = m_StudioShareInfo.m_IsOpenShare;
            m_IsAlreadyGet = m_StudioShareInfo.m_AlreadyGet;
            m_IsShowInActCenter = m_StudioShareInfo.m_IsShowInActCenter;
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.StudioShare;
        }


    }

    /// <summary>
    /// 工作室合作分享奖励
    /// </summary>
    public class RewardItemStudio : RewardBase
    {
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();
        /// <summary>
        /// After the base index and description: ushort count, then RewardItemAndMoney records,
        /// added without clearing the list first.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn )
        {
            base.doDecode(DataIn);
            ushort count = DataIn.GetUShort(); 
            for (int j = 0; j < count; ++j)
            {
                RewardItemAndMoney items = new RewardItemAndMoney();
                items.doDecode(DataIn);
                m_ListStudioReward.Add(items);
            }
        }
    }

    //! 商城专属部位定制分享活动
    public class CMallShareActivityInfo : CActivityShareInfo
    {
        public CMallShareActivity m_MallShareInfo = new CMallShareActivity();

        /// <summary>
        /// Same pattern as the studio variant: type byte, then the full mall share record with no
        /// type check, then the copied flags.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();

            m_MallShareInfo.doDecode(DataIn);
            //公共赋值
            m_ActivityOpen = m_MallShareInfo.m_IsOpenShare;
            m_hasRead = m_MallShareInfo.m_hasRead;
            m_IsHot = m_MallShareInfo.m_IsHot;
            m_PictureName = m_MallShareInfo.m_PictureName;
            m_IsOpenShare = m_MallShareInfo.m_IsOpenShare;
            m_IsAlreadyGet = m_MallShareInfo.m_AlreadyGet;
            m_IsShowInActCenter = m_MallShareInfo.m_IsShowInActCenter;
        }

        public void UpdateInfo()
        {

        }

        //activity type
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.GoldMallClothShare;
        }

        /// <summary>
        /// Returns false when m_MallShareInfo is null; otherwise it delegates to the part list
        /// decoded there.
        /// </summary>
        public bool IsRewardPart(int part)
        {
            if (m_MallShareInfo != null)
            {
                return m_MallShareInfo.IsRewardPart(part);
            }
            return false;
        }
    }

    /// <summary>
    /// 商城部位定制分享活动属性
    /// </summary>
    public class CMallShareActivity : CShareActivtiyInfoBase
    {
        public string m_strActionName;              //!  动作名字
        /// <summary>
        /// This is private and filled only by doDecode; IsRewardPart is the only way to query it.
        /// </summary>
        private List<int> m_RewardClothPart = new List<int>();   //! 领奖服装部位

        /// <summary>
        /// After the header: ushort count of RewardItemMall, three bools, action name, ushort count
        /// of int parts. Reward entries are added without clearing, while the part list is cleared.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemMall sb = new RewardItemMall();
                sb.doDecode(DataIn);
                m_RewordList.Add(sb);
            }

            m_AlreadyGet = DataIn.GetBool();
            m_IsOpenShare = DataIn.GetBool();
            m_IsShowInActCenter = DataIn.GetBool();
            m_strActionName = DataIn.GetPerfixString();

            m_RewardClothPart.Clear();
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                int val = DataIn.GetInt();
                m_RewardClothPart.Add(val);
            }

        }

        /// <summary>
        /// This is a linear search. It returns false on an empty list, and duplicate parts make no
        /// difference.
        /// </summary>
        public bool IsRewardPart(int part)
        {
            for (int i = 0; i < m_RewardClothPart.Count; ++i)
            {
                if (m_RewardClothPart[i] == part)
                {
                    return true;
                }
            }
            return false;
        }

    }

    /// <summary>
    /// 商城部位定制分享奖励
    /// </summary>
    public class RewardItemMall : RewardBase
    {
        public string  m_RewordShareStr;     //!  部位定制奖励珍惜服装数值串

        /// <summary>
        /// After the base index and description, it reads one more string.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_RewordShareStr = DataIn.GetPerfixString() ;
        }
    }

    //----------------------------------------------
    //! 玩家累计充值活动
    public class ChargeRewardActivityInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0; //!  开始时间
        public uint m_nEndTime = 0; //!  结束时间
        public string m_strTitle = string.Empty;    //!  活动标题
        public string m_strContent = string.Empty;  //!  活动内容
        public int m_nChargeGrandTotal = 0; //!  充值总额

        public List<ChargeRewardInfo> m_ListRewardInfo = new List<ChargeRewardInfo>(); //!  充值活动奖励列表

        /// <summary>
        /// The layout matches SpendRewardActivityInfo, except that no extra type byte follows the
        /// header: start and end uint, title, content, int total, ushort count, then
        /// ChargeRewardInfo records.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nChargeGrandTotal = DataIn.GetInt();
                m_ListRewardInfo.Clear();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++ i )
                {
                    ChargeRewardInfo info = new ChargeRewardInfo();
                    info.doDecode(DataIn);
                    m_ListRewardInfo.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.ChargeRewardActivity;
        }
    }

    ///充值消息
    public class ChargeRewardInfo
    {
        public byte m_nIndex = 0;    //!  索引
        public int m_nTarget = 0;    //!  目标值
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();    //!    奖励物品
        public int m_nMoney = 0;     //!    奖励金额
        public int m_nBindMCoin = 0;
        public bool m_bAlreadyGet = false; //!   是否已经领取过 true 已经领取 false 尚未领取

        /// <summary>
        /// Wire order: byte index, int target, item list, int money, int bind amount, bool
        /// already-claimed. This is the same layout as SpendRewardInfo.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nTarget = DataIn.GetInt();
            m_listItem.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++ i )
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }

            m_nMoney = DataIn.GetInt();
            m_nBindMCoin = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }
}
