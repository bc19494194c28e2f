/*
 * Byte check-in results: only Success is set, so ConfigError is 1, HaveCheckIn 2 and DayIndexError
 * 3.
 */
namespace PrideLor.Client.Network.SignIn
{
    public enum ECheckInErrorMsg : byte
    {
        ECheckInErrorMsg_Success = 0,         // 成功
        ECheckInErrorMsg_ConfigError,     // 找不到奖励配置
        ECheckInErrorMsg_HaveCheckIn,     // 还不能重复签到
        ECheckInErrorMsg_DayIndexError,   // 签到天数不够
    };
}
