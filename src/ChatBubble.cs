/*
 * Shows a speech bubble above one player when that player sends a chat message, styled by a bubble
 * ID taken from the player's genes. Start subscribes to server chat messages, and OnRecvChat keeps
 * only the owner's messages on the current channel before starting ShowChatBubble or
 * ShowChatBubbleVoice. Those coroutines first run SetChatBubble to load the background atlas and
 * colour, then lay the text out. ParseText wraps the text into lines and records emoticon
 * positions, AddText and AddMotion fill the content item, and HandleInputText sizes the background
 * tween and restarts a timer that hides the bubble. HideChatBubble stops all of this and releases
 * the atlas that SetChatBubble loaded.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.CatWalk;

public class ChatBubble : NetMonoBehaviour
{
    [SerializeField]
    private Transform m_ChatContentTran;
    [SerializeField]
    private UILabel m_ChatBubbleText;
    [SerializeField]
    private UISprite m_BackgroundSprite;
    [SerializeField]
    private TweenScale m_TweenScale;
    [SerializeField]
    private TweenAlpha m_TweenAlpha;

    [SerializeField]
    private ChatUI_ContentItem m_ChatItem;

    private PlayerBase m_OwnPlayer;
    /// <summary>
    /// Width of the text when it fits on one line, set by ParseText; -1 when there are zero lines
    /// or several.
    /// </summary>
    private float m_FirstRowWidth;
    [SerializeField]
    private float m_ScreenWidth = 220f;
    [SerializeField]
    private Vector2 m_Offset = new Vector2(40f, 40f);
    [SerializeField]
    private float m_TimeScale = 5f;
    /// <summary>
    /// Atlas loaded for the current bubble style; HideChatBubble releases it and clears this name.
    /// </summary>
    private string m_strAtlasName = string.Empty;

    void Start()
    {
        // Every bubble instance receives every chat message; OnRecvChat narrows them down to the
        // owner's own messages.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, new NetMsgProcessor(OnRecvChat));
        m_ChatItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Attaches the bubble to the player's camera-facing pivot, turned 180 degrees about Y and
    /// scaled down, at a height that depends on IsBoy. The owner is stored even when the pivot or
    /// attributes are missing; in that case the transform is left unchanged.
    /// </summary>
    public void CreateChatBubble(PlayerBase player)
    {
        m_OwnPlayer = player;

        if (player != null)
        {
            PlayerPivot pv = player.RolePivot;
            PlayerAttr atb = player.RoleAttr;
            if (pv != null && atb != null)
            {
                gameObject.layer = 9;
                transform.parent = pv.PivotLookCamera;
                transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                transform.localScale = new Vector3(0.005f, 0.005f, 1f);
                if (atb.IsBoy)
                {
                    transform.localPosition = new Vector3(0, 2.116f, 0.4f);
                }
                else
                {
                    transform.localPosition = new Vector3(0, 2f, 0.4f);
                }
            }
        }
        else
        {
            Debug.LogError("Init chat bubble failed.OwnPlayer is null.");
        }
    }

    public void HideChatBubble()
    {
        // Stops any pending layout and the hide timer before the atlas is detached and released.
        this.StopAllCoroutines();
        m_BackgroundSprite.atlas = null;

        if (!string.IsNullOrEmpty(m_strAtlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(m_strAtlasName);
            m_strAtlasName = string.Empty;
        }
        m_ChatItem.gameObject.SetActive(false);
    }

    void OnRecvChat(GameMsgBase pMsg)
    {
        GameMsg_S2C_Chat chat = pMsg as GameMsg_S2C_Chat;
        if (chat != null)
        {
            bool IsInBlackList = FriendData.IsInBlackList(chat.m_nSenderRoleID);
            // A message is shown only when the sender is not blacklisted, the message is on the
            // current channel, and the owner's style asks for chat bubbles.
            if (!IsInBlackList && chat.m_nChannel == ChatChannel.Current && m_OwnPlayer != null && m_OwnPlayer.RoleStyle != null && m_OwnPlayer.RoleStyle.NeedChatBubble)
            {
                if (m_OwnPlayer.RoleAttr.RoleID == chat.m_nSenderRoleID)
                {
                    PlayerGene playerGene = m_OwnPlayer.RoleGene;
                    // Only the first gene with ID 7006 is used, and its nParam1 becomes the bubble
                    // style ID passed to SetChatBubble; without such a gene, no bubble is shown.
                    foreach (KeyValuePair<ushort, GeneData> kvp in playerGene.AllGene)
                    {
                        if (kvp.Value.nGeneID == 7006)
                        {
                            if (!chat.m_bIsVoice)
                            {
                                StartCoroutine(ShowChatBubble(chat.m_strText, (ushort)kvp.Value.nParam1));
                            }
                            else
                            {
                                StartCoroutine(ShowChatBubbleVoice((ushort)kvp.Value.nParam1));
                            }
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps SetChatBubble by hand, one frame per step, so the atlas is in place before the bubble
    /// is shown and laid out. Resetting both tweens replays the appear animation for each new
    /// message, and the text passes through the chat filter before layout.
    /// </summary>
    IEnumerator ShowChatBubble(string text, ushort geneId)
    {
        IEnumerator itor = SetChatBubble(geneId);

        while (itor.MoveNext())
        {
            yield return null;
        }


        m_ChatItem.gameObject.SetActive(true);
        m_TweenScale.enabled = true;
        m_TweenAlpha.enabled = true;
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();

        string showTxt = CChatDenyMgr.FilterChatDeny(text);
        // The label's X scale serves as the font size for every width and line-height calculation.
        HandleInputText(showTxt, m_ScreenWidth, m_ChatBubbleText.cachedTransform.localScale.x);

        ShowContentVoice(false);
    }

    /// <summary>
    /// Follows the same flow with empty text, so zero lines are laid out and the voice group is
    /// shown instead.
    /// </summary>
    IEnumerator ShowChatBubbleVoice(ushort geneId)
    {
        IEnumerator itor = SetChatBubble(geneId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_ChatItem.gameObject.SetActive(true);
        m_TweenScale.enabled = true;
        m_TweenAlpha.enabled = true;
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();

        HandleInputText(string.Empty, m_ScreenWidth, m_ChatBubbleText.cachedTransform.localScale.x);

        ShowContentVoice(true);
    }

    void ShowContentVoice(bool show)
    {
        if (m_ChatItem != null && m_ChatItem.VoiceGroup != null)
        {
            m_ChatItem.VoiceGroup.SetActive(show);
            Vector3 temp = Vector3.zero;
            // Offsets the voice group by the negative of the item's local X.
            temp.x = -1 * m_ChatItem.transform.localPosition.x;
            m_ChatItem.VoiceGroup.transform.localPosition = temp;
        }
    }

    /// <summary>
    /// Looks up the style, loads its background atlas if it is not already cached, and applies the
    /// style's sprite and text colour. Colour channels are stored as 0 to 255 and divided by 255,
    /// so 255 maps to 1. A missing style, atlas or sprite name is logged and the rest is still
    /// applied.
    /// </summary>
    IEnumerator SetChatBubble(ushort bubbleID)
    {
        ChatPapawInfo pi = StaticData.EffectInfoMgr.GetPapawInfoByID(bubbleID);
        if (pi != null)
        {
            // Recorded before the load so HideChatBubble can release it.
            m_strAtlasName = pi.m_strBGAtlasName;
            UIAtlas papawAtlas = UIAtlasLoader.GetUIAtlas(pi.m_strBGAtlasName) as UIAtlas;
            if (papawAtlas == null)
            {
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(pi.m_strBGAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                papawAtlas = UIAtlasLoader.GetUIAtlas(pi.m_strBGAtlasName) as UIAtlas;
            }
            if (papawAtlas != null)
            {
                m_BackgroundSprite.atlas = papawAtlas;
            }
            else
            {
                Debug.LogError("Can not load chat papaw atlas,atlasName=" + pi.m_strBGAtlasName);
            }

            string papawSpriteName = pi.m_strGBSpriteName;
            if (!string.IsNullOrEmpty(papawSpriteName))
            {
                m_BackgroundSprite.spriteName = papawSpriteName;
            }
            else
            {
                Debug.LogError("Papaw sprite name is null.Please check static data.");
            }

            m_ChatBubbleText.color = new Color(pi.m_ColorR / 255.0f, pi.m_ColorG / 255.0f, pi.m_ColorB / 255.0f, pi.m_ColorA / 255.0f);
        }
        else
        {
            Debug.LogError("Papaw Info is null.");
        }

        yield return null;
    }

    /// <summary>
    /// Sizes the background to the laid-out text. One row uses the measured row width and several
    /// rows use the full screen width; height is rows times font size. Padding is then added, and
    /// the tween's start size acts as a minimum. For example, one row 100 wide at font size 20 with
    /// the default 40,40 offset gives a target of 140 by 60, unless the start size is larger.
    /// </summary>
    void HandleInputText(string text, float screenWidth, float fontSize)
    {
        List<string>[] contentAndMotions = ParseText(text, screenWidth, fontSize);

        List<string> lineContents = contentAndMotions[0];
        AddText(m_ChatItem.ContentLabel, lineContents, fontSize);

        List<string> emoticonIDs = contentAndMotions[1];
        AddMotion(m_ChatItem, lineContents, emoticonIDs, screenWidth, fontSize);

        int contentRowCount = lineContents.Count;
        Vector2 contentWHSize = Vector2.zero;
        Vector3 bgSizeInBox = Vector3.zero;
        Vector3 bgMinSize = m_TweenScale.from;

        contentWHSize.x = contentRowCount > 1 ? screenWidth : m_FirstRowWidth;
        contentWHSize.y = contentRowCount * fontSize;

        bgSizeInBox.x = contentWHSize.x + m_Offset.x <= bgMinSize.x ? bgMinSize.x : contentWHSize.x + m_Offset.x;
        bgSizeInBox.y = contentWHSize.y + m_Offset.y <= bgMinSize.y ? bgMinSize.y : contentWHSize.y + m_Offset.y;
        bgSizeInBox.z = 1f;
        m_TweenScale.to = bgSizeInBox;

        Transform backgroundSpriteTran = m_BackgroundSprite.cachedTransform;
        // Places the content half its width to the left, and raises it by half the target
        // background height above the background sprite's position.
        float posX = contentRowCount > 1 ? -m_ScreenWidth / 2f : -m_FirstRowWidth / 2f;

        m_ChatContentTran.localPosition = new Vector3(posX, backgroundSpriteTran.localPosition.y + bgSizeInBox.y / 2f, -0.01f);

        //是否控制聊天气泡持续时间
        ControlChatBubbleContinuedTime();
    }

    void ControlChatBubbleContinuedTime()
    {
        // Restarting by name replaces the running hide timer, so each message gets a full
        // m_TimeScale seconds.
        StopCoroutine("OnWaitingContinue");
        StartCoroutine("OnWaitingContinue");
    }

    IEnumerator OnWaitingContinue()
    {
        yield return new WaitForSeconds(m_TimeScale);
        m_ChatItem.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Each motion entry has the form "id|row|x" and comes from ParseText. Sprites are reused from
    /// the item's pool through m_OccupyCount, and new ones are added under the content transform
    /// when the pool runs out. Entries whose ID does not name an emoticon, or whose atlas is not
    /// already loaded, are logged and skipped; this method loads no atlases.
    /// </summary>
    void AddMotion(ChatUI_ContentItem item, List<string> lineContents, List<string> motions, float screenWidth, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Bubble Add Motion Error: item is null");
            return;
        }

        item.DisableAll();

        int emoticonCount = motions.Count;
        for (int index = 0; index < emoticonCount; ++index)
        {
            string[] values = motions[index].Split('|');
            string emoticonIdStr = values[0];
            int emoticonRowCount = string.IsNullOrEmpty(values[1]) ? 0 : int.Parse(values[1]);
            float emoticonLocalPosX = string.IsNullOrEmpty(values[2]) ? 0 : float.Parse(values[2]);

            short emoticonId;
            bool isConvertSuccess = short.TryParse(emoticonIdStr, out emoticonId);
            if (!isConvertSuccess || !StaticData.ChatDataMgr.IsEmoticon(emoticonId))
            {
                Debug.LogError("Can not find motion id," + emoticonIdStr);
                continue;
            }

            CChatEmoticonInfo info = StaticData.ChatDataMgr.GetEmoticonById(emoticonId);
            if (info == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }

            string atlasName = StaticData.ChatDataMgr.GetAtlasNameByEmoticonId(emoticonId);
            UIAtlas emoticonAtlas = UIAtlasLoader.GetUIAtlas(atlasName) as UIAtlas;
            if (emoticonAtlas != null)
            {
                UISprite sprite = null;
                if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
                {
                    sprite = item.m_ItemSprites[item.m_OccupyCount];
                    item.m_OccupyCount++;
                    sprite.atlas = emoticonAtlas;
                    sprite.spriteName = info.SpriteName;
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite = NGUITools.AddSprite(m_ChatContentTran.gameObject, emoticonAtlas, info.SpriteName);
                    item.m_ItemSprites.Add(sprite);
                    item.m_OccupyCount++;
                }

                // Y centres the rows around zero: with 3 rows at font scale 20, row 0 sits at 20,
                // row 1 at 0 and row 2 at -20. X adds half a font scale to the recorded offset and
                // to the label's own X.
                sprite.cachedTransform.localPosition = new Vector3(emoticonLocalPosX + fontScale * 0.5f + item.ContentLabel.cachedTransform.localPosition.x, (lineContents.Count - 1) * fontScale * 0.5f - emoticonRowCount * fontScale, 0);
                sprite.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1);
                sprite.pivot = UIWidget.Pivot.Center;
            }
            else
            {
                Debug.LogError("Atlas: " + atlasName + " not exist");
            }
        }
    }

    /// <summary>
    /// Applies the global font and the font scale, then joins the lines with newlines.
    /// </summary>
    void AddText(UILabel label, List<string> lineContents, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        label.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1);
        StringBuilder sb = new StringBuilder();

        int lineCount = lineContents.Count;
        for (int index = 0; index < lineCount; ++index)
        {
            if (index == 0)
            {
                sb.Append(lineContents[index]);
            }
            else
            {
                sb.Append("\n" + lineContents[index]);
            }
        }

        label.text = sb.ToString();
    }

    /// <summary>
    /// Walks the text, measuring each item, and wraps when the remaining width is smaller than the
    /// next item. A token #n# whose n parses as a short and names an emoticon becomes the
    /// placeholder ChatUI_Util.MotionStr with a fixed width, and its id, row and x offset are
    /// recorded. Returns the lines in slot 0 and the motion records in slot 1.
    /// </summary>
    List<string>[] ParseText(string chatContent, float screenWidth, float fontScale)
    {
        List<string> lineContents = new List<string>();
        List<string> motionList = new List<string>();
        string lineContent = string.Empty;

        float contentLengthInLineInCentimeter = 0;
        int lineCount = 0;
        int index = 0;
        while (index < chatContent.Length)
        {
            float contentWidth = 0;
            bool isEmoticon = false;
            short emoticonId = 0;

            string str = chatContent[index].ToString();
            string oldStr = chatContent[index].ToString();
            // For "hi#12#", at index 2 the closing # is found at 5 and the token is "#12#"; if 12
            // names an emoticon, index jumps to 6.
            if (oldStr == '#'.ToString() && index + 1 < chatContent.Length)
            {
                int motionEndIndex = chatContent.IndexOf('#', index + 1);
                if (motionEndIndex != -1)
                {
                    string motionId = chatContent.Substring(index + 1, motionEndIndex - index - 1);
                    isEmoticon = short.TryParse(motionId, out emoticonId);

                    oldStr = chatContent.Substring(index, motionEndIndex - index + 1);
                }
            }

            if (isEmoticon && StaticData.ChatDataMgr.IsEmoticon(emoticonId))
            {
                contentWidth = ChatUI_Util.MotionStrWidth * fontScale;
                str = ChatUI_Util.MotionStr;

                index += oldStr.Length;
            }
            else
            {
                // Anything that is not an emoticon advances one character, including a # that has
                // no valid token after it.
                contentWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[index].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale; ;
                index++;
            }

            float lastWidth = screenWidth - contentLengthInLineInCentimeter;
            // Wrapping happens before the item is added, so the item starts the new line at offset
            // 0.
            if (lastWidth < contentWidth) //换行操作
            {
                lineContents.Add(lineContent);
                lineContent = string.Empty;
                contentLengthInLineInCentimeter = 0;
                lineCount++;
            }

            if (isEmoticon)                 //记录动作，用于后面的添加动作
            {
                // The record uses the row and offset after any wrap, so it marks where the
                // placeholder begins.
                string motionStr = emoticonId + "|" + lineCount + "|" + contentLengthInLineInCentimeter;
                motionList.Add(motionStr);
            }
            lineContent += str;
            contentLengthInLineInCentimeter += contentWidth;
        }
        if (!string.IsNullOrEmpty(lineContent))
        {
            lineContents.Add(lineContent);
        }

        // Empty input yields no lines and -1 here.
        m_FirstRowWidth = lineContents.Count == 1 ? contentLengthInLineInCentimeter : -1;

        return new List<string>[] { lineContents, motionList};
    }
}
