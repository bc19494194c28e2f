/*
 * Byte-sized temporary friend kinds: PlayMate is 0, ChatMate is 1.
 */
namespace PrideLor.Client.Logic.Friend
{
    public enum FriendTempType : byte
    {
        PlayMate,
        ChatMate
    }
}
