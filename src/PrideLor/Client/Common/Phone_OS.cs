/*
 * Phone OS as a byte; 0 is None, so an unset field reads as no OS.
 */
namespace PrideLor.Client.Common
{
	public enum Phone_OS : byte
	{
		None = 0,
		Android = 1,
		Ios = 2
	}
}
