/*
 * Byte-backed action kind that starts at 1, so Group is 2 and a default zero value has no named
 * member.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioActionType : byte
	{
		Individual = 1,
		Group
	}
}
