/*
 * Routes server-to-client activity messages into the client's activity data holders.
 * RegistNetMessage binds 22 message types to private handlers on the shared NetObserver, so none
 * of the handlers run until it has been called. Each handler casts the incoming GameMsgBase to its
 * concrete message type with `as` and drops the message if the cast fails. It then forwards one or
 * more fields, or the whole message, to AllActivityData, ExtraExpData or ActivityExtraData. The
 * class keeps no fields of its own, so all activity state lives in those holders.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// Receive-only logic: every handler reacts to a server message, and nothing here sends
    /// requests.
    /// </summary>
    public class ActivityLogic : BaseLogic
    {
        /// <summary>
        /// The observer is only handed to the base class here; binding handlers to it is left to
        /// RegistNetMessage.
        /// </summary>
        public ActivityLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// The base registration runs first, then each message type below is paired with exactly
        /// one handler in this class.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            //在此调用父类方法，进行网络消息的注册与观察者的添加
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateExtraExpActivityState, OnUpdateExtraExpInfo);
            // Two online-reward messages: one reports a claimed reward with the next reward info
            // and current index, the other replaces the info outright.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineTimeInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo, OnUpdateOnlineTimeInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetAllActiveData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCDKeyInfoSuc, OnGetCDKData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBindInfoSuc, OnGetBindData);
            // Recharge and spend follow the same pairing: a reward-claim success carrying a level,
            // and a running-total update carrying a count.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnGetChargeRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum, OnChangeChargeGroundTotal);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeSpendNum, OnSpendGroundTotal);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnGetSpendRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemSuc, OnGetItemRewardSuc);
            // Festival messages: the info replies deliver whole payloads, while the gift, wish and
            // bless-reward successes carry only an index or next-reward fields.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc, OnGetFestivalFreeGift);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalWishInfoSuc, OnGetFestivalWish);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc, OnGetFestivalBless);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalGiftSuc, OnGetFestivalGift);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FestivalWishSuc, OnGetNextWishInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc, OnGetBlessRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetExtraActivityInfoSuc, OnGetActivityExtraDataSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlessFromFriend, OnGetBlessFromFriend);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardSuc, OnFresherRewardSuc);
            // Both daily recharge/spend messages write the same claimable flag on AllActivityData,
            // so whichever arrives last decides its value.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, OnGetRechargeSpendRewardSun);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState, OnSynDailyRechargeSpendRewardState);
        }
        
		/// <summary>
		/// Only constructs the logic; RegistNetMessage is not called here, so the caller must
		/// register before any activity message can be handled.
		/// </summary>
		public static ActivityLogic CreateLogic(NetMsgObserver netObserver)
        {
            ActivityLogic loginLogic = new ActivityLogic(netObserver);
            return loginLogic;
        }
        /// <summary>
        /// Every handler below uses the same guard: `as` yields null for a message of another type,
        /// so a mismatched message is ignored instead of throwing.
        /// </summary>
        private void OnUpdateExtraExpInfo(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateExtraExpActivityState stateInfo = msg as GameMsg_S2C_UpdateExtraExpActivityState;
            if (stateInfo != null)
            {
                // The server's opening flag overwrites the local one, both when turning on and
                // when turning off.
                ExtraExpData.m_ExtraExpOpen = stateInfo.m_bOpening;
            }
        }
        private void OnGetOnlineTimeInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetOnlineRewardSuc getInfo = msg as GameMsg_S2C_GetOnlineRewardSuc;
            if (getInfo!=null)
            {
                // The next reward info and the index of the reward just claimed are passed
                // together, so AllActivityData can advance its online-time state in one call.
                AllActivityData.GetOlTimeSuc(getInfo.m_NextInfo,getInfo.m_CurIndex);
            }
          

        }
        private void OnUpdateOnlineTimeInfo(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateOnlineRewardInfo updateInfo = msg as GameMsg_S2C_UpdateOnlineRewardInfo;
            if (updateInfo != null)
            {
                // Only the new info is passed; there is no index here, unlike the claim-success
                // message.
                AllActivityData.SetOlTimeInfo(updateInfo.m_NewInfo);
            }
        }
        private void OnGetAllActiveData(GameMsgBase msg)
        {
            GameMsg_S2C_GetAllActivitiesInfoSuc allActiveInfo = msg as GameMsg_S2C_GetAllActivitiesInfoSuc;
            if (allActiveInfo != null)
            {
                // The whole message object is handed over and AllActivityData reads the fields
                // itself; the CDK, bind and festival info handlers below do the same.
                AllActivityData.SerializeAllActivity(allActiveInfo);
            }
        }
        private void OnGetCDKData(GameMsgBase msg)
        {
            GameMsg_S2C_GetCDKeyInfoSuc cKInfo = msg as GameMsg_S2C_GetCDKeyInfoSuc;
            if (cKInfo!=null)
            {
                AllActivityData.SerializeCDKData(cKInfo);
            }
        }
        private void OnGetBindData(GameMsgBase msg)
        {
            GameMsg_S2C_GetBindInfoSuc bindInfo = msg as GameMsg_S2C_GetBindInfoSuc;
            if (bindInfo!=null)
            {
                AllActivityData.SerializeBindData(bindInfo);
            }
        }
        private void OnGetChargeRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetCumulativeRechargeRewardSuc getInfo = msg as GameMsg_S2C_GetCumulativeRechargeRewardSuc;
            if (getInfo!=null)
            {
                // The claimed reward level arrives in n_nLevel and is the only field used.
                AllActivityData.GetChargeRewardSuc(getInfo.n_nLevel);
            }
        }
        private void OnChangeChargeGroundTotal(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateCumulativeRechargeNum chargeNum = msg as GameMsg_S2C_UpdateCumulativeRechargeNum;
            if (chargeNum!=null)
            {
                // The server-side total recharge count is forwarded as a single number.
                AllActivityData.ChangeChargeGroundTotal(chargeNum.n_nRechargeCount);
            }
        }
        private void OnSpendGroundTotal(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateCumulativeSpendNum spendNum = msg as GameMsg_S2C_UpdateCumulativeSpendNum;
            if (spendNum != null)
            {
                // Same as the recharge total, but for the cumulative spend count.
                AllActivityData.SpendGroundTotal(spendNum.n_nSpendCount);
            }
        }
        private void OnGetSpendRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetCumulativeSpendRewardSuc getInfo = msg as GameMsg_S2C_GetCumulativeSpendRewardSuc;
            if (getInfo != null)
            {
                AllActivityData.GetSpendRewardSuc(getInfo.n_nLevel);
            }
        }
        private void OnGetItemRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ExchangeItemSuc getInfo = msg as GameMsg_S2C_ExchangeItemSuc;
            if (getInfo != null)
            {
                // The exchange success reuses a level field, which ChangeCoinCountByIndex receives
                // as an index.
                AllActivityData.ChangeCoinCountByIndex(getInfo.n_nLevel);
            }
        }
        private void OnGetFestivalFreeGift(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalFreeGiftInfoSuc giftInfo = msg as GameMsg_S2C_GetFestivalFreeGiftInfoSuc;
            if (giftInfo!=null)
            {
                AllActivityData.SerializeFestivalFreeGift(giftInfo);
            }
        }
        private void OnGetFestivalWish(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalWishInfoSuc wishInfo = msg as GameMsg_S2C_GetFestivalWishInfoSuc;
            if (wishInfo!=null)
            {
                AllActivityData.SerializeFestivalWish(wishInfo);
            }
        }
        private void OnGetFestivalBless(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalBlessInfoSuc blessInfo = msg as GameMsg_S2C_GetFestivalBlessInfoSuc;
            if (blessInfo!=null)
            {
                AllActivityData.SerializeFestivalBless(blessInfo);
            }
        }
        private void OnGetFestivalGift(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalGiftSuc festivalInfo = msg as GameMsg_S2C_GetFestivalGiftSuc;
            if (festivalInfo!=null)
            {
                // Only the gift index is taken from the message.
                AllActivityData.GetFestivalFreeGift(festivalInfo.m_Index);
            }
        }
        private void OnGetNextWishInfo(GameMsgBase msg)
        {
            GameMsg_S2C_FestivalWishSuc nextInfo = msg as GameMsg_S2C_FestivalWishSuc;
            if (nextInfo!=null)
            {
                // Five separate fields describe the next wish reward: gift list, money, mysterious
                // item, count and card, passed in that order.
                AllActivityData.SetNextWishReward(nextInfo.m_NextGiftList, nextInfo.m_NextGiftMoney, nextInfo.m_NextMysterious, nextInfo.m_NextCount, nextInfo.m_NextCard);
            }
        }
        private void OnGetBlessRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalBlessRewardSuc rewardInfo = msg as GameMsg_S2C_GetFestivalBlessRewardSuc;
            if (rewardInfo!=null)
            {
                AllActivityData.GetBlessReward(rewardInfo.m_Index);
            }
        }
        private void OnGetActivityExtraDataSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetExtraActivityInfoSuc extraActivityInfo = msg as GameMsg_S2C_GetExtraActivityInfoSuc;
            if (extraActivityInfo!=null)
            {
                // Of the extra activity message only the scene ID is stored, in ActivityExtraData
                // rather than AllActivityData.
                ActivityExtraData.SerializeExtraData(extraActivityInfo.m_AmuseSceneID);
            }
        }
        private void OnGetBlessFromFriend(GameMsgBase msg)
        {
            GameMsg_S2C_GetBlessFromFriend getInfo = msg as GameMsg_S2C_GetBlessFromFriend;
            if (getInfo!=null)
            {
                // A friend's blessing is recorded by the friend's name and the blessing type.
                AllActivityData.GetNewBless(getInfo.m_FriendName,getInfo.m_BlessType);
            }
        }
        private void OnFresherRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetFresherRewardSuc rewardInfo = msg as GameMsg_S2C_GetFresherRewardSuc;
            if (rewardInfo!=null)
            {
                // Fresher reward progress is updated in place through the info object held by
                // AllActivityData, keyed by the returned ID.
                AllActivityData.m_FresherRewardDataInfo.UpdateInfo(rewardInfo.m_nID);
            }
        }
        private void OnGetRechargeSpendRewardSun(GameMsgBase msg)
        {
            GameMsg_S2C_GetDailyRechargeSpendRewardResult getResult = msg as GameMsg_S2C_GetDailyRechargeSpendRewardResult;
            if (getResult != null)
            {
                // Only an error code of zero is acted on; any other value leaves both the reward
                // data and the claimable flag unchanged.
                if (getResult.m_nError==0)
                {
                    AllActivityData.RefreshRechargeSpendData(getResult.m_nIndex);
                    // After a successful claim the data for that index is refreshed first, then
                    // the claimable flag is cleared until a later sync message sets it again.
                    AllActivityData.GetDailyRechargeSpendRewardState = false;
                }
            }
        }
        private void OnSynDailyRechargeSpendRewardState(GameMsgBase msg)
        {
            GameMsg_S2C_SynDailyRechargeSpendRewardState rewardState = msg as GameMsg_S2C_SynDailyRechargeSpendRewardState;
            if (rewardState != null)
            {
                // The server's m_bCanHave replaces the flag as is, so a sync can re-enable or
                // clear it whatever the claim handler last set.
                AllActivityData.GetDailyRechargeSpendRewardState = rewardState.m_bCanHave;
            }
        }

    }
}
