/// <summary>
/// Where a reward window with the VIP offer was opened from (VIPData.ListRewardFrom).
/// </summary>
public static class RewardFrom
{
    public const byte LevelUp = 1;
}
