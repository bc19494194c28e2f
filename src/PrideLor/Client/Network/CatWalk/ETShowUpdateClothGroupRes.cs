/*
 * Int-backed result with only Success defined, as 0. Any other value has no named member.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowUpdateClothGroupRes
	{
		ETShowUpdateClothGroupRes_Success = 0
	}
}
