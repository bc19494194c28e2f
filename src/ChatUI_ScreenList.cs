/*
 * Lays out chat messages as a vertical list inside an NGUI clipped panel, reusing a pool of item
 * objects instead of creating one per message. Each public Refresh method gets a list of ChatInfo
 * records and passes it with layout numbers to RefreshList. RefreshList returns all items to the
 * unused pool, takes one item per message, and calls ParseText to wrap the text into lines while
 * noting where emoticons, VIP badges, voice clips and title effects fall. Those notes drive
 * AddMotion, AddVIP, AddVoice and AddClothEffectTranformTitle, and then HandleUsedItems stacks the
 * items. m_ContentLength is shared: ParseText writes it and SetHornEffect reads it for the same
 * message, so ParseText must run first for each item.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.VIP;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatUI_ScreenList : MonoBehaviour
{
    [SerializeField]
    private GameObject chatItemPrefab;
    [SerializeField]
    private FriendUI_OptionList friendOptionList;
    [SerializeField]
    private ChatPanelType chatPanelType;
    [SerializeField]
    private ChatType m_ChatType;
    /// <summary>
    /// Its clipRange sets where the corner markers go, and items get it for clipping; methods skip
    /// panel work when it is null.
    /// </summary>
    [SerializeField]
    private UIPanel            m_Panel;                       
    /// <summary>
    /// TL and BR are handed to every item through InitDragPanelShow, both when items are created
    /// and after each layout pass.
    /// </summary>
    [SerializeField]
    private Transform      TL;
    [SerializeField]
    private Transform          BR;
    /// <summary>
    /// These two markers are moved by RefreshPanelBoundsPos onto the clip rectangle's corners and
    /// handed to pooled items through SetPanelBounds.
    /// </summary>
    [SerializeField]
    private Transform         m_TransPanelTL;
    [SerializeField]
    private Transform m_TransPanelBR;
    [SerializeField]
    private UIDragPanelContents m_DragPanelContents;
    /// <summary>
    /// Read only in ParseText, to measure title sprites that come from an atlas.
    /// </summary>
    [SerializeField]
    private UIAtlas m_HornAtlas;

    /// <summary>
    /// When true, each rebuilt item gets a box collider sized to its text; the same flag is passed
    /// to SetVoiceInfo as needReset.
    /// </summary>
    [SerializeField]
    private bool m_NeedItemCollider = true;

    private Camera mCam;
    /// <summary>
    /// Set by ParseText to the width of the most recently completed line, raised to the final
    /// line's width if that is wider; SetHornEffect then uses it as the horn background width.
    /// </summary>
    private float m_ContentLength;
    private float m_rangeY;                          

    /// <summary>
    /// An item is in exactly one of these lists; ResetAllItems moves every used item back, and
    /// GetOneItem moves one item out for each message shown.
    /// </summary>
    private List<ChatUI_ContentItem> m_UsedList = new List<ChatUI_ContentItem>();
    private List<ChatUI_ContentItem> m_UnusedList = new List<ChatUI_ContentItem>();

    /// <summary>
    /// Uses this transform's camera if it has one, else walks up the parents and keeps the first
    /// camera found; the search runs again on each read while nothing is found.
    /// </summary>
    private Camera Cam
    {
        get
        {
            if (mCam == null)
            {
                var tempTransform = this.transform;
                mCam = tempTransform.camera;

                if (mCam == null)
                {
                    for (; tempTransform.parent != null; tempTransform = tempTransform.parent)
                    {
                        if (tempTransform.camera != null)
                        {
                            mCam = tempTransform.camera;
                            break;
                        }
                    }
                }
            }
            return mCam;
        }
    }

    void Awake()
    {
        // Twenty items are made up front, matching the twenty-message cap in RefreshList, so a
        // normal refresh does not have to create objects.
        for (int i = 0; i < 20; ++i)
        {
            GameObject tempObj = NGUITools.AddChild(gameObject, chatItemPrefab);
            var info = tempObj.GetComponent<ChatUI_ContentItem>();
            info.InitDragPanelShow(TL, BR);
            info.SetPanelBounds(m_TransPanelTL, m_TransPanelBR);
            m_UnusedList.Add(info);
            info.gameObject.SetActive(false);
        }

        if (m_Panel != null)
        {
            m_rangeY = m_Panel.clipRange.y;
        }

        
        // Places the corner markers now, so the bounds already given to the pooled items point at
        // the clip rectangle.
        RefreshPanelBoundsPos();
    }

    public void RefreshPanelBoundsPos()
    {
        if (m_Panel != null)
        {
            // clipRange holds center x, center y, width and height; for (0, 0, 400, 300) TL goes
            // to (-200, 150) and BR to (200, -150).
            Vector4 tempClipRange = m_Panel.clipRange;
            CommonFunc.SetTransOffset(m_TransPanelTL, m_Panel.cachedTransform, new Vector3(tempClipRange.x - tempClipRange.z / 2, tempClipRange.y + tempClipRange.w / 2));
            CommonFunc.SetTransOffset(m_TransPanelBR, m_Panel.cachedTransform, new Vector3(tempClipRange.x + tempClipRange.z / 2, tempClipRange.y - tempClipRange.w / 2));
        }
    }

    public void RefreshMyDanceGroupList()
    {
        if (chatItemPrefab == null)
        {
            Debug.LogError("ChatPanelType or chatPrefab can not be null!");
            return;
        }

        // The list is copied because RefreshList removes entries from the front of whatever list
        // it gets, so the list ChatData returned stays intact.
        List<ChatInfo> tempList = ChatData.GetChatsDance();

        if (tempList != null)
        {
            tempList = new List<ChatInfo>(tempList);
        }

        // Dance group layout: starts at y 0, 3 units between items, 390 units of line width,
        // 24-unit font.
        RefreshList(tempList, 0f, 3f, 390f, 20);
    }

    public void RefreshChatList(List<ChatInfo> list)
    {
        // The caller's list is used directly, so if it has more than twenty entries RefreshList
        // shortens it.
        RefreshList(list, 0f, 3f, 664f, 24);
    }



    private void RefreshList(List<ChatInfo> list, float startPosY, float spacing, float screenWidth, int fontScale)
    {
        // Every item goes back to the pool first, so an item can be picked up again by GetOneItem
        // for the same message.
        ResetAllItems();

        if (list != null)
        {
            Show(true);

            // Keeps only the last twenty entries by removing from the front; 25 entries lose
            // indices 0 to 4.
            while (list.Count > 20)
            {
                list.RemoveAt(0);
            }

            for (int i = 0, count = list.Count; i < count; ++i)
            {
                ChatInfo info = list[i];
                if (info != null)
                {
                    ChatUI_ContentItem item = GetOneItem(info);

                    if (item != null)
                    {
                        // Rebuilding is skipped only when the pooled item already holds this info;
                        // its text, icons and collider stay as they were.
                        if (item.CurChatInfo == null || item.CurChatInfo != info)
                        {
                            string tempString = info.GetShowTxt(ChatUI_Util.ParseChatContent(info));

                            var tempWidth = screenWidth;
                            // Global and World messages lose the big horn icon's width from the
                            // wrap width, so their lines break sooner.
                            if (info.Channel == ChatChannel.Global || info.Channel == ChatChannel.World)
                            {
                                tempWidth -= ChatParam.BigHornScale.x;
                            }

                            // Also sets m_ContentLength, which SetHornEffect reads further down
                            // for World messages.
                            ChatItemContent itemContent = ParseText(tempString, tempWidth, fontScale, info);

                            List<string> tempLinesList = itemContent.m_ContentList;
                            item.InitData(info, tempLinesList, fontScale, Cam, m_Panel);

                            if (chatPanelType == ChatPanelType.BigWindow)
                            {
                                item.m_FriendOptionList = friendOptionList;
                            }

                            AddText(item.ContentLabel, tempLinesList, info, fontScale);

                            if (m_NeedItemCollider)
                            {
                                var tempGo = item.gameObject;
                                BoxCollider tempBoxCollder = tempGo.GetComponent<BoxCollider>();
                                if (tempBoxCollder != null)
                                {
                                    // The collider spans the full line width and its center is at
                                    // half that width; with 2 lines, font 24 and spacing 3 it is
                                    // 48 + 1.5 = 49.5 high.
                                    tempBoxCollder.center = new Vector3(screenWidth / 2, 0, -4);
                                    tempBoxCollder.size = new Vector3(screenWidth, tempLinesList.Count * fontScale + spacing / 2, 0);
                                }
                                else
                                {
                                    // No collider exists yet, so NGUI adds one sized to the item's
                                    // widgets instead of the computed size.
                                    NGUITools.AddWidgetCollider(tempGo);
                                }
                            }

                            List<ChatItemMotion> tempMotions = itemContent.ListMotion;
                            AddMotion(item, tempLinesList.Count, tempMotions, fontScale);

                            List<ChatItemVIP> tempVipInfo = itemContent.ListVip;
                            AddVIP(item, tempLinesList.Count, tempVipInfo, fontScale);

                            if (info.Channel == ChatChannel.World)
                            {
                                // The message's SkinId is cast to byte to look up the horn style;
                                // without a content effect for that style, the horn sprites are
                                // hidden.
                                var tempHornStruct = StaticData.EffectInfoMgr.GetChatHornInfoByType((byte)info.SkinId);

                                if (tempHornStruct != null && !string.IsNullOrEmpty(tempHornStruct.m_HornContentEffect))
                                {
                                    SetHornEffect(item, tempHornStruct.m_HornContentEffect, m_ContentLength, fontScale, tempLinesList.Count);
                                }
                                else
                                {
                                    // These sprites are hidden on every path except a styled World
                                    // message, because a pooled item may still show a horn from
                                    // earlier use.
                                    item.HornContentSprite.gameObject.SetActive(false);
                                    item.HornContent_TL.gameObject.SetActive(false);
                                    item.HornContent_BR.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                item.HornContentSprite.gameObject.SetActive(false);
                                item.HornContent_TL.gameObject.SetActive(false);
                                item.HornContent_BR.gameObject.SetActive(false);
                            }
                            
                            List<ChatItemVoice> tempVoicesInfo = itemContent.ListVoice;
                            // The collider flag doubles as the reset switch for the voice widget.
                            AddVoice(item,tempLinesList.Count, tempVoicesInfo, fontScale, m_NeedItemCollider);

                            List<ChatItemTransformTitle> tempTransfromInfo = itemContent.ListTransformTitle;
                            AddClothEffectTranformTitle(item, tempLinesList.Count, tempTransfromInfo, fontScale);
                        }
                    }
                }
                else
                {
                    Debug.LogError("ChatUI_ScreenList RefreshList failed.ChatInfo can not be null.");
                }
            }

        }
        else
        {
            Show(false);
        }

        // Layout runs even when the list is null, which then places nothing and hides every pooled
        // item.
        HandleUsedItems(startPosY, spacing, fontScale);
        HandleUnusedItems();
    }

    private void Show(bool isShow)
    {
        if (m_DragPanelContents != null)
        {
            m_DragPanelContents.gameObject.SetActive(isShow);
        }
    }

    private void AddMotion(ChatUI_ContentItem item, int lineCount, List<ChatItemMotion> motions, float fontScale)
    {
        if (null == item)
        {
            Debug.Log("Chat Add Motion Error: item is null");
            return;
        }

        // Clears the item's earlier icons before the emoticon sprites are handed out again from
        // index zero.
        item.DisableAll();

        for (int i = 0, count = motions.Count; i < count; ++i)
        {
            ChatItemMotion oneItemMotion = motions[i];

            short id = oneItemMotion.MotionID;
            int lineNum = oneItemMotion.LineNum;
            float lineWidth = oneItemMotion.LineWidth;

            if (!StaticData.ChatDataMgr.IsEmoticon(id))
            {
                Debug.LogError("Can not find motion id," + id);
                continue;
            }

            CChatEmoticonInfo tempInfo = StaticData.ChatDataMgr.GetEmoticonById(id);
            if (tempInfo == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }

            var tempAtlasName = StaticData.ChatDataMgr.GetAtlasNameByEmoticonId(id);
            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(tempAtlasName);
            if (atlas != null)
            {
                UISprite sprite = null;
                // Sprites already on the item are reused in order through m_OccupyCount; a new
                // sprite is added only when all existing ones are in use.
                if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
                {
                    sprite = item.m_ItemSprites[item.m_OccupyCount];
                    item.m_OccupyCount++;
                    sprite.atlas = atlas;
                    sprite.spriteName = tempInfo.SpriteName;
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite = NGUITools.AddSprite(item.gameObject, atlas, tempInfo.SpriteName);
                    item.m_ItemSprites.Add(sprite);
                    item.m_OccupyCount++;
                }

                sprite.cachedTransform.localPosition = new Vector3(lineWidth + fontScale / 2 + item.ContentLabel.cachedTransform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, -3);
				// The icon is scaled to one font cell, which matches the MotionStrWidth *
				// fontScale space ParseText kept for it.
				sprite.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1);
				sprite.pivot = UIWidget.Pivot.Center;
            }
            else
            {
				Debug.LogError("Atlas: " + tempAtlasName + " not exist");
            }
        }
    }

    private void AddText(UILabel label, List<string> lineContents, ChatInfo info, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        // NGUI label size comes from transform scale, so the label scale is the font size in
        // units.
        label.transform.localScale = new Vector3(fontScale, fontScale, 1);

        StringBuilder tempStrBuilder = new StringBuilder();
        // Lines are joined with newlines; ParseText has already broken them, so the label needs no
        // wrapping of its own.
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                tempStrBuilder.Append(lineContents[i]);
            }
            else
            {
                tempStrBuilder.Append("\n" + lineContents[i]);
            }
        }

        label.text = tempStrBuilder.ToString();
    }

    private ChatItemContent ParseText(string chatContent, float screenWidth, float fontScale, ChatInfo info)
    {
        string tempSec = string.Empty;
        string tempUrl = string.Empty;

        if (info.m_nIsVoice)
        {
            // Splits voice text of the form "@12345@" + url + "&voiceSecond=" + seconds; with
            // "hi@12345@abc&voiceSecond=5", url is "abc" and sec is "5".
            Regex tempReg = new Regex(@"@12345@(?<url>.+)&voiceSecond=(?<sec>.+)");
            Match tempMatch = tempReg.Match(chatContent);
            var tempUrlArray = tempMatch.Groups["url"].Value;
            tempSec = tempMatch.Groups["sec"].Value;
            tempUrl = tempUrlArray;

            // The text is cut just before the url, so "hi@12345@abc&voiceSecond=5" becomes
            // "hi@12345@" and then "hi@12345@ 5''" after the seconds are added.
            int tempLast = chatContent.IndexOf(tempUrlArray);
            if (tempLast != -1 && tempLast != 0)
            {
                chatContent = chatContent.Substring(0, tempLast);
            }

            chatContent = chatContent + " " + tempSec + "''";
        }


        ChatItemContent itemContent = new ChatItemContent();
        string tempLineContent = string.Empty;
        float tempFilledLength = 0;
        int tempLineCount = 0;

        string tempCopyContent = string.Empty;

        // Reset for every message, so the value left behind always belongs to the last parsed
        // text.
        m_ContentLength = 0f;

        for (int i = 0; i < chatContent.Length; )
        {
            float tempNeedLength = 0;
            bool isMotion = false;
            short tempMotionValue = 0;
            bool isVip = false;
            ushort tempVipValue = 0;
            int tempStart = i;
            bool isVoice = false;
            ushort tempVoiceValue = 0;
            bool isTransform = false;
            ushort tempTransformValue = 0;

            //if is string or kaomoji
            string tempResultStr = chatContent[i].ToString();
            string tempCompareStr = chatContent[i].ToString();
            CTitleInfo tempTitleStruct = null;
            float tempTitleLength = 0f;

            // A '#' opens a possible emoticon token that runs to the next '#'; if its inner text
            // parses as a short, the whole token is consumed as one unit below.
            if (tempCompareStr == '#'.ToString() && i + 1 < chatContent.Length)
            {
                //is Motion
                int tempValue = chatContent.IndexOf('#', i + 1);
                if (tempValue != -1)
                {
                    string tempResultValue = chatContent.Substring(i + 1, tempValue - i - 1);
                    isMotion = short.TryParse(tempResultValue, out tempMotionValue);
                    // tempCompareStr now holds the whole token with both delimiters, and its
                    // length is how far i moves when the token is accepted.
                    tempCompareStr = chatContent.Substring(i, tempValue - i + 1);
                }
            }
            else if (tempCompareStr == '&'.ToString() && i + 1 < chatContent.Length)
            {
                // The text consumed so far is passed in, and '&' is treated as a VIP marker only
                // if NeedShowVIP allows it for that prefix.
                bool isVipLevel = info.NeedShowVIP(tempCopyContent);

                if (isVipLevel)
                {
                    //is Vip
                    int tempValue = chatContent.IndexOf('&', i + 1);
                    if (tempValue != -1)
                    {
                        string tempResultValue = chatContent.Substring(i + 1, tempValue - i - 1);
                        isVip = ushort.TryParse(tempResultValue, out tempVipValue);
                        if (isVip)
                        {
                            // The parsed number is offset by 12345; "&12350&" gives 12350 - 12345
                            // = 5, kept only if it is between 1 and VIPMaxLevel.
                            tempVipValue -= 12345;
                            tempCompareStr = chatContent.Substring(i, tempValue - i + 1);
                            if (tempVipValue <= 0 || tempVipValue > VIPData.Instance.VIPMaxLevel)
                            {
                                isVip = false;
                            }
                        }
                    }
                }
            }
            else if (tempCompareStr == '@'.ToString() && i + 1 < chatContent.Length && tempSec != string.Empty && info.m_nIsVoice)
            {
                //is voice
                int tempValue = chatContent.IndexOf('@', i + 1);
                if (tempValue != -1)
                {
                    string tempResultValue = chatContent.Substring(i + 1, tempValue - i - 1);
                    isVoice = ushort.TryParse(tempResultValue, out tempVoiceValue);
                    tempCompareStr = chatContent.Substring(i, tempValue - i + 1);
                }
            }
            else if (tempCompareStr == '$'.ToString() && i + 1 < chatContent.Length)
            {
                //is transform Title
                int tempValue = chatContent.IndexOf('$', i + 1);
                if (tempValue != -1)
                {
                    string tempResultValue = chatContent.Substring(i + 1, tempValue - i - 1);
                    isTransform = ushort.TryParse(tempResultValue, out tempTransformValue);
                    if (isTransform)
                    {
                        // Titles use the same offset: "$12346$" looks up title ID 1, and a token
                        // whose title is not found is read as plain characters.
                        tempTransformValue -= 12345;
                        
                        tempCompareStr = chatContent.Substring(i, tempValue - i + 1);

                        tempTitleStruct = StaticData.TitleDataMgr.GetTitleInfoByID(tempTransformValue);
                        if (tempTitleStruct == null)
                        {
                            isTransform = false;
                        }
                    }
                }
            }

            // An emoticon is accepted only if the ID is a known emoticon; otherwise only the '#'
            // is consumed, as plain text, by the last branch.
            if (isMotion && StaticData.ChatDataMgr.IsEmoticon(tempMotionValue))
            {
                tempNeedLength += ChatUI_Util.MotionStrWidth * fontScale;
                tempResultStr = ChatUI_Util.MotionStr;

                //add current end;
                i += tempCompareStr.Length;
            }
            else if (isVip)
            {
                // VIP, voice and title tokens put filler text into the line to take up a space of
                // the given width; the badge sprite is drawn over that space later.
                ChatUI_Util.CalcNeedFillString(68f, ref tempResultStr, ref tempNeedLength);
                tempNeedLength *= fontScale;

                i += tempCompareStr.Length;
            }
            else if (isVoice && tempVoiceValue == 12345)
            {
                int tempSecond = 0;
                int.TryParse(tempSec, out tempSecond);
                float tempWidth = GetVoiceBgWidth(tempSecond);

                ChatUI_Util.CalcNeedFillString(tempWidth, ref tempResultStr, ref tempNeedLength);
                tempNeedLength *= fontScale;

                i += tempCompareStr.Length;
            }
            else if (isTransform)
            {
                 if (tempTitleStruct != null)
                 {
                     tempTitleLength = tempTitleStruct.m_TitleEffectWidth;

                     var tempHornStruct = tempTitleStruct.m_UIIconName;
                     if (tempHornStruct != null)
                     {
                         if (tempHornStruct.GetFlagType == TitleResFrom.FromAtlas)
                         {
                             // For atlas titles the width is the sprite's own width plus 6,
                             // replacing the width stored with the title.
                             tempTitleLength = GlobalFunc.SpriteScale(m_HornAtlas, tempHornStruct.m_strName).x + 6;
                         }

                         ChatUI_Util.CalcNeedFillString(tempTitleLength, ref tempResultStr, ref tempNeedLength);
                         tempNeedLength *= fontScale;
                     }
                     else
                     {
                         Debug.LogError("ChatUI_ScreenList.ParseText hornStruct can not be null");
                     }
                 }
                else
                 {
                     // Without title data the token still consumes its characters but adds nothing
                     // to the line.
                     tempResultStr = string.Empty;
                 }

                i += tempCompareStr.Length;
            }
            else
            {
                // A plain character costs its printed font width times the font scale, and the
                // scan moves on by one character.
                tempNeedLength = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[i].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;

                i += 1;
            }

            // Wraps before the token that does not fit: with width 664, 650 filled and a 20-wide
            // token, only 14 is left, so the line is closed and the token starts the next line at
            // 0.
            float tempLeftLength = screenWidth - tempFilledLength;
            if (tempLeftLength < tempNeedLength)
            {
                //if a new line start. n content list need clear,line count + 1,not line content, fill length = 0
                itemContent.AddContent(tempLineContent);

                tempLineContent = string.Empty;

                m_ContentLength = tempFilledLength;
                tempFilledLength = 0;
                ++tempLineCount;
            }

            // Icon positions are recorded after any wrap, so they get the line number and the x
            // offset where the token actually starts.
            if (isMotion)
            {
                itemContent.AddMotion(tempMotionValue, tempLineCount, tempFilledLength);
            }

            if (isVip)
            {
                itemContent.AddVIP(tempVipValue, tempLineCount, tempFilledLength, Vector2.zero);
            }

            if (isVoice)
            {
                itemContent.AddVoice(tempNeedLength, tempLineCount, tempFilledLength, Vector2.zero, tempSec, tempUrl);
            }

            if (isTransform)
            {
                itemContent.AddTransformTitle((uint)(tempTitleLength), tempLineCount, tempFilledLength, Vector2.zero);
            }

            tempLineContent += tempResultStr;
            tempFilledLength += tempNeedLength;

            // Copies the raw text just consumed, tokens included, so the next '&' check sees the
            // exact prefix before it.
            tempCopyContent += chatContent.Substring(tempStart, i - tempStart);
        }

        // The unfinished last line is never checked in the loop, so it is compared here.
        if (tempFilledLength > m_ContentLength)
        {
            m_ContentLength = tempFilledLength;
        }

        // The last line is added only if it has text; an empty message gives no lines.
        if (!string.IsNullOrEmpty(tempLineContent))
        {
            itemContent.AddContent(tempLineContent);
        }

        return itemContent;
    }

    private void ResetAllItems()
    {
        // Taking from the end and inserting at the front keeps the order: used [A, B, C] puts C,
        // then B, then A at index 0, giving [A, B, C, ...].
        while (m_UsedList.Count > 0)
        {
            var item = m_UsedList[m_UsedList.Count - 1];
            m_UsedList.RemoveAt(m_UsedList.Count - 1);
            m_UnusedList.Insert(0, item);
        }
    }

    private ChatUI_ContentItem GetOneItem(ChatInfo info)
    {
        ChatUI_ContentItem findItem = null;

        if (m_UnusedList.Count > 0)
        {
            //if have the same info,use it
            for (int i = 0, count = m_UnusedList.Count; i < count; ++i)
            {
                ChatUI_ContentItem item = m_UnusedList[i];

                if (item != null)
                {
                    // Prefers a pooled item that already shows an equal message, so RefreshList
                    // may skip rebuilding it.
                    if (info.Equals(item.CurChatInfo))
                    {
                        findItem = item;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ChatUI_ScreenList GetOneItem failed.ChatUI_ContentItem can not be null.");
                }
            }

            //if the found item is null,use the first item
            if (findItem == null)
            {
                // With no match, the front item is taken, which after ResetAllItems is the one
                // used earliest in the last layout.
                findItem = m_UnusedList[0];
            }

            m_UnusedList.Remove(findItem);
            m_UsedList.Add(findItem);
            findItem.gameObject.SetActive(true);
        }
        else
        {
            // When the pool is empty a new item is made; it is not given the drag or panel bounds
            // that Awake gives pooled items until HandleUsedItems runs.
            GameObject tempObj = NGUITools.AddChild(gameObject, chatItemPrefab);
            findItem = tempObj.GetComponent<ChatUI_ContentItem>();
            m_UsedList.Add(findItem);
        }

        return findItem;
    }


    public void RefreshPanelShowArea()
    {
        if (m_Panel != null)
        {
            // Puts the panel back at its base position before reading the clip range and giving
            // bounds to the items again.
            m_Panel.transform.localPosition = new Vector3(0, 0, -1);
            m_rangeY = m_Panel.clipRange.y;

            for (int i = 0; i < m_UsedList.Count; i++)
            {
                var tempChatItem = m_UsedList[i];
                tempChatItem.InitDragPanelShow(TL.transform, BR.transform);
            }
        }
    }

    public void RefreshSmallPanelShowArea()
    {
        if (m_Panel != null)
        {
            m_rangeY = m_Panel.clipRange.y;
            for (int i = 0; i < m_UsedList.Count; i++)
            {
                var tempChatItem = m_UsedList[i];
                tempChatItem.InitDragPanelShow(TL.transform, BR.transform);
            }
        }
        
    }

    private void HandleUsedItems(float startPosY, float spacing, int fontScale)
    {
        float tempPosY = 0;
        float tempLastCount = 0;
        // Walks from the last item back to the first, so the last message sits at startPosY and
        // earlier ones move further out from it.
        for (int i = m_UsedList.Count - 1; i >= 0; --i)
        {
            ChatUI_ContentItem item = m_UsedList[i];
            float cha = 0;
            if (i == m_UsedList.Count - 1)
            {
                // Integer math with font 24: a 2-line last item is centered at 0 + 2 * 24 / 2 =
                // 24.
                cha = startPosY + item.m_LineContents.Count * fontScale / 2;
            }
            else
            {
                // Next center = half of this item's height + half of the previous one's + spacing
                // + the previous center; a 1-line item after that is at (1 + 2) * 24 / 2 + 3 + 24
                // = 63.
                cha = (item.m_LineContents.Count + tempLastCount) * fontScale / 2 + spacing + tempPosY;
            }

            // Top stacks items upward on positive y and Down mirrors them below; any other
            // ChatType leaves positions unchanged.
            if (m_ChatType == ChatType.Top)
            {
                item.transform.localPosition = Vector3.up * cha;
            }
            else if (m_ChatType == ChatType.Down)
            {
                item.transform.localPosition = -Vector3.up * cha;
            }

            tempPosY = cha;
            tempLastCount = item.m_LineContents.Count;

            if (m_Panel != null)
            {
                item.InitDragPanelShow(TL, BR);
            }
        }
    }

    /// <summary>
    /// Unused items are moved back to the origin and hidden, so stale messages from an earlier,
    /// longer list stop showing.
    /// </summary>
    private void HandleUnusedItems()
    {
        for (int i = 0, count = m_UnusedList.Count; i < count; ++i)
        {
            ChatUI_ContentItem item = m_UnusedList[i];

            if (item != null)
            {
                item.transform.localPosition = Vector3.zero;
                item.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("ChatUI_ScreenList HandleUnusedItems failed.ChatUI_ContentItem can not be null.");
            }
        }
    }

    private void AddVIP(ChatUI_ContentItem item, int lineCount, List<ChatItemVIP> listVIP, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Add VIP Error: item is null");
            return;
        }

        // Badge sizes are set at font 24 and scaled by fontScale / 24, so at font 18 the 68 by 28
        // badge becomes 51 by 21.
        float tempScaleFactor = fontScale / 24f;
        item.VIPSprite.gameObject.SetActive(false);

        for (int i = 0, count = listVIP.Count; i < count; ++i)
        {
            ChatItemVIP oneItemVIP = listVIP[i];
            ushort viplevel = oneItemVIP.VIPLevel;
            int lineNum = oneItemVIP.LineNum;
            float lineWidth = oneItemVIP.LineWidth;

            if (viplevel > 0)
            {
                item.VIPSprite.gameObject.SetActive(true);
                item.VIPSprite.spriteName = VIPData.GetVIPSpriteName(true, viplevel);  //is white

                // The badge is centered on the space ParseText kept for it, using the same line
                // rows as emoticons.
                item.VIPSprite.transform.localPosition = new Vector3(lineWidth + 68f * tempScaleFactor / 2 + item.ContentLabel.transform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, -3);
                item.VIPSprite.transform.localScale = new Vector3(68f*tempScaleFactor, 28f*tempScaleFactor, 1);
                item.VIPSprite.pivot = UIWidget.Pivot.Center;

                item.SetVIPParticle(viplevel);
            }
        }
    }

    private void AddClothEffectTranformTitle(ChatUI_ContentItem item, int lineCount, List<ChatItemTransformTitle> listTransform, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Add VIP Error: item is null");
            return;
        }

        float tempScaleFactor = fontScale / 24f;
        if (item.TransfromTitle != null)
        {
            item.TransfromTitle.gameObject.SetActive(false);
        }

        for (int i = 0, count = listTransform.Count; i < count; ++i)
        {
            ChatItemTransformTitle oneItemTitle = listTransform[i];
            float width = oneItemTitle.Width;
            int lineNum = oneItemTitle.LineNum;
            float lineWidth = oneItemTitle.LineWidth;

            {
                // The item has one title widget, so when a message has several title tokens the
                // last one decides its place.
                item.TransfromTitle.gameObject.SetActive(true);

                // Centered on the kept space at z -5, in front of the badge and emoticons at -3.
                item.TransfromTitle.transform.localPosition = new Vector3(lineWidth + width * tempScaleFactor / 2 + item.ContentLabel.transform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, -5);
                
            }
        }
    }

    private void AddVoice(ChatUI_ContentItem item, int lineCount, List<ChatItemVoice> listVoice, float fontScale,bool needReset)
    {
        if (item == null)
        {
            Debug.Log("Chat Add Voice Error: item is null");
            return;
        }

        float tempScaleFactor = fontScale / 24f;

        for (int i = 0, count = listVoice.Count; i < count; ++i)
        {
            ChatItemVoice voiceItem = listVoice[i];

            int lineNum = voiceItem.LineNum;
            float lineWidth = voiceItem.LineWidth;
            string voiceSec = voiceItem.Seconds;
            string url = voiceItem.VoiceUrl;
            int voiceSecond = 0;
            int.TryParse(voiceSec, out voiceSecond);
            
            item.VoiceBg.gameObject.SetActive(true);

            // The background starts at lineWidth, and the seconds set its length; at font 18 a
            // 5-second clip is 81 * 0.75 = 60.75 wide.
            item.VoiceBg.cachedTransform.localPosition = new Vector3(lineWidth + GetVoiceBgWidth(voiceSecond) * tempScaleFactor / 2 + item.ContentLabel.cachedTransform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, 0);
            item.VoiceBg.cachedTransform.localScale = new Vector3(GetVoiceBgWidth(voiceSecond) * tempScaleFactor, 26f * tempScaleFactor, 1);
            item.VoiceBg.pivot = UIWidget.Pivot.Center;

            Vector3 tempPostion = item.VoiceBg.cachedTransform.localPosition;
            // Puts the voice icon and its animation one icon-width in from the background's left
            // edge: center 100, width 81 and icon 20 give x 79.5.
            float tempX = item.VoiceBg.cachedTransform.localScale.x / 2 - item.VoiceSprite.transform.localScale.x;
            tempPostion.x = tempPostion.x - tempX;
            item.VoiceSprite.transform.localPosition = tempPostion;
            item.VocieAnimation.transform.localPosition = tempPostion;

            item.SetVoiceInfo(url, voiceSecond, needReset);

        }
    }


    private float GetVoiceBgWidth(int second)
    {
        // Lengths stop growing at 60 seconds, so the widest background is 71 + 120 = 191 units.
        if (second > 60)
        {
            second = 60;
        }

        return 71f + second * 2f;
    }

    private void SetHornEffect(ChatUI_ContentItem item, string spritename, float length, float fontscale, int linecount)
    {
        if (item != null && !string.IsNullOrEmpty(spritename))
        {
            item.HornContentSprite.gameObject.SetActive(true);
            item.HornContent_TL.gameObject.SetActive(true);
            item.HornContent_BR.gameObject.SetActive(true);

            //名称
            item.HornContentSprite.spriteName = spritename;
            item.HornContent_TL.spriteName = spritename + "_1";
            item.HornContent_BR.spriteName = spritename + "_2";

            //缩放尺寸
            Vector3 tempSize = GlobalFunc.SpriteScale(item.HornContentSprite.atlas, item.HornContentSprite.spriteName);
            // Height is font size times line count; if that is no taller than the sprite's own
            // height the sprite height is used, else 8 is added, so font 18 with 3 lines against
            // 30 gives 62.
            float tempHigth = fontscale * linecount;

            if (tempHigth <= tempSize.y)
            {
                tempHigth = tempSize.y;
            }
            else
            {
                tempHigth += 8;
            }

            item.HornContentSprite.cachedTransform.localScale = new Vector3(length + 10, tempHigth, 1);
            item.HornContent_TL.cachedTransform.localScale = GlobalFunc.SpriteScale(item.HornContent_TL.atlas, item.HornContent_TL.spriteName);
            item.HornContent_BR.cachedTransform.localScale = GlobalFunc.SpriteScale(item.HornContent_BR.atlas, item.HornContent_BR.spriteName);

            //位置修正
            Vector3 tempCenterPos = item.HornContentSprite.cachedTransform.localPosition;
            // The horn body is placed 5 units left of the horn icon at y 0, and the corner pieces
            // are set from that.
            tempCenterPos.x = item.HornSprite.cachedTransform.localPosition.x - 5;
            tempCenterPos.y = 0;
            item.HornContentSprite.cachedTransform.localPosition = tempCenterPos;

            Vector3 tempTL = tempCenterPos;
            tempTL.x = tempCenterPos.x - item.HornContent_TL.cachedTransform.localScale.x * 0.5f;
            // The TL piece sits left of the body and lines up with its bottom edge; the BR piece
            // sits past the body's width and lines up with its top edge.
            tempTL.y = -(item.HornContentSprite.cachedTransform.localScale.y * 0.5f - item.HornContent_TL.cachedTransform.localScale.y * 0.5f);
            item.HornContent_TL.cachedTransform.localPosition = tempTL;

            Vector3 tempBR = tempCenterPos;
            tempBR.x = tempCenterPos.x + item.HornContentSprite.cachedTransform.localScale.x + item.HornContent_BR.cachedTransform.localScale.x * 0.5f;
            tempBR.y = item.HornContentSprite.cachedTransform.localScale.y * 0.5f - item.HornContent_BR.cachedTransform.localScale.y * 0.5f;
            item.HornContent_BR.cachedTransform.localPosition = tempBR;

            //字体效果
            item.ContentLabel.effectStyle = UILabel.Effect.Outline;
            // Horn messages get white text with a blue outline; the other branch takes the outline
            // off and sets the default light-blue text color.
            item.ContentLabel.effectColor = GetColorHelp(0, 5, 217);
            item.ContentLabel.color = Color.white;


        }
        else
        {
            item.HornContentSprite.gameObject.SetActive(false);
            item.ContentLabel.effectStyle = UILabel.Effect.None;
            item.ContentLabel.color = GetColorHelp(88,199,255);
        }

        return;
    }

    /// <summary>
    /// Converts 0-255 channel values to Unity's 0-1 range with full alpha; 217 becomes about 0.851.
    /// </summary>
    private Color GetColorHelp(float r, float g, float b)
    {
        float tempR = r / 255f;
        float tempG = g / 255f;
        float tempB = b / 255f;
        return new Color(tempR, tempG, tempB, 1);
    }

    public void StopAllVoice()
    {
        // Only items now in use are stopped; pooled items are left alone.
        for (int i = 0; i < m_UsedList.Count;++i )
        {
            m_UsedList[i].EndVoice();
        }
    }

    public void RefreshSmallWindowList()
    {
        List<ChatInfo> tempList = ChatData.GetSmallWindChats();
        // Small window: 320 units wide, 18-unit font, 3 units between items; the horn window
        // differs only in using 8 units of spacing.
        RefreshList(tempList, 0f, 3f, 320f, 18);
    }

    public void RefreshHornWindowList()
    {
        List<ChatInfo> tempList = ChatData.GetSmallWindChatsHorn();
        RefreshList(tempList, 0f, 8f, 320f, 18);
    }

    /// <summary>
    /// Only BigWindow is checked here, and that gives items the friend option list; the other
    /// values change nothing in this class.
    /// </summary>
    enum ChatPanelType : byte
    {
        BigWindow,
        HornWindow,
        SmallWindow,
        MyDanceGroup
    }
}
