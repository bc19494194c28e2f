/*
 * Result codes for show sign-up, reward claiming and backroom entry. The first two are byte-backed
 * with Success at 0, so a zero value means success. ETShowEnterBackroomFail has int storage and
 * lists only failures, so its 0 is a failure reason, not success.
 */
namespace PrideLor.Client.Network.CatWalk
{
    public enum ETShowSignUpRes : byte
    {
        ETShowSignUpRes_Success = 0, //成功
        ETShowSignUpRes_NoGroup = 1, //没有舞团
        ETShowSignUpRes_NoRight = 2, //没有报名资格
        ETShowSignUpRes_SignedUp = 3, //已经报名
        ETShowSignUpRes_NotSigningUpStage = 4, //不是报名阶段
        ETShowSignUpRes_NotEnoughResources = 5, //资源不足
        ETShowSignUpRes_InDismissing = 6, //解散中的不能报名
    } ;

    public enum ETShowGetRewardRes : byte
    {
        ETShowGetRewardRes_Success = 0, //成功
        ETShowGetRewardRes_RewardNotFound = 1, //此奖品不可领取
        ETShowGetRewardRes_RewardNotBegin = 2, //奖品不可领取（参与、胜出等）
        ETShowGetRewardRes_RewardExpired = 3, //奖品过期
    };

    public enum ETShowEnterBackroomFail
    {
        ETShowEnterBackroomFail_NotSignedUp = 0, //没有报名
        ETShowEnterBackroomFail_NotRightStage = 1, //不是当前阶段
        ETShowEnterBackroomFail_IsInRoom = 2, //在房间里
        ETShowEnterBackroomFail_NoRoom = 3, //没有可以进的房间
    }
}
