/*
 * Lays out one chat row: the text label, either inline emoticons or a single large one, a voice
 * bubble, a title badge and, in the derived class, a VIP icon, skin colour and badge position.
 * InitData is the entry point. It skips the work when the same ChatInfo object is passed again,
 * and otherwise resets the emoticon sprites and subclass state before filling in text and
 * emoticons, voice, title, subclass extras and the channel colour, then places the voice node
 * last. Emoticon sprites come from one ComponentCache that is created on first use and reset
 * before each layout and on release. OnRelease clears the stored info, so the next InitData always
 * rebuilds.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;

/// <summary>
/// Subclasses add their own parts by overriding InitOther, which InitData calls after the shared
/// parts are laid out, and ReleaseOther, which runs before each rebuild and on release.
/// </summary>
public abstract class ChatUIItemBase : MonoBehaviour 
{
    #region member

    /// <summary>
    /// 表情节点
    /// </summary>
    [SerializeField]
    protected GameObject m_GoEmotion;

    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    protected UILabel m_LblContent;

    /// <summary>
    /// 语音
    /// </summary>
    [SerializeField]
    protected GameObject m_Voice;
                                        
    [SerializeField]
    protected GameObject m_VoiceSprite;

    [SerializeField]
    protected GameObject m_VocieAnimation;

    /// <summary>
    /// InitVoice sets this to the URL of the first non-null voice entry when the message is a voice
    /// message, and to null otherwise.
    /// </summary>
    protected string m_VoiceUrl = string.Empty;

    /// <summary>
    /// 表情节点
    /// </summary>
    [SerializeField]
    protected Transform m_TransEmotionParent;

    /// <summary>
    /// 语音大小
    /// </summary>
    [SerializeField]
    protected UISprite m_VoiceBg;

    /// <summary>
    /// 小喇叭区域
    /// </summary>
    [SerializeField]
    protected HornUIParam m_HornUIParam;

    /// <summary>
    /// 缩放比例
    /// </summary>
    [SerializeField]
    protected float m_SprScale = 1;

    /// <summary>
    /// Either InitEmoticon overload creates this on first use, with m_GoEmotion as the template and
    /// m_TransEmotionParent as the parent. Later calls reset it instead of creating another.
    /// </summary>
    ComponentCache<UISprite> m_EmotionCache;

    /// <summary>
    /// InitData compares this by reference to skip a redundant refresh. OnRelease nulls it, so
    /// after a release even the same object is laid out again.
    /// </summary>
    protected ChatInfo m_CurChatInfo;
    #endregion member

    #region interface

    /// <summary>
    /// 设置数据    
    /// </summary>
    public void InitData(ChatInfo info, ChatItemContent content, float fontScale)
    {
        // After OnRelease this field is null, so a call with a null info returns here without
        // touching the row.
        if (info == m_CurChatInfo)
        {
            return;
        }
        RecycleEmotion();
        // ReleaseOther runs before the new info is stored, so an override still sees the previous
        // message in m_CurChatInfo.
        ReleaseOther();
        m_CurChatInfo = info;

        // InitContext tolerates a null content, but the next line reads content.ListVoice, so
        // InitData needs a non-null content.
        InitContext(fontScale, content);
        ChatItemVoice voice = GetVoice(content.ListVoice);
        if (info != null)
        {
            // With a null info the voice and title nodes are not updated and keep whatever the
            // previous message left.
            InitVoice(info.m_nIsVoice, voice);
            InitHorn(TitleDataMgr.GetTitleInfoByID(info.m_TitleID));
        }
        InitOther(info, content, fontScale);
        // This check runs after InitOther, so on the Current channel a positive TxtColor replaces
        // the skin colour that ChatUINormalItem.InitSkin set.
        if (info != null &&
            info.Channel == ChatChannel.Current &&
            info.TxtColor > 0)
        {
            InitCurColor((eChatTextColor)info.TxtColor);
        }
        if (voice != null)
        {
            // This runs whenever a voice entry exists, even when InitVoice hid the voice node
            // because the message is not a voice message.
            SetVoicePos(voice.Offset);
        }
    }

    /// <summary>
    /// A null title lookup hides the badge. Otherwise the icon is shown with its effect width
    /// scaled by m_SprScale.
    /// </summary>
    private void InitHorn(PrideLor.Client.Data.Title.CTitleInfo hornInfo)
    {
        if (m_HornUIParam != null)
        {
            if (hornInfo != null)
            {
                m_HornUIParam.ShowTitle(hornInfo.m_UIIconName, hornInfo.m_TitleEffectWidth, m_SprScale);
            }
            else
            {
                m_HornUIParam.Hide();
            }
        }
    }

    /// <summary>
    /// mono 隐藏时会删除
    /// </summary>
    public void OnRelease()
    {
        m_CurChatInfo = null;
        RecycleEmotion();
        ReleaseOther();
    }
    #endregion interface
    #region private

    /// <summary>
    /// The voice node is placed in the label's parent space, at the label's local position plus the
    /// voice entry's offset.
    /// </summary>
    void SetVoicePos(Vector3 offset)
    {
        if (m_LblContent != null && m_Voice != null)
        {
            var transLabel = m_LblContent.cachedTransform;
            CommonFunc.SetTransOffset(m_Voice.transform, transLabel.parent, transLabel.localPosition + offset);
        }

    }

    /// <summary>
    /// 初始换其他子类
    /// </summary>
    protected virtual void InitOther(ChatInfo info, ChatItemContent content, float fontScale)
    {
    }

    protected virtual void ReleaseOther()
    {
    }

    /// <summary>
    /// 当前频道的icon颜色特殊处理
    /// </summary>
    void InitCurColor(eChatTextColor color)
    {
        if (m_LblContent != null)
        {
            m_LblContent.color = CommonFunc.GetColor(color);
        }
    }

    /// <summary>
    /// For a voice message the static sprite is shown and the animation is hidden. Only the x scale
    /// of the background is stretched: VoiceWidth 2 turns localScale (1,1,1) into (2,1,1).
    /// </summary>
    void InitVoice(bool isVoice, ChatItemVoice voice)
    {
        m_VoiceUrl = null;
        if (isVoice && voice != null)
        {
            m_VoiceUrl = voice.VoiceUrl;
            if (m_Voice != null)
            {
                m_Voice.SetActive(true);
            }
            if (m_VocieAnimation != null)
            {
                m_VocieAnimation.SetActive(false);
            }
            if (m_VoiceSprite != null)
            {
                m_VoiceSprite.SetActive(true);
            }
            if (m_VoiceBg != null)
            {
                Vector3 scale = m_VoiceBg.cachedTransform.localScale;
                scale.x = voice.VoiceWidth;
                m_VoiceBg.cachedTransform.localScale = scale;
            }
        }
        else if (m_Voice != null)
        {
            m_Voice.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first non-null entry. It returns null for a null list, an empty list or a list
    /// that holds only nulls.
    /// </summary>
    ChatItemVoice GetVoice(System.Collections.Generic.List<ChatItemVoice> listVoice)
    {
        ChatItemVoice voice = null;
        if (listVoice != null)
        {
            for (int i = 0; i < listVoice.Count; i++)
            {
                voice = listVoice[i];
                if (voice != null)
                {
                    break;
                }
            }
        }
        return voice;
    }

    void RecycleEmotion()
    {
        if (m_EmotionCache != null)
        {
            m_EmotionCache.ResetCache();
        }
    }

    /// <summary>
    /// The label's pivot point is computed in the label's scaled size. With pivotOffset (0.5,-0.5),
    /// relativeSize (100,20) and fontScale 1.2, the offset is (60,-12).
    /// </summary>
    void InitContext(float fontScale, ChatItemContent content)
    {
        Vector2 size = Vector2.zero;
        if (content != null)
        {
            size = content.ContentSize;
            if (m_LblContent != null)
            {
                var transLabel = m_LblContent.cachedTransform;
                Vector3 offset = Vector2.Scale(m_LblContent.pivotOffset, m_LblContent.relativeSize * fontScale);
                // A positive BigEmotion hides the label and shows one large emoticon instead of
                // the text.
                if (content.BigEmotion > 0)
                {
                    // 单个表情
                    m_LblContent.gameObject.SetActive(false);
                    InitEmoticon(content.BigEmotion, offset);
                }
                else
                {
                    m_LblContent.gameObject.SetActive(true);
                    m_LblContent.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1);
                    m_LblContent.text = content.RealText;
                    // This is one line height, passed on as lineHight so that inline emoticons
                    // step down one line for each LineNum.
                    float offset2 = ChatUI_Util.OneCharScale.y * fontScale;
                    // 文字+表情
                    InitEmoticon(content.ListMotion, fontScale, offset, offset2);
                }
            }
        }
    }

    /// <summary>
    /// 单个表情显示动态的表情
    /// </summary>
    void InitEmoticon(short bigEmotion, Vector3 offset)
    {
        if (m_EmotionCache == null)
        {
            m_EmotionCache = new ComponentCache<UISprite>(m_GoEmotion, m_TransEmotionParent);
        }
        else
        {
            m_EmotionCache.ResetCache();
        }
        var emotionInfo = ChatDataMgr.GetEmoticonById(bigEmotion);
        if (emotionInfo != null)
        {
            var groupInfo = ChatDataMgr.GetGroupInfoById(emotionInfo.GroupId);
            if (groupInfo != null)
            {
                var atlas = UIAtlasLoader.GetUIAtlas(groupInfo.Atlas) as UIAtlas;
                UISprite sprtEmoticon = m_EmotionCache.OccupyItem();
                if (sprtEmoticon != null)
                {
                    sprtEmoticon.atlas = atlas;
                    var playmotion = sprtEmoticon.GetComponent<UISpriteAnimation>();
                    string spriteName = null;
                    // Larger groups show SpriteName as a still image. Action groups start on
                    // ActionSpriteName and animate the frames that share SpriteName as their
                    // prefix.
                    if (groupInfo.EmoticonType == ChatEmoticonType.Larger)
                    {
                        // 静态表情
                        spriteName = emotionInfo.SpriteName;
                        if (playmotion != null)
                        {
                            playmotion.enabled = false;
                        }
                    }
                    else if (groupInfo.EmoticonType == ChatEmoticonType.Action)
                    {
                        // 动态表情
                        spriteName = emotionInfo.ActionSpriteName;
                        if (playmotion == null)
                        {
                            playmotion = sprtEmoticon.gameObject.AddComponent<UISpriteAnimation>();
                        }
                        playmotion.enabled = true;
                        playmotion.namePrefix = emotionInfo.SpriteName;
                        // The animation plays at a fixed rate of 4 frames per second.
                        playmotion.framesPerSecond = 4;
                    }
                    else
                    {
                        Debug.LogError("ChatUIItemBase.InitEmotion group.EmotionType error:" + groupInfo.EmoticonType);
                    }

                    var scale = GlobalFunc.SpriteScale(atlas, spriteName);
                    sprtEmoticon.spriteName = spriteName;
                    sprtEmoticon.cachedTransform.localScale = scale;
                    CommonFunc.SetTransOffset(sprtEmoticon.cachedTransform, m_TransEmotionParent, offset - Vector3.Scale(scale, sprtEmoticon.pivotOffset));
                }
            }
        }

    }

    /// <summary>
    /// An entry is skipped without taking a sprite when it is null, has no atlas name, or its atlas
    /// or emoticon is not found.
    /// </summary>
    void InitEmoticon(System.Collections.Generic.List<ChatItemMotion> emotions, float fontSize, Vector3 offset, float lineHight)
    {
        if (emotions != null)
        {
            ChatItemMotion item = null;
            UISprite ui = null;
            CChatEmoticonInfo emotion = null;
            string atlasstr = null;
            UIAtlas atlas = null;
            Vector3 scale = Vector3.zero;
            if (m_EmotionCache == null)
            {
                m_EmotionCache = new ComponentCache<UISprite>(m_GoEmotion, m_TransEmotionParent);
            }
            else
            {
                m_EmotionCache.ResetCache();
            }
            for (int i = 0; i < emotions.Count; i++)
            {
                item = emotions[i];
                if (item == null)
                {
                    continue;
                }
                emotion = ChatDataMgr.GetEmoticonById(item.MotionID);
                atlasstr = ChatDataMgr.GetAtlasNameByEmoticonId(item.MotionID);
                if (!string.IsNullOrEmpty(atlasstr))
                {
                    atlas = UIAtlasLoader.GetUIAtlas(atlasstr) as UIAtlas;
                    if (atlas != null && emotion != null)
                    {
                        ui = m_EmotionCache.OccupyItem();
                        if (ui != null)
                        {
                            ui.atlas = atlas;
                            ui.spriteName = emotion.SpriteName;
                            // Inline emoticons are scaled to fontSize minus 1 on x and y. For
                            // example, 1.5 gives (0.5,0.5,1).
                            scale = Vector2.one * (fontSize - 1);
                            scale.z = 1;
                            ui.cachedTransform.localScale = scale;
                            // For example, with offset (0,0), LineWidth 40, LineNum 2 and
                            // lineHight 24, the position before the pivot correction is (40,-48).
                            Vector3 param = offset + item.LineWidth * Vector3.right + item.LineNum * lineHight * Vector3.down - Vector3.Scale(ui.pivotOffset, scale);
                            CommonFunc.SetTransOffset(ui.cachedTransform, m_TransEmotionParent, param);
                        }
                    }
                }
            }
        }
    }

    #endregion private
}

/// <summary>
/// Adds a VIP icon, a skin-based text colour and a title-badge position to the base row.
/// </summary>
public class ChatUINormalItem : ChatUIItemBase
{
    /// <summary>
    /// vip图标
    /// </summary>
    [SerializeField]
    UISprite m_SprVip;


    /// <summary>
    /// 缩放比例
    /// </summary>
    public float SprScale
    {
        get
        {
            return m_SprScale;
        }
    }

    /// <summary>
    /// VIP, skin and badge position are applied only when info is not null. content.VIPInfo is read
    /// without a null check.
    /// </summary>
    protected override void InitOther(ChatInfo info, ChatItemContent content, float fontScale)
    {
        base.InitOther(info, content, fontScale);
        if (info != null)
        {
            InitVip(content.VIPInfo);
            InitSkin(info.SkinId);
            if (content.HornInfo != null) InitHorn(content.HornInfo);
        }
    }

    /// <summary>
    /// This runs from InitOther, after the base InitHorn has shown the badge. It moves the badge to
    /// the label position plus the title offset, shifted right by half the badge width.
    /// </summary>
    private void InitHorn(ChatItemTransformTitle chatItemTransformTitle)
    {
        if (chatItemTransformTitle != null && m_HornUIParam != null && m_LblContent != null)
        {
            var transLabel = m_LblContent.cachedTransform;
            if (transLabel != null)
                m_HornUIParam.MovePos(transLabel.parent, transLabel.localPosition + (Vector3)chatItemTransformTitle.Offset + m_HornUIParam.Width / 2 * Vector3.right);
        }
    }

    /// <summary>
    /// 设置宽度
    /// </summary>
    /// <param name="width"></param>
    public void SetWidth(int width)
    {
        if (m_LblContent != null)
        {
            m_LblContent.lineWidth = width;
        }
    }

    /// <summary>
    /// An unknown skin leaves colorId at 0, and GetColorById is given white as its fallback.
    /// </summary>
    void InitSkin(short skinId)
    {
        if (m_LblContent != null)
        {
            short colorId = 0;
            CChatSkinInfo skininfo = ChatDataMgr.GetSkinInfoById(skinId);
            if (skininfo != null)
            {
                colorId = skininfo.SmallWindowColorId;
            }
            m_LblContent.color = ChatDataMgr.GetColorById(colorId, Color.white);

            var transLabel = m_LblContent.cachedTransform;
            // The emoticon parent is moved onto the label. Emoticons that InitContext already
            // placed under it move with it, keeping their label-relative offsets.
            CommonFunc.SetTransOffset(m_TransEmotionParent, transLabel.parent, transLabel.localPosition);
        }
    }

    /// <summary>
    /// The icon is shown only for a VIP level above 0. With a Left pivot, the offset marks the
    /// icon's left edge.
    /// </summary>
    void InitVip(ChatItemVIP vipInfo)
    {
        if (m_SprVip != null)
        {
            if (vipInfo != null && vipInfo.VIPLevel > 0)
            {
                m_SprVip.gameObject.SetActive(true);
                m_SprVip.pivot = UIWidget.Pivot.Left;
                m_SprVip.spriteName = PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName(true,vipInfo.VIPLevel);
                var scale = GlobalFunc.SpriteScale(m_SprVip.atlas, m_SprVip.spriteName);
                // The icon is normalised to a width of 49 while keeping its aspect ratio:
                // (98,40,1) is multiplied by 0.5 to give (49,20,0.5), and z is then reset to 1.
                scale *= 49 / scale.x;
                scale.z = 1;
                m_SprVip.cachedTransform.localScale = scale;
                CommonFunc.SetTransOffset(m_SprVip.cachedTransform, m_LblContent.cachedTransform.parent, m_LblContent.cachedTransform.localPosition + (Vector3)vipInfo.Offset);
            }
            else
            {
                m_SprVip.gameObject.SetActive(false);
            }
        }
    }

}
