/*
 * Byte-backed period reward kind. Max has value 3 and follows Win and Defeat as the last member.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowPeriodRewardType : byte
	{
		ETShowPeriodRewardType_None,
		ETShowPeriodRewardType_Win,
		ETShowPeriodRewardType_Defeat,
		ETShowPeriodRewardType_Max
	}
}
