/*
 * Byte-backed reason a studio closed. None is 0, which also makes it the enum's default value.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioCloseType : byte
	{
		None,
		HostClose,
		TimeUp
	}
}
