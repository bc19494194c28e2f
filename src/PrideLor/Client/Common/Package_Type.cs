/*
 * Byte values with Invalid at 0, so a default Package_Type is neither New nor All.
 */
namespace PrideLor.Client.Common
{
	public enum Package_Type : byte
	{
		Invalid = 0,
		New = 1,
        All = 2
	}
}
