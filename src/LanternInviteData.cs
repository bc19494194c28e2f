/// <summary>
/// Data for a lantern stage invitation from a friend.
/// </summary>
public class LanternInviteData {
    /// <summary>
    /// 是否为主线关卡.
    /// </summary>
    public bool m_IsMainStage;
    /// <summary>
    /// 活动区域索引.
    /// </summary>
    public byte m_ZoneIndex;
    /// <summary>
    /// 活动关卡索引.
    /// </summary>
    public byte m_StageIndex;
    /// <summary>
    /// 活动区域名称.
    /// </summary>
    public string m_ZoneName = string.Empty;
    /// <summary>
    /// 好友ID.
    /// </summary>
    public uint m_FriendId;
    /// <summary>
    /// 好友昵称.
    /// </summary>
    public string m_FriendName = string.Empty;
    /// <summary>
    /// 是否VIP
    /// </summary>
    public bool m_IsVIP;
    /// <summary>
    /// VIP等级
    /// </summary>
    public ushort m_VIPLevel;
}
