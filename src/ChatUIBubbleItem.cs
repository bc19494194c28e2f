/*
 * Shows one chat message with the sender's name, built on ChatUIItemBase's InitOther and
 * ReleaseOther hooks. Clicks go through ChatCtrl. A voice line asks ChatCtrl to play its clip and
 * passes this item as the IChatVoiceHander, whose StartPlayVoice and StopPlayVoice swap the voice
 * icon and its animation. Any other line from another player asks ChatCtrl for the sender's info
 * options.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;

/// <summary>
/// 聊天大窗口中带发送者名字的一条消息
/// </summary>
public class ChatUIBubbleItem : ChatUIItemBase, IChatVoiceHander
{
    [SerializeField]
    private UILabel m_LblName;
    [SerializeField]
    private Collider m_Collider;

    private Transform m_CachedTransform;
    /// <summary>
    /// These mark the top and bottom of the scrolling list, and IsInside compares only their world
    /// y with this item's. Until SetDragablePanelItemShow sets both, every click counts as inside.
    /// </summary>
    private Transform m_DragTL;
    private Transform m_DragBR;

    public ChatUI_Ctrl ChatCtrl { get; set; }

    /// <summary>
    /// 是否两侧都显示（自己的消息在右侧，别人的在左侧）
    /// </summary>
    public bool IsBothSize { get; set; }

    /// <summary>
    /// 名字最大宽度，0 为不限
    /// </summary>
    public int MaxNameWidth { get; set; }

    public Transform CachedTransform
    {
        get
        {
            if (m_CachedTransform == null)
            {
                m_CachedTransform = transform;
            }
            return m_CachedTransform;
        }
    }

    public bool AutoStop { get { return true; } }

    /// <summary>
    /// Never null, so callers can test it with string.IsNullOrEmpty without a separate null check.
    /// </summary>
    public string VoiceUrl { get { return m_VoiceUrl != null ? m_VoiceUrl : string.Empty; } }

    public void SetDragablePanelItemShow(Transform tl, Transform br)
    {
        m_DragTL = tl;
        m_DragBR = br;
    }

    /// <summary>
    /// Looks the collider up on this object only when none was assigned. Without one, the call does
    /// nothing.
    /// </summary>
    public void SetColliderEnable(bool enable)
    {
        if (m_Collider == null)
        {
            m_Collider = GetComponent<Collider>();
        }
        if (m_Collider != null)
        {
            m_Collider.enabled = enable;
        }
    }

    public void StartPlayVoice()
    {
        if (m_VocieAnimation != null)
        {
            m_VocieAnimation.SetActive(true);
        }
        if (m_VoiceSprite != null)
        {
            m_VoiceSprite.SetActive(false);
        }
    }

    public void StopPlayVoice()
    {
        EndVoice();
    }

    public void EndVoice()
    {
        if (m_VocieAnimation != null)
        {
            m_VocieAnimation.SetActive(false);
        }
        // The idle voice icon comes back only for a message that has a clip, so text lines stay
        // without it.
        if (m_VoiceSprite != null && !string.IsNullOrEmpty(m_VoiceUrl))
        {
            m_VoiceSprite.SetActive(true);
        }
    }

    protected override void InitOther(ChatInfo info, ChatItemContent content, float fontScale)
    {
        base.InitOther(info, content, fontScale);
        if (m_LblName != null)
        {
            m_LblName.text = info != null && info.SendRoleName != null ? info.SendRoleName : string.Empty;
            // A value of 0 or less leaves the label's own line width.
            if (MaxNameWidth > 0)
            {
                m_LblName.lineWidth = MaxNameWidth;
            }
        }
        if (IsBothSize && info != null && m_LblName != null)
        {
            // Own messages pin the name to the right edge and others to the left. With IsBothSize
            // off, or with no info, the pivot keeps its prefab value.
            bool self = info.SendRoleId == CommonLogicData.MainPlayerID;
            m_LblName.pivot = self ? UIWidget.Pivot.Right : UIWidget.Pivot.Left;
        }
    }

    protected override void ReleaseOther()
    {
        base.ReleaseOther();
        // Stops a playing animation so that a reused item does not carry it into the next message.
        EndVoice();
    }

    /// <summary>
    /// A voice line plays its clip; a line from another player opens the sender's options. Lines
    /// scrolled outside the list bounds ignore the click.
    /// </summary>
    void OnClick()
    {
        if (m_CurChatInfo == null || !IsInside())
        {
            return;
        }
        // A voice message without a url falls through and is handled like a text line.
        if (m_CurChatInfo.m_nIsVoice && !string.IsNullOrEmpty(m_VoiceUrl))
        {
            if (ChatCtrl != null)
            {
                ChatCtrl.PlayVoice(this);
            }
            return;
        }
        // A sender id of 0, or the main player's own id, opens nothing.
        if (ChatCtrl != null && m_CurChatInfo.SendRoleId != 0 && m_CurChatInfo.SendRoleId != CommonLogicData.MainPlayerID)
        {
            FriendInfo friend = new FriendInfo();
            friend.m_nRoleID = m_CurChatInfo.SendRoleId;
            friend.m_strRoleName = m_CurChatInfo.SendRoleName;
            friend.m_nSex = (byte)m_CurChatInfo.ClickSex;
            ChatCtrl.ShowChatFriendInfo(friend, FriendType.ChatContent, CachedTransform);
        }
    }

    private bool IsInside()
    {
        if (m_DragTL == null || m_DragBR == null)
        {
            return true;
        }
        float y = CachedTransform.position.y;
        // Example: with TL at y 2 and BR at y -3, an item at y 2.5 lies above the list and ignores
        // the click, while one at y 0 accepts it.
        return y <= m_DragTL.position.y && y >= m_DragBR.position.y;
    }
}
