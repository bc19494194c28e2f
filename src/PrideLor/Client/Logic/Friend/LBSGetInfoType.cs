/*
 * Byte-sized LBS request sources: WorldUI_EnterMap is 0, FriendUI_GetNearby 1.
 */
namespace PrideLor.Client.Logic.Friend
{
    public enum LBSGetInfoType : byte
    {
        WorldUI_EnterMap,
        FriendUI_GetNearby
    }
}
