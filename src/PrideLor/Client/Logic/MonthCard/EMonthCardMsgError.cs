/*
 * Byte-sized month card reply codes; Success is 0, and the five failure codes follow as 1 to 5 in
 * declared order.
 */
namespace PrideLor.Client.Logic.MonthCard
{
    public enum EMonthCardMsgError : byte
    {
        
        EMonthCardMsgError_Success,             // 领取奖励成功
        EMonthCardMsgError_ConfigNot,           // 月卡配置项不存在
        EMonthCardMsgError_HaveOpen,            // 月卡已开启
        EMonthCardMsgError_NotOpen,             // 月卡未开启
        EMonthCardMsgError_MCoinNotEnough,      // 喇叭币不足
        EMonthCardMsgError_HaveGetReward,       // 本日已领取副本奖励

    }
}
