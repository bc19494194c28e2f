/*
 * Byte-sized friend search keys; RoleId aliases ID at 0, Max is 2.
 */
namespace PrideLor.Client.Logic.Friend
{
    public enum FindFriendType : byte
    {
        ID,
        Name,
        Max,
        RoleId = ID
    }
}
