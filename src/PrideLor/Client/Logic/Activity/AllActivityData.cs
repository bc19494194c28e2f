/*
 * Keeps the client's copy of every activity's state in shared static fields. Server messages
 * replace these fields wholesale, success handlers patch single tiers after a claim, and the query
 * methods read them to drive the red dot and the list order. SerializeAllActivity rebuilds the
 * all-activity and hot lists from the visible activities, sorts the hot list by weight and moves
 * activities with claimable rewards to the front of the full list. HasReceiveOrUnRead and
 * HasRewards compute claimability from the same totals and claim flags, so those flags must be
 * updated through the handlers before the checks reflect a claim. A full refresh replaces the
 * objects that the per-tier handlers change, so it wins over any earlier patch.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using ActType = PrideLor.Client.Network.Activity.ActivityType;
using PrideLor.Client.Logic.Announcement;

namespace PrideLor.Client.Logic.Activity
{
    public class AllActivityData
    {
        //--充值活动数据--//
        public static ChargeRewardActivityInfo m_ChargeRewardInfo = new ChargeRewardActivityInfo();

        //--道具领取活动数据--//
        public static ItemRewardActivityInfo m_ItemRewardInfo = new ItemRewardActivityInfo();

        //--每小时豆子数活动数据--//
        public static HourlyOnlineActivityInfo m_HourlyOnlineInfo = new HourlyOnlineActivityInfo();

        //--纯文字活动数据--//
        public static PlainTextActivityInfo m_PlainTextInfo = new PlainTextActivityInfo();

        //--激活码兑换数据--//
        public static CDKeyActivityInfo m_CDKeyInfo = new CDKeyActivityInfo();

        //--吉姆的礼物--//
        public static FestivalFreeGiftInfo m_FreeGiftInfo = new FestivalFreeGiftInfo();

        //--娜塔莉愿望--//
        public static FestivalWishInfo m_WishInfo = new FestivalWishInfo();

        //--艾可的祝福--//
        public static FestivalBlessInfo m_BlessInfo = new FestivalBlessInfo();

        //--在线领取--//
        public static OnLineTimeRewardInfo m_OnLineTimeInfo = new OnLineTimeRewardInfo();

        //--邀请码绑定信息--//
        public static BindInvCodeActivityInfo m_BindInvCodeInfo = new BindInvCodeActivityInfo();

        //--分享活动类--//
        public static List<CActivityShareInfo> m_ShareList = new List<CActivityShareInfo>();

        //--所有热点活动--//
        public static List<HotActivityInfo> m_HotActList = new List<HotActivityInfo>();

        //--所有活动--//
        public static List<AllActivityInfo> m_AllActList = new List<AllActivityInfo>();

        //--新晋成员奖励活动--//
        public static FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();

        //--一起加油活动--//
        public static ProprietaryActivityInfo m_proprietaryDataInfo = new ProprietaryActivityInfo();

        //--分享商城--//
        public static CMallShareActivityInfo m_MallShareActivitiInfo = new CMallShareActivityInfo();

        //--分享派对房--//
        public static CStudioShareActivityInfo m_StudioShareActivitiInfo = new CStudioShareActivityInfo();

        //--累计消费奖牌--//
        public static CumulativeSpendForMedalActivityData m_MedalSpendActivitiInfo = new CumulativeSpendForMedalActivityData();

        //--所花代币金币数量奖牌--//
        public static BuyItemGotMedalActivityData m_MedalBuyItemActivitiInfo = new BuyItemGotMedalActivityData();

        //--消费阶梯领豆子--//
        public static SpendRewardActivityInfo m_SpendRewardInfo = new SpendRewardActivityInfo();

        //--分享红包--//
        public static DanceGroupRedEnvelopeInfo m_RedEnvelopeInfo = new DanceGroupRedEnvelopeInfo();

        //--兑换中介--//
        public static ExchangeSealInfo m_ExchangeSealInfo = new ExchangeSealInfo();

        //--每日消费--//
        public static bool GetDailyRechargeSpendRewardState { get; set; }

        //--当天豆子消费额度兑换--//
        public static ExpenseAndRechargeDay m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay();

        //--是否在红点显示之前显示排序--//
        public static bool m_IsShowTips = false;

        #region property

        /// <summary>
        /// Counts entries in m_AllActList whose m_hasRead is false. The list holds only activities
        /// that passed IsShowActivity at the last refresh, so hidden activities never count. Null
        /// entries are logged and skipped rather than counted. Example: three entries, one read,
        /// one unread and one null, give 1.
        /// </summary>
        public static int NotReadCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_AllActList.Count; i++)
                {
                    if (m_AllActList[i] == null)
                    {
                        Debug.LogError("AllActivityData NotReadCount,m_AllActList[" + i + "] can not be null.");
                        continue;
                    }
                    if (!m_AllActList[i].m_hasRead)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        #endregion

        //若有可领取的或未查看的活动则显示小红点
        public static bool HasReceiveOrUnRead()
        {
            // Each activity block adds to this counter; only whether it ends above zero matters,
            // not its exact value.
            int iNum = 0;
            //--充值--//
            if (m_ChargeRewardInfo.m_ActivityOpen)
            {
                // One reachable, unclaimed tier is enough, so the loop stops at the first hit.
                // Example: with a grand total of 300 and tiers of 100 (claimed) and 200
                // (unclaimed), the 200 tier counts.
                foreach (ChargeRewardInfo info in m_ChargeRewardInfo.m_ListRewardInfo)
                {
                    if (m_ChargeRewardInfo.m_nChargeGrandTotal >= info.m_nTarget && info.m_bAlreadyGet == false)
                    {
                        iNum++;
                        break;
                    }
                }
            }

            // A current index of 0 is treated as no pending online reward, whatever CanGetReward
            // would say.
            if (m_OnLineTimeInfo.m_ActivityOpen &&
                m_OnLineTimeInfo.m_CurIndex != 0 &&
                m_OnLineTimeInfo.CanGetReward())
            {
                iNum++;
            }

            //--消费--//
            if (m_SpendRewardInfo.m_ActivityOpen)
            {
                // Same rule as the charge block, applied to the spend total. Null tiers are logged
                // and skipped instead of stopping the scan.
                List<SpendRewardInfo> listSpend = m_SpendRewardInfo.m_ListSpendInfo;
                int count = listSpend.Count;
                for (int i = 0; i < count; i++)
                {
                    SpendRewardInfo s = listSpend[i];
                    if (s != null)
                    {
                        if (m_SpendRewardInfo.m_nSpendGrandTotal >= s.m_nTarget
                            && s.m_bAlreadyGet == false)
                        {
                            iNum++;
                            break;
                        }
                    }
                    else
                    {
                        Debug.LogError("WorldUI_Control ActivityEffect failed.SpendRewardInfo can not be null.");
                        continue;
                    }
                }
            }

            //--道具领取--//
            if (m_ItemRewardInfo.m_ActivityOpen)
            {
                if (m_ItemRewardInfo != null && m_ItemRewardInfo.m_ActivityOpen)
                {
                    PlayerBase playerBase = CommonLogicData.MainPlayer;
                    if (playerBase != null)
                    {
                        // The count comes from the main player's live inventory for the activity's
                        // item type and is compared only against the first tier's target.
                        // HasItemReward compares the stored m_CoinCount instead, so the two checks
                        // can disagree.
                        uint itemCount = playerBase.RoleItem.GetAllItemTotalCount((byte)m_ItemRewardInfo.m_ItemType);
                        if (itemCount >= m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget)
                        {
                            iNum++;
                        }
                    }
                    else
                    {
                        // Without a main player this activity adds nothing to the counter.
                        Debug.LogError("WorldUI_Control ActivityEffect, PlayerBase can not be null.");
                    }
                }
            }

            //--累计消费道具获奖牌--//
            if (m_MedalBuyItemActivitiInfo != null && m_MedalBuyItemActivitiInfo.m_ActivityOpen)
            {
                // There is no break here, so every unclaimed tier whose current count has reached
                // its required item count adds one. Only the counter being above zero is used.
                List<BuyItemGotMedalRewardData> buyItemGotMedalRewardData = m_MedalBuyItemActivitiInfo.m_listReward;
                for (int i = 0; i < buyItemGotMedalRewardData.Count; i++)
                {
                    if (!buyItemGotMedalRewardData[i].m_bHasReceived && (buyItemGotMedalRewardData[i].m_nCurrentCount >= buyItemGotMedalRewardData[i].m_nItemCount))
                    {
                        iNum++;
                    }
                }
            }

            //--消费奖牌领取--//
            if (m_MedalSpendActivitiInfo != null && m_MedalSpendActivitiInfo.m_ActivityOpen)
            {
                // Each unclaimed tier whose required amount is covered by the cumulative spend
                // adds one. For example, an amount of 500 with tiers of 200 and 400, both
                // unclaimed, adds two.
                List<CumulativeSpendForMedalRewardData> info = m_MedalSpendActivitiInfo.m_listReward;
                for (int i = 0; i < info.Count; i++)
                {
                    if (!info[i].m_bHasReceived && (m_MedalSpendActivitiInfo.m_nCumulativeAmount >= info[i].m_nRequiredNum))
                    {
                        iNum++;
                    }
                }
            }

            //每日消费返豆子
            if (GetDailyRechargeSpendRewardState)
            {
                iNum++;
            }

            // Claimable rewards alone light the dot, so unread counts are checked only when
            // nothing is claimable.
            if (iNum > 0)
            {
                m_IsShowTips = true;

                return true;
            }

            // Combines unread activities with unread announcements, so an unread announcement
            // alone also lights the dot.
            if (NotReadCount + AnnouncementData.NotReadCount > 0)
            {
                m_IsShowTips = true;

                return true;
            }

            // m_IsShowTips always ends up equal to this method's return value.
            m_IsShowTips = false;
            return false;
        }

        #region network

        //--反序列化获取的活动--//
        public static void SerializeAllActivity(GameMsg_S2C_GetAllActivitiesInfoSuc msg)
        {
            // Both lists are cleared first so that repeated refreshes do not duplicate entries.
            m_AllActList.Clear();
            m_HotActList.Clear();

            // Each field is replaced by the message's object. AddAllAndHotActivityInfo lists it
            // only if it is currently shown.
            m_ChargeRewardInfo = msg.m_ChargeReward;
            AddAllAndHotActivityInfo(m_ChargeRewardInfo);

            m_ItemRewardInfo = msg.m_ItemReward;
            AddAllAndHotActivityInfo(m_ItemRewardInfo);

            m_HourlyOnlineInfo = msg.m_HourlyOnline;
            AddAllAndHotActivityInfo(m_HourlyOnlineInfo);

            m_PlainTextInfo = msg.m_PlainText;
            AddAllAndHotActivityInfo(m_PlainTextInfo);

            m_OnLineTimeInfo = msg.m_OnLineTime;
            AddAllAndHotActivityInfo(m_OnLineTimeInfo);

            m_MallShareActivitiInfo = msg.m_MallShareActivityInfo;
            AddAllAndHotActivityInfo(m_MallShareActivitiInfo);

            m_StudioShareActivitiInfo = msg.m_StudioShareActivitiInfo;
            AddAllAndHotActivityInfo(m_StudioShareActivitiInfo);

            //--累计消费奖牌--//
            m_MedalSpendActivitiInfo = msg.m_MedalSpendActivitiInfo;
            AddAllAndHotActivityInfo(m_MedalSpendActivitiInfo);

            //--累计消费道具获得--//
            m_MedalBuyItemActivitiInfo = msg.m_MedalBuyItemActivitiInfo;
            AddAllAndHotActivityInfo(m_MedalBuyItemActivitiInfo);

            //--消费领豆子--//
            m_SpendRewardInfo = msg.m_SpendReward;
            AddAllAndHotActivityInfo(m_SpendRewardInfo);

            //--分享红包--//
            m_RedEnvelopeInfo = msg.m_RedEnvelopeInfo;
            AddAllAndHotActivityInfo(m_RedEnvelopeInfo);

            //--兑换代币--//
		    m_ExchangeSealInfo = msg.m_ExchangeSealInfo;

            //--一起加油活动--//
            if(CommonFunc.IsiPhoneOfficial())
            {
                // This activity is stored and listed only on the official iPhone build. Elsewhere
                // the field keeps its previous object, which starts as a default instance.
                m_proprietaryDataInfo = msg.m_proprietaryInfo;
                AddAllAndHotActivityInfo(m_proprietaryDataInfo);
            }

            //--当天豆子消费额度兑换--//
            m_ExpenseAndRechargeDay = msg.m_ExpenseAndRechargeDay;
            AddAllAndHotActivityInfo(m_ExpenseAndRechargeDay);

            // Orders hot activities by descending weight through SortHotActivity. List.Sort is not
            // stable, so entries with equal weight may come out in any order.
            m_HotActList.Sort(SortHotActivity);
            // Must run after every activity field above has been assigned, because it calls
            // HasRewards, which reads those fields.
            SortAllActivity();

            // Fresher data is stored but never added to either list, and it is assigned after
            // sorting, which does not read it.
            m_FresherRewardDataInfo = msg.m_FresherRewardDataInfo;
        }

        //--激活码数据--//
        public static void SerializeCDKData(GameMsg_S2C_GetCDKeyInfoSuc msg)
        {
            // A null message is ignored and the previous key data stays in place. The
            // invitation-code handler below behaves the same way.
            if (msg != null)
            {
                m_CDKeyInfo = msg.m_CDKey;
            }
        }

        //--邀请码数据--//
        public static void SerializeBindData(GameMsg_S2C_GetBindInfoSuc msg)
        {
            if (msg != null)
            {
                m_BindInvCodeInfo = msg.m_BindInvitationCode;
            }
        }

        //--吉姆的礼物--//
        public static void SerializeFestivalFreeGift(GameMsg_S2C_GetFestivalFreeGiftInfoSuc msg)
        {
            m_FreeGiftInfo = msg.m_FreeGift;
        }

        //--娜塔莉愿望--//
        public static void SerializeFestivalWish(GameMsg_S2C_GetFestivalWishInfoSuc msg)
        {
            m_WishInfo = msg.m_Wish;
        }

        //--艾可的祝福--//
        public static void SerializeFestivalBless(GameMsg_S2C_GetFestivalBlessInfoSuc msg)
        {
            m_BlessInfo = msg.m_Bless;
        }

        //--领取吉姆的礼物--//
        public static void GetFestivalFreeGift(byte index)
        {
            // There is no break, so every gift entry with a matching index is set to state 1. A
            // non-matching index leaves all entries unchanged.
            for (int i = 0; i < m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                if (m_FreeGiftInfo.m_FreeGiftIndex[i].m_Index == index)
                {

                    m_FreeGiftInfo.m_FreeGiftIndex[i].m_State = 1; //领取后，为已领取状态
                }
            }
        }

        //--领取愿望奖励--//
        public static void SetNextWishReward(List<RewardItemElem> rewardList, int rewardMoney, bool mysterious,ushort count,ushort card)
        {
            // Replaces the contents of the existing wish list rather than the list object, so any
            // code holding a reference to it sees the new items. The copy keeps the order of
            // rewardList, and the loop bound i holds the count while j walks up from zero.
            m_WishInfo.m_WishItemList.Clear();
            for (int i = rewardList.Count, j = 0; j < i; j++)
            {
                m_WishInfo.m_WishItemList.Add(rewardList[j]);
            }

            m_WishInfo.m_WishMoney = rewardMoney;
            m_WishInfo.m_MysteriousGift = mysterious;
            m_WishInfo.m_WishCount = count;
            m_WishInfo.m_WishCard = card;
        }

        //--领取艾可的祝福奖励--//
        public static void GetBlessReward(byte index)
        {
            // Only the first gift with a matching index is marked; later duplicates stay
            // unclaimed. Null gifts are logged and skipped.
            List<FestivalBlessGiftItem> allBlessGiftList = m_BlessInfo.m_BlessGiftItemList;
            for (int i = allBlessGiftList.Count, j = 0; j < i; j++)
            {
                FestivalBlessGiftItem gift = allBlessGiftList[j];
                if (gift != null)
                {
                    if (gift.m_Index == index)
                    {
                        gift.m_AlreadyGet = true; //领取后，已领取
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetBlessReward failed.FestivalBlessGiftItem can not be null.");
                    continue;
                }
            }
        }

        //--获取别人的祝福--//
        public static void GetNewBless(string friendName, byte bless)
        {
            // Newest blessings go to the front, and m_BeBlessed is set to the number of entries
            // now held in the list.
            FestivalBlessItem item = new FestivalBlessItem();
            item.m_RoleName = friendName;
            item.m_BlessWord = bless;
            m_BlessInfo.m_BlessItemList.Insert(0, item);
            m_BlessInfo.m_BeBlessed = m_BlessInfo.m_BlessItemList.Count;
        }

        //--充值获得大量豆子--//
        public static void GetChargeRewardSuc(byte index)
        {
            // Marks only the first tier with a matching index as claimed. The grand total is left
            // unchanged, and that total comes from ChangeChargeGroundTotal.
            List<ChargeRewardInfo> listReward = m_ChargeRewardInfo.m_ListRewardInfo;
            for (int i = listReward.Count, j = 0; j < i; j++)
            {
                ChargeRewardInfo c = listReward[j];
                if (c != null)
                {
                    if (c.m_nIndex == index)
                    {
                        c.m_bAlreadyGet = true; //领取后，为已领取状态
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetChargeRewardSuc failed.ChargeRewardInfo can not be null.");
                    continue;
                }
            }
        }

        //--专属关注，消费领取豆子--//
        public static void GetSpendRewardSuc(byte index)
        {
            // Same pattern as the charge claim, applied to the spend ladder tiers.
            List<SpendRewardInfo> m_ListSpend = m_SpendRewardInfo.m_ListSpendInfo;
            for (int i = m_ListSpend.Count, j = 0; j < i; j++)
            {
                SpendRewardInfo s = m_ListSpend[j];
                if (s != null)
                {
                    if (s.m_nIndex == index)
                    {
                        s.m_bAlreadyGet = true; //领取后，为已领取状态
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetSpendRewardSuc failed.SpendRewardInfo can not be null.");
                    continue;
                }
            }
        }

        //--每日收支置灰--//
        public static void RefreshRechargeSpendData(int index)
        {
            // Marks the first daily tier whose index matches as claimed. Claimability of this
            // activity is not derived from these flags but from GetDailyRechargeSpendRewardState.
            List<ExpenseAndRechargeInfo> listReward = m_ExpenseAndRechargeDay.m_ListRewardElem;
            for (int i = listReward.Count, j = 0; j < i; j++)
            {
                ExpenseAndRechargeInfo c = listReward[j];
                if (c != null)
                {
                    if (c.m_nIndex == index)
                    {
                        c.m_bAlreadyGet = true; //领取后，为已领取状态
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetDailRechargeSpend can not be null.");
                    continue;
                }
            }
        }

        //--充值--//
        public static void ChangeChargeGroundTotal(int total)
        {
            // Stores an absolute total sent by the server; it is not added to the previous value.
            m_ChargeRewardInfo.m_nChargeGrandTotal = total;
        }

        //--消费总额--//
        public static void SpendGroundTotal(int total)
        {
            // One server total feeds both the spend ladder and the cumulative-spend medal
            // activity. For example, 500 sets both totals to 500.
            m_SpendRewardInfo.m_nSpendGrandTotal = total;

            //--更新累计消费--//
            m_MedalSpendActivitiInfo.m_nCumulativeAmount = total;
        }

        //--更新累计消费道具数量--//
        public static void UpdateBuyItemGotMedal(int nIndex, ushort nCurCount)
        {
            // Updates the first tier whose level equals nIndex; a level that is not found changes
            // nothing. The new count then takes part in the medal-buy claimability checks.
            for (int i = 0; i < m_MedalBuyItemActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalBuyItemActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalBuyItemActivitiInfo.m_listReward[i].m_nCurrentCount = nCurCount;
                    break;
                }
            }
        }

        //--累计消费奖牌领取--//
        public static void SetSpendForMedalRewardSuc(byte nIndex)
        {
            // Sets the first tier with a matching level as received; that tier then stops counting
            // in HasSpendMedalReward and HasReceiveOrUnRead.
            for (int i = 0; i < m_MedalSpendActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalSpendActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalSpendActivitiInfo.m_listReward[i].m_bHasReceived = true;
                    break;
                }
            }
        }

        //--消费奖牌获取--//
        public static void SetBuyItemGotMedalSuc(byte nIndex)
        {
            // Same as the spend-medal claim, applied to the buy-item medal tiers.
            for (int i = 0; i < m_MedalBuyItemActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalBuyItemActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalBuyItemActivitiInfo.m_listReward[i].m_bHasReceived = true;
                    break;
                }
            }
        }

        //--代币情况改变--//
        public static void ChangeCoinCountByIndex(byte index)
        {
            // Subtracts the matched tier's target from the stored coin count. Example: a count of
            // 10 and a target of 3 leave 7. An index that is not found leaves the count unchanged.
            List<ItemRewardInfo> m_ListCoins = m_ItemRewardInfo.m_ListRewardInfo;
            for (int i = m_ListCoins.Count, j = 0; j < i; j++)
            {
                ItemRewardInfo coin = m_ListCoins[j];
                if (coin != null)
                {
                    if (coin.m_nIndex == index)
                    {
                        m_ItemRewardInfo.m_CoinCount -= coin.m_nTarget;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData ChangeCoinCountByIndex failed.ItemRewardInfo can not be null.");
                    continue;
                }
            }
        }

        //--根据Index获取WordContent--//
        public static string GetBlessWordByIndex(byte index)
        {
            // There is no break, so if several words share an index the last one wins. Without a
            // match the result is an empty string.
            string wordContent = string.Empty;
            List<FestivalBlessWord> wordList = m_BlessInfo.m_BlessWordList;
            for (int i = wordList.Count, j = 0; j < i; j++)
            {
                FestivalBlessWord word = wordList[j];
                if (word != null)
                {
                    if (word.m_WordIndex == index)
                    {
                        wordContent = word.m_WordContent;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetBlessWordByIndex failed.FestivalBlessWord can not be null.");
                    continue;
                }
            }
            return wordContent;
        }

        //--设置时间--//
        public static void SetOlTimeInfo(OnLineRewardInfo info)
        {
            // An index above zero opens the activity, but an index of 0 does not close it; the
            // open flag keeps its previous value.
            if (info.m_nIndex > 0)
            {
                m_OnLineTimeInfo.m_ActivityOpen = true; //活动是否开启
            }

            m_OnLineTimeInfo.m_CurIndex = info.m_nIndex; //当前index
            m_OnLineTimeInfo.m_CurTimeRemain = info.m_nRemainTime; //剩余时间
        }

        //--领取在线时间奖励成功--//
        public static void GetOlTimeSuc(OnLineRewardInfo info, ushort index)
        {
            // Refreshes the current index and remaining time from the server first, then marks the
            // first item whose index matches as claimed.
            SetOlTimeInfo(info);

            List<OnLineTimeItem> onLineTimeList = m_OnLineTimeInfo.m_OnLineTimeList;
            for (int i = onLineTimeList.Count, j = 0; j < i; j++)
            {
                OnLineTimeItem item = onLineTimeList[j];
                if (item != null)
                {
                    if (item.m_nIndex == index)
                    {
                        item.m_bAlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetOlTimeSuc failed.OnLineTimeItem can not be null.");
                    continue;
                }
            }
        }

        #endregion

        #region inner

        //--是否有可以领取的奖励--//
        public static bool HasRewards(byte activityType)
        {
            // Maps an activity type byte to its claimability check. Any type not listed here, such
            // as plain text or share activities, reports false, so SortAllActivity leaves it in
            // the non-claimable group.
            bool hasRewards = false;
            switch (activityType)
            {
                case (byte)ActType.E_AT_SPEND_REWARD:
                    hasRewards = HadSpendReward();
                    break;
                case (byte)ActType.E_AT_CHARGE_REWARD:
                    hasRewards = HasChargeReward();
                    break;
                case (byte)ActType.E_AT_ONLINE_TIME:
                    hasRewards = HasOnLineTimeReward();
                    break;
                case (byte)ActType.E_AT_ITEM_REWARD:
                    hasRewards = HasItemReward();
                    break;
                case (byte)ActType.E_AT_BUY_ITEM_GET_MEDAL:
                    hasRewards = HasMedalBuyReward();
                    break;
                case (byte)ActType.E_AT_SPEND_TO_GET_MEDAL:
                    hasRewards = HasSpendMedalReward();
                    break;
                case (byte)ActType.E_AT_EXPENSE_AND_RECHARGE:
                    hasRewards = HasRechargeSpendReward();
                    break;
            }

            return hasRewards;
        }

        //--充值送丰厚礼--//
        private static bool HasChargeReward()
        {
            // Same rule as the charge block in HasReceiveOrUnRead, but this check does not consult
            // m_ActivityOpen.
            bool hasReward = false;
            int gTotal = m_ChargeRewardInfo.m_nChargeGrandTotal;
            List<ChargeRewardInfo> fctList = m_ChargeRewardInfo.m_ListRewardInfo;
            for (int i = fctList.Count, j = 0; j < i; j++)
            {
                ChargeRewardInfo c = fctList[j];
                if (c != null)
                {
                    if (gTotal >= c.m_nTarget
                        && c.m_bAlreadyGet == false)
                    {
                        hasReward = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData HasSpendReward failed.ChargeRewardInfo can not be null.");
                    continue;
                }
            }
            return hasReward;
        }

        //--专属关注之消费阶梯--//
        private static bool HadSpendReward()
        {
            bool hasReward = false;
            int spendGTotal = m_SpendRewardInfo.m_nSpendGrandTotal;
            List<SpendRewardInfo> listSpend = m_SpendRewardInfo.m_ListSpendInfo;
            for (int i = listSpend.Count, j = 0; j < i; j++)
            {
                SpendRewardInfo s = listSpend[j];
                if (s != null)
                {
                    if (spendGTotal >= s.m_nTarget
                        && s.m_bAlreadyGet == false)
                    {
                        hasReward = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData HadSpendReward failed.SpendRewardInfo can not be null.");
                    continue;
                }
            }
            return hasReward;
        }

        //--在线领取--//
        private static bool HasOnLineTimeReward()
        {
            // Unlike the red-dot check, this check does not test m_ActivityOpen.
            if (m_OnLineTimeInfo != null &&
                m_OnLineTimeInfo.m_CurIndex != 0 &&
                m_OnLineTimeInfo.CanGetReward())
            {
                return true;
            }
            return false;
        }

        //--道具领取--//
        private static bool HasItemReward()
        {
            // Compares the stored coin count with the first tier's target only. Example: 5 coins
            // against a first target of 3 returns true.
            if (m_ItemRewardInfo != null && m_ItemRewardInfo.m_CoinCount >= m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget)
            {
                return true;
            }
            return false;
        }

        //--累计消费道具获奖牌--//
        private static bool HasMedalBuyReward()
        {
            // Stops at the first unclaimed tier whose current count has reached its required item
            // count.
            bool hasReward = false;
            if (m_MedalBuyItemActivitiInfo != null)
            {
                List<BuyItemGotMedalRewardData> buyItemGotMedalRewardData = m_MedalBuyItemActivitiInfo.m_listReward;
                for (int i = 0; i < buyItemGotMedalRewardData.Count; i++)
                {
                    if (!buyItemGotMedalRewardData[i].m_bHasReceived && (buyItemGotMedalRewardData[i].m_nCurrentCount >= buyItemGotMedalRewardData[i].m_nItemCount))
                    {
                        hasReward = true;
                        break;
                    }
                }
            }
            return hasReward;
        }

        //--消费奖牌领取--//
        private static bool HasSpendMedalReward()
        {
            bool hasReward = false;
            if (m_MedalSpendActivitiInfo != null)
            {

                // Stops at the first unclaimed tier that the cumulative amount covers.
                List<CumulativeSpendForMedalRewardData> info = m_MedalSpendActivitiInfo.m_listReward;
                for (int i = 0; i < info.Count; i++)
                {
                    if (!info[i].m_bHasReceived && (m_MedalSpendActivitiInfo.m_nCumulativeAmount >= info[i].m_nRequiredNum))
                    {
                        hasReward = true;
                        break;
                    }
                }
            }
            return hasReward;
        }

        //--每日豆子消费额度兑换--//
        public static bool HasRechargeSpendReward()
        {
            // Mirrors the flag that the server drives; no per-tier check is made.
            return GetDailyRechargeSpendRewardState;
        }

        //--排序--//
        private static int SortAllActivity(AllActivityInfo x, AllActivityInfo y)
        {
            // The negated difference sorts by descending weight. Example: weights 5 and 3 give -2,
            // so the weight-5 entry comes first.
            return -(x.m_Weight - y.m_Weight);
        }

        private static int SortHotActivity(HotActivityInfo x, HotActivityInfo y)
        {
            return -(x.m_Weight - y.m_Weight);
        }

        /// <summary>
        /// Only activities whose IsShowActivity is true enter the lists. Hot ones are wrapped twice
        /// and appear in both lists.
        /// </summary>
        private static void AddAllAndHotActivityInfo(CActivityCommonInfo commonInfo)
        {
            if (commonInfo.IsShowActivity())
            {
                m_AllActList.Add(new AllActivityInfo(commonInfo));
                if (commonInfo.m_IsHot)
                {
                    m_HotActList.Add(new HotActivityInfo(commonInfo));
                }
            }
        }

        /// <summary>
        /// Partitions the list with claimable activities first, keeping each group in the order the
        /// activities were added during the refresh. Null entries are dropped. The full list is not
        /// sorted by weight.
        /// </summary>
        private static void SortAllActivity()
        {
            if (m_AllActList != null)
            {
                List<AllActivityInfo> newActList = new List<AllActivityInfo>();
                List<AllActivityInfo> oldActList = new List<AllActivityInfo>();
                AllActivityInfo activity = null;
                for (int i = 0; i < m_AllActList.Count; i++)
                {
                    activity = m_AllActList[i];
                    if (activity != null)
                    {
                        if (HasRewards(activity.m_ActivityType))
                        {
                            newActList.Add(activity);
                        }
                        else
                        {
                            oldActList.Add(activity);
                        }
                    }
                }
                m_AllActList.Clear();
                m_AllActList.AddRange(newActList);
                m_AllActList.AddRange(oldActList);
            }
        }

        //--选择性查找--//
        public static List<ExpenseAndRechargeInfo> SeleteExpenseAndRecharge(AwardType type)
        {
            // FindAll returns a new list, so the caller can reorder or trim the result without
            // touching the stored tiers, although the elements themselves are shared. No match
            // gives an empty list.
            List<ExpenseAndRechargeInfo> li = new List<ExpenseAndRechargeInfo>();
            if (m_ExpenseAndRechargeDay.m_ListRewardElem.Count != 0)
            {
                li = m_ExpenseAndRechargeDay.m_ListRewardElem.FindAll(er => er.GetAwardType() == type);
            }
            return li;
        }

        #endregion
    }
}
