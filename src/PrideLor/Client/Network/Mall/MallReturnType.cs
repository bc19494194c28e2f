/*
 * Byte result codes for mall purchases, numbered explicitly from MALL_OK at 0; every nonzero code
 * is a failure reason.
 */
namespace PrideLor.Client.Network.Mall
{
    public enum MallReturnType : byte
    {
        MALL_OK = 0,
        MALL_PARAM_ERROR = 1, //ETCErrCode_RequestArgsInvalid.
        MALL_NOTOPEN = 2,//商店没开放 ?
        MALL_NOTSELL = 3, //物品不出售，或者下架了 
        /// <summary>
        /// Codes 4 to 6 each name a different currency that falls short, which lets the client tell
        /// the player which balance is missing.
        /// </summary>
        MALL_BILL_CASH_NOTENOUGH = 4, //红钻不足
        MALL_BILL_CHANGE_NOTENOUGH = 5, //金币不足
        MALL_BILL_MONEY_NOTENOUGH = 6, //现金不足  ?
        MALL_BILL_INCONFORMITY = 7, //账单核对不符合，钱够了吗？
        MALL_PAYTYPE_INCONFORMITY = 8, //payType使用错误 ？
        MALL_ITEMKIST_EMPOTY = 9, //无此道具
        MALL_ITEMGRID_NOTENOUGH = 10, //背包不足
        MALL_ITEM_UNIQUEEXIST = 11, //物品唯一存在。
        MALL_ITEM_NOTRENEW = 12, //物品不可续购，一次性买的头饰不能续购
        MALL_ITEM_MAILTOOMUCH = 13,
        MALL_ITEM_COUNTERROR = 14, //购买次数超过总次数 ?
        MALL_ITEM_SEXERROR = 15, //物品性别
        MALL_ITEM_FRIENDERROR = 16, //情侣不够
        MALL_ITEM_SAMEERROR = 17, //情侣
        MALL_ITEM_CANNOTBUYBADGECARD = 18, //无法购买勋章体验卡
        /// <summary>
        /// MALL_UNKNOWN at 19 is the last real code. MALL_MAX at 20 equals the count of codes
        /// before it, so it can bound range checks or size arrays indexed by code.
        /// </summary>
        MALL_UNKNOWN = 19,
        MALL_MAX = 20,
    }
}
