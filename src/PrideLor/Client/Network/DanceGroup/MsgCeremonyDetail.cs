/*
 * Byte result codes for accepting and inviting dance group members, for ceremony errors, and for
 * the reasons a player leaves a ceremony room. The accept, invite and quit enums set every value
 * explicitly. CeremonyErrorTypr sets only its first member and numbers the rest implicitly.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public enum EAcceptDanceGroupMemberResult : byte
    {
        EAcceptDanceGroupMemberResult_Success = 0,
        EAcceptDanceGroupMemberResult_GroupNotExist = 1,
        EAcceptDanceGroupMemberResult_MaxCount = 2,
        EAcceptDanceGroupMemberResult_HasGroup = 3,
    };

    public enum EInviteDanceGroupMemberResult : byte
    {
        EInviteDanceGroupMemberResult_Success = 0,
        EInviteDanceGroupMemberResult_Initializing = 1,
        EInviteDanceGroupMemberResult_NoInGroup = 2,
        EInviteDanceGroupMemberResult_NoAuthority = 3,
        EInviteDanceGroupMemberResult_MaxCount = 4,
        EInviteDanceGroupMemberResult_NotInSameLine = 5,
        EInviteDanceGroupMemberResult_InviteeHasGroup = 6,
        EInviteDanceGroupMemberResult_InBlackList = 7,
        EInviteDanceGroupMemberResult_InCD = 8,
    };

    public enum CeremonyErrorTypr : byte
    {
        ECeremonyErrType_OK = 0,
        /// <summary>
        /// From here the values count up from OK at 0: RightNotEnough is 1, NotInRoom is 14 and
        /// GroupDismissed is 19. Only appending at the end keeps the existing numbers unchanged.
        /// </summary>
        ECeremonyErrType_RightNotEnough, //权限不足
        ECeremonyErrType_ResNotEnough, //资源不足
        ECeremonyErrType_NotMember, // 不在此舞团中
        ECeremonyErrType_OnApply, ///排序等状态异常
        ECeremonyErrType_Running,
        ECeremonyErrType_Internal,
        ECeremonyErrType_NotOpen,
        ECeremonyErrType_StateErr,
        ECeremonyErrType_NotMengxin,
        ECeremonyErrType_SequenceRedumplicate,
        ECeremonyErrType_SequenceError,
        ECeremonyErrType_NotNewMan,
        ECeremonyErrType_NoNewMan,
        ECeremonyErrType_NotInRoom,
        /// <summary>
        /// SequenceErr is 15, a separate code from SequenceError at 11 and SequenceRedumplicate at
        /// 10. Compare these by value, not by spelling.
        /// </summary>
        ECeremonyErrType_SequenceErr,
        ECeremonyErrType_InOtherRoom,
        ECeremonyErrType_NoApplicant, ///没有申请资格
        EceremonyErrType_CreatorIsKicked, ///创建者被踢
        ECeremonyErrType_GroupDismissed, //舞团已解散
    };

    public enum CeremonyQuitType : byte
    {
        ActiveQuit = 0,
        KickOutRoom = 1,
        DestroyRoom = 2,
        QuitDanceGroup = 3,
        KickOutDanceGroup = 4,
        FriendFollow = 5,
    }
}
