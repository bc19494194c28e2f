/*
 * Byte enums for medal state and for the outcomes of exchanging medals, claiming condition rewards
 * and setting a shown medal.
 */
namespace PrideLor.Client.Network.Medal
{
    public enum MedalState : byte
    {
        MedalState_Underway = 0, // 进行中
        MedalState_Activite = 1, // 已激活
        MedalState_Invalid = 2,  // 失效
        MedalState_Show = 3, // 显示
    }

    public enum eMedalExchangeRes : byte
    {
        /// <summary>
        /// Here and in eSetMedalShowRes, failure is 0 and success is 1, the reverse of the Success
        /// = 0 codes elsewhere, so a zero check means failure.
        /// </summary>
        eMedalExchangeFail = 0, //兑换失败
        eMedalExchangeSuccess = 1, //兑换成功
    }
    public enum eMedalGetConditionReward : byte
    {
        eMedalGetConditionRewardFail = 0, //领取失败
        eMedalGetConditionRewardSuccess = 1, //成功领取
        /// <summary>
        /// Codes 0 and 2 to 4 are all failures, so only value 1 means the reward was claimed.
        /// </summary>
        emedalGetConditionRewardNull = 2, //未找到奖励
        eMedalGetConditionRewardAlreadyGet = 3, //该奖励只能领取一次

        eMedalGetConditionRewardVipTimeOut = 4, //vip已过期
    }

    public enum eSetMedalShowRes : byte
    {
        eSetMedalShowFail = 0,//佩戴失败
        eSetMedalShowSuccess = 1, //佩戴成功
    }
}
