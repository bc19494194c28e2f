/*
 * Byte enums for the BigMama activity's state, guide reward choice, reward status and beater kind.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public enum BigMamaState : byte
    {
        NotOpen = 0,
        InProgress  = 1,
        Success  = 2
    }

    public enum BigMamaGuideRewardType : byte
    {
        CompleteGuide = 0,
        SkipGuide = 1
    }

    public enum BigMamaRewardState : byte
    {
        None = 0,
        HasReward = 1,
        AlreadyGet = 2
    }

    public enum BigMamaBeaterType : byte
    {
        /// <summary>
        /// There are no explicit values, so NpcXiaoLian is 0, NpcXiaoRuan is 1 and DanceGroupMember
        /// is 2. Reordering the members changes these numbers.
        /// </summary>
        NpcXiaoLian,
        NpcXiaoRuan,
        DanceGroupMember
    }
}
