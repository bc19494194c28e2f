namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// 聊天消息来源，存入 ChatInfo.ExtraType；1 为舞团公告等系统提示
    /// </summary>
    public enum ChatMsgSource : byte
    {
        CHAT_NORMAL = 0,
        CHAT_SYSTEM = 1,
    }
}
