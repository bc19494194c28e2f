/*
 * Chat content kinds as int values; only the common kind is defined here.
 */
namespace Protocol
{
    /// <summary>
    /// 聊天内容类型
    /// </summary>
    public enum PlayerChatContentType : int
    {
        /// <summary>
        /// Zero is the enum default, so an unset content type reads as common.
        /// </summary>
        CHAT_CONTENT_TYPE_COMMON = 0,
    }
}
