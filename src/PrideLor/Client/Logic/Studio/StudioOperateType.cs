/*
 * Byte-backed studio operation kind. Max has value 3 and follows KickedOut as the last member.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioOperateType : byte
	{
		None,
		Scan,
		KickedOut,
		Max
	}
}
