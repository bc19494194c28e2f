/*
 * Uses the default int base so None can be -1, while Default stays 0.
 */
namespace PrideLor.Client.Common
{
	public enum ScrollAnType
	{
		None = -1,
		Default = 0,
		Admin,
		Player,
	}
}
