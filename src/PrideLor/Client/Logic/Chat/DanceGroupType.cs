namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// What a dance group channel line is, as kept in ChatInfo.ExtraType: 1 the
    /// group announcement (the value the announcement is stored with), 2 an activity notice.
    /// </summary>
    public enum DanceGroupType : byte
    {
        Notice = ChatMsgSource.CHAT_SYSTEM,
        Activity = 2,
    }
}
