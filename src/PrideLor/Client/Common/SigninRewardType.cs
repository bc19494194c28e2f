/*
 * No explicit values, so Money is 0, the default, and None is 4.
 */
namespace PrideLor.Client.Common
{
	public enum SigninRewardType : byte
	{
		Money,
		BindCoin,
		Cloth,
		Prop,
		None,
		Error
	}
}
