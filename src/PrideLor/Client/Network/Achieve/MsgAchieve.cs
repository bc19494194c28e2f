/*
 * Byte-sized enums that sort achievements into four categories and track each one's progress from
 * incomplete, to complete, to reward collected.
 */
namespace PrideLor.Client.Network.Achieve
{
    enum AchieveType : byte
    {
        eNumGrow = 0,
        eNumTech = 1,
        eNumSocial = 2,
        eNumOther = 3,
    };

    enum AchieveStat : byte
    {
        eNumUnComplete = 0,
        eNumComplete = 1,
        eNumGetReward = 2,
    };
}
