namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Activity type byte carried at the head of each activity section and in the activity lists.
    /// The E_AT_ names are the same values under the names the activity data uses.
    /// </summary>
    public enum ActivityType : byte
    {
        None = 0,
        AT_None = None,
        ChargeRewardActivity = 1,
        ItemReward = 2,
        HourlyOnline = 3,
        PlainTextActivity = 4,
        FestivalWish = 5,
        FestivalFreeReward = 6,
        FestivalBless = 7,
        CDKeyActivity = 8,
        OnLineTimeReward = 9,
        OnLineReward = OnLineTimeReward,
        BindInvitationCodeActivity = 11,
        ProprietaryActivity = 12,
        GoldMallClothShare = 13,
        StudioShare = 14,
        SpendRewardActivity = 15,
        CumulativeSpendForMedalActivity = 16,
        BuyItemGotMedalActivity = 17,
        GroupRedEnvelopeActivity = 18,
        ExchangeSeal = 19,
        ExpenseAndRechargeDayActivity = 20,

        E_AT_CHARGE_REWARD = ChargeRewardActivity,
        E_AT_ITEM_REWARD = ItemReward,
        E_AT_ONLINE_TIME = OnLineTimeReward,
        E_AT_SPEND_REWARD = SpendRewardActivity,
        E_AT_SPEND_TO_GET_MEDAL = CumulativeSpendForMedalActivity,
        E_AT_BUY_ITEM_GET_MEDAL = BuyItemGotMedalActivity,
        E_AT_EXPENSE_AND_RECHARGE = ExpenseAndRechargeDayActivity,
    }
}
