/*
 * Byte-sized recruit reward kinds; Amount shares Acclumulate's value, 0.
 */
namespace PrideLor.Client.Logic.Activity
{
    public enum RecruitRewardType : byte
    {
        Acclumulate,
        Cycle,
        Amount = Acclumulate,
    }
}
