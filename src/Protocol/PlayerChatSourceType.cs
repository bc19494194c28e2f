/*
 * Tells where a chat message came from: a player or a dance group.
 */
namespace Protocol
{
    /// <summary>
    /// 聊天消息来源
    /// </summary>
    public enum PlayerChatSourceType : uint
    {
        CHAT_SOURCE_TYPE_PLAYER = 0,
        CHAT_SOURCE_TYPE_DANCEGROUP = 1,
    }
}
