/*
 * Byte-sized friend list kinds, numbered 0 to 6 in declared order, ending at NearPlayerList.
 */
namespace PrideLor.Client.Logic.Friend
{
    public enum FriendType : byte
    {
        FriendList,
        BlackList,
        PlayerMate,
        ChatFriend,     //聊天好友,不显示给玩家看，用作内部数据处理
        ChatContent,    //聊天好友，用显示在聊天界面
        FindPlayer, 
        NearPlayerList,
    }
}
