/*
 * Draws one chat message for the chat screen list and the chat bubble: the text label, pooled
 * emoticon sprites, horn frame, VIP mark and particle, title and voice icon. InitData comes first
 * and resets the optional parts. After that, the caller switches parts back on through the exposed
 * sprites, SetVIPParticle and SetVoiceInfo. Clicks go to ChatUI_Ctrl.Singletion for voice
 * playback, with this item as the IChatVoiceHander. For another player's message, clicks go to
 * m_FriendOptionList instead. Either way, a click counts only while the item lies inside both the
 * drag bounds and the panel bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;

/// <summary>
/// 聊天屏幕列表与聊天气泡中的一条消息：文字、表情、VIP、喇叭、语音
/// </summary>
public class ChatUI_ContentItem : MonoBehaviour, IChatVoiceHander
{
    [SerializeField]
    private UILabel m_ContentLabel;
    [SerializeField]
    private UISprite m_HornSprite;
    [SerializeField]
    private UISprite m_HornContentSprite;
    [SerializeField]
    private UISprite m_HornContent_TL;
    [SerializeField]
    private UISprite m_HornContent_BR;
    [SerializeField]
    private UISprite m_VIPSprite;
    [SerializeField]
    private GameObject m_VIPParticle;
    [SerializeField]
    private UISprite m_TransfromTitle;
    [SerializeField]
    private GameObject m_VoiceGroup;
    [SerializeField]
    private UISprite m_VoiceBg;
    [SerializeField]
    private UISprite m_VoiceSprite;
    [SerializeField]
    private GameObject m_VocieAnimation;

    /// <summary>
    /// 表情图片池，m_OccupyCount 为本条消息已用的个数
    /// </summary>
    public List<UISprite> m_ItemSprites = new List<UISprite>();
    /// <summary>
    /// Counts the pooled sprites this message has taken. DisableAll hides them all and sets the
    /// count back to 0, keeping the sprites in the list for reuse.
    /// </summary>
    public int m_OccupyCount = 0;
    /// <summary>
    /// Never null after InitData, which swaps a null argument for an empty list.
    /// </summary>
    public List<string> m_LineContents = new List<string>();
    public FriendUI_OptionList m_FriendOptionList;

    private ChatInfo m_CurChatInfo;
    /// <summary>
    /// Cleared by InitData and set by SetVoiceInfo. While it is empty, clicks play no voice and
    /// EndVoice does not show the voice icon.
    /// </summary>
    private string m_VoiceUrl = string.Empty;
    private Transform m_DragTL;
    private Transform m_DragBR;
    /// <summary>
    /// A second pair of bounds, set by SetPanelBounds. A click needs the item inside both this pair
    /// and the drag pair.
    /// </summary>
    private Transform m_PanelTL;
    private Transform m_PanelBR;

    public UILabel ContentLabel { get { return m_ContentLabel; } }
    public UISprite HornSprite { get { return m_HornSprite; } }
    public UISprite HornContentSprite { get { return m_HornContentSprite; } }
    public UISprite HornContent_TL { get { return m_HornContent_TL; } }
    public UISprite HornContent_BR { get { return m_HornContent_BR; } }
    public UISprite VIPSprite { get { return m_VIPSprite; } }
    public UISprite TransfromTitle { get { return m_TransfromTitle; } }
    public GameObject VoiceGroup { get { return m_VoiceGroup; } }
    public UISprite VoiceBg { get { return m_VoiceBg; } }
    public UISprite VoiceSprite { get { return m_VoiceSprite; } }
    public GameObject VocieAnimation { get { return m_VocieAnimation; } }
    public ChatInfo CurChatInfo { get { return m_CurChatInfo; } }

    public bool AutoStop { get { return true; } }

    public string VoiceUrl { get { return m_VoiceUrl; } }

    /// <summary>
    /// Binds a message; the VIP, title and voice parts are hidden until the list adds them again.
    /// </summary>
    public void InitData(ChatInfo info, List<string> lineContents, float fontScale, Camera cam, UIPanel panel)
    {
        m_CurChatInfo = info;
        m_LineContents = lineContents != null ? lineContents : new List<string>();
        // The url is cleared here so that a reused item cannot play the previous message's clip.
        m_VoiceUrl = string.Empty;
        SetActive(m_VIPSprite, false);
        SetActive(m_TransfromTitle, false);
        SetActive(m_VoiceBg, false);
        if (m_VIPParticle != null)
        {
            m_VIPParticle.SetActive(false);
        }
        if (m_VocieAnimation != null)
        {
            m_VocieAnimation.SetActive(false);
        }
        if (m_VoiceSprite != null)
        {
            // The voice icon follows the message's voice flag, even though the url is still empty
            // at this point.
            m_VoiceSprite.gameObject.SetActive(info != null && info.m_nIsVoice);
        }
    }

    /// <summary>
    /// Hides every pooled emoticon sprite and starts counting them again from 0.
    /// </summary>
    public void DisableAll()
    {
        for (int i = 0; i < m_ItemSprites.Count; i++)
        {
            if (m_ItemSprites[i] != null)
            {
                m_ItemSprites[i].gameObject.SetActive(false);
            }
        }
        m_OccupyCount = 0;
    }

    /// <summary>
    /// 拖动区域的上下界，区域外的消息不响应点击
    /// </summary>
    public void InitDragPanelShow(Transform tl, Transform br)
    {
        m_DragTL = tl;
        m_DragBR = br;
    }

    public void SetPanelBounds(Transform tl, Transform br)
    {
        m_PanelTL = tl;
        m_PanelBR = br;
    }

    public void SetVIPParticle(ushort vipLevel)
    {
        if (m_VIPParticle != null)
        {
            // A VIP level of 0 hides the particle, and any higher level shows it. Either way it is
            // moved onto the VIP sprite's local position.
            m_VIPParticle.SetActive(vipLevel > 0);
            if (m_VIPSprite != null)
            {
                m_VIPParticle.transform.localPosition = m_VIPSprite.transform.localPosition;
            }
        }
    }

    public void SetVoiceInfo(string url, int seconds, bool needReset)
    {
        // A new url, or needReset, stops a running animation. EndVoice runs while m_VoiceUrl still
        // holds the previous url. A null url is stored as empty.
        if (needReset || m_VoiceUrl != url)
        {
            EndVoice();
        }
        m_VoiceUrl = url != null ? url : string.Empty;
    }

    public void StartPlayVoice()
    {
        if (m_VocieAnimation != null)
        {
            m_VocieAnimation.SetActive(true);
        }
        if (m_VoiceSprite != null)
        {
            // Swaps the static icon for the playing animation, and EndVoice swaps them back.
            m_VoiceSprite.gameObject.SetActive(false);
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
        if (m_VoiceSprite != null && !string.IsNullOrEmpty(m_VoiceUrl))
        {
            m_VoiceSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A voice message plays its clip; any other message from another player opens the option list
    /// for its sender. Items scrolled outside the panel ignore the click.
    /// </summary>
    void OnClick()
    {
        // The item's y is checked against both pairs, and a pair with a null end counts as
        // containing the item.
        if (m_CurChatInfo == null || !IsInside(m_DragTL, m_DragBR) || !IsInside(m_PanelTL, m_PanelBR))
        {
            return;
        }
        if (m_CurChatInfo.m_nIsVoice && !string.IsNullOrEmpty(m_VoiceUrl))
        {
            // Without a live controller, a click on a voice message does nothing and still skips
            // the option list.
            if (ChatUI_Ctrl.Singletion != null)
            {
                ChatUI_Ctrl.Singletion.PlayVoice(this);
            }
            return;
        }
        // Messages with sender id 0, or from the main player, open no options.
        if (m_FriendOptionList != null && m_CurChatInfo.SendRoleId != 0 && m_CurChatInfo.SendRoleId != PrideLor.Client.Logic.CommonLogicData.MainPlayerID)
        {
            FriendInfo friend = new FriendInfo();
            friend.m_nRoleID = m_CurChatInfo.SendRoleId;
            friend.m_strRoleName = m_CurChatInfo.SendRoleName;
            friend.m_nSex = (byte)m_CurChatInfo.ClickSex;
            m_FriendOptionList.m_CurSelFriend = friend;
            m_FriendOptionList.m_CurSelFriendType = FriendType.ChatContent;
            // Sets the sender as the selected friend first, so that the four options shown next to
            // this item act on them.
            m_FriendOptionList.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid }, transform);
        }
    }

    private bool IsInside(Transform tl, Transform br)
    {
        if (tl == null || br == null)
        {
            return true;
        }
        float y = transform.position.y;
        // Example: with tl at y 1 and br at y -1, an item at y 1.5 is outside and one at y -0.5 is
        // inside. Both ends are inclusive.
        return y <= tl.position.y && y >= br.position.y;
    }

    private static void SetActive(UISprite sprite, bool active)
    {
        if (sprite != null)
        {
            // Null sprites are skipped, so a prefab without a VIP or title part still works with
            // InitData.
            sprite.gameObject.SetActive(active);
        }
    }
}
