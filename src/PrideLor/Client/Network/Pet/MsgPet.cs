/*
 * Byte result codes for the pet incubation requests: entering the room, exchanging pets, speeding
 * up, upgrading the incubator, opening an egg and starting incubation. Every enum sets Success to
 * 0, and five of the six use code 1 for LoadingInfos.
 */
namespace PrideLor.Client.Network.Pet
{
    public enum ePetEnterIncubationRoomRes : byte
    {
        ePetEnterIncubationRoomRes_Success = 0, //成功
        ePetEnterIncubationRoomRes_LoadingInfos = 1, //正在加载信息
    };

    /// <summary>
    /// Exchange has no LoadingInfos code; its code 1 means no pet was selected.
    /// </summary>
    public enum ePetExchangeRes : byte
    {
        ePetExchangeRes_Success = 0, //成功
        ePetExchangeRes_NotSelectedPet = 1, //未选择宠物
        ePetExchangeRes_NotFoundPet = 2, //未找到宠物
    };

    /// <summary>
    /// Finished (3) refuses the speed-up because the egg can already be opened. It is distinct from
    /// SystemError (5).
    /// </summary>
    public enum ePetIncubationSpeedUpRes : byte
    {
        ePetIncubationSpeedUpRes_Success = 0, //成功
        ePetIncubationSpeedUpRes_LoadingInfos = 1, //正在加载信息
        ePetIncubationSpeedUpRes_NoEgg = 2, //孵化腔里没有蛋
        ePetIncubationSpeedUpRes_Finished = 3, //已经可以开蛋，无需加快
        ePetIncubationSpeedUpRes_NotEnoughMoney = 4, //不足以支付红钻消耗
        ePetIncubationSpeedUpRes_SystemError = 5, //系统错误
    };

    public enum ePetIncubatorLevelUpRes : byte
    {
        ePetIncubatorLevelUpRes_Success = 0, //成功
        ePetIncubatorLevelUpRes_LoadingInfos = 1, //正在加载信息
        ePetIncubatorLevelUpRes_MaxLevel = 2, //已经是最高等级
        ePetIncubatorLevelUpRes_NotEnoughMoney = 3, //不足以支付升级成本
    };

    /// <summary>
    /// NotFinished (3) is the counterpart of the speed-up enum's Finished: opening is refused while
    /// the egg is still incubating.
    /// </summary>
    public enum ePetOpenEggRes : byte
    {
        ePetOpenEggRes_Success = 0, //成功
        ePetOpenEggRes_LoadingInfos = 1, //正在加载信息
        ePetOpenEggRes_NoEgg = 2, //孵化腔里没有蛋
        ePetOpenEggRes_NotFinished = 3, //茶里的蛋还不能开
        ePetOpenEggRes_SystemError = 4, //系统错误
    };

    /// <summary>
    /// The same failure has different numbers across these enums. NotEnoughMoney is 4 in speed-up,
    /// 3 in level-up and 5 here. SystemError is 5 in speed-up, 4 in open-egg and 7 here. Compare
    /// codes only within one enum.
    /// </summary>
    public enum ePetStartIncubationRes : byte
    {
        ePetStartIncubationRes_Success = 0, //成功
        ePetStartIncubationRes_LoadingInfos = 1, //正在加载信息
        ePetStartIncubationRes_Incubating = 2, //正在孵化
        ePetStartIncubationRes_NotFoundItem = 3, //没有找到道具
        ePetStartIncubationRes_IsNotEgg = 4, //不是蛋
        ePetStartIncubationRes_NotEnoughMoney = 5, //钱不够，无法开始孵化
        ePetStartIncubationRes_IncubatorLevelTooLow = 6, //当前孵化腔等级过低
        ePetStartIncubationRes_SystemError = 7, //系统错误
    };
}
