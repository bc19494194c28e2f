/*
 * Lays out chat messages for display by turning a message's prefix and text into lines of measured
 * width. Inline markers for emoticons, voice clips, VIP icons and titles are replaced with runs of
 * spaces whose printed width leaves room for the graphic drawn over them. ParseChatContent builds
 * the channel prefix and embeds title and VIP markers as numbers offset by 12345. ParseText, when
 * asked for the prefix, calls it, caches the result on the ChatInfo and decodes those markers
 * while it walks the text. Widths come from GlobalValue.s_UIFont, and the single-space size is
 * cached in static state shared by all calls.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Chat;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.SystemSetting;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatUI_Util
{
    /// <summary>
    /// Cache for MotionStr. It is only ever set, never reset, so the string is built from the first
    /// font seen.
    /// </summary>
    static bool mMotionStrInit = false;
    static string mMotionStr = null;
    static float mMotionStrWidth = 0f;
    public static string MotionStr
    {
        get
        {
            if (mMotionStrInit)
            {
                return mMotionStr;
            }
            // Without a font no width can be measured, so a fixed three-space string is returned
            // and nothing is cached. A later call can then build the real one.
            if (GlobalValue.s_UIFont == null)
            {
                return "   ";
            }
            float width = 0;
            float imgWidth = GlobalValue.s_UIFont.CalculatePrintedSize(" ", true, UIFont.SymbolStyle.Uncolored).x;
            // Appends spaces until their summed printed width reaches 1; e.g. a space measuring
            // 0.4 gives three spaces (1.2).
            while(true)
            {
                width += imgWidth;
                mMotionStr += " ";
                if (width >= 1f)
                {
                    mMotionStrInit = true;
                    break;
                }
            }
            return mMotionStr;
        }
    }

    static string GetMotionStr( float fontSize )
    {
        // Joining count empty entries yields count - 1 spaces, so the result holds ceil(24 /
        // fontSize / spaceWidth) spaces. E.g. fontSize 1 and a space width of 6 give count 5 and
        // four spaces.
        int count = Mathf.CeilToInt(24f / fontSize / GlobalValue.s_UIFont.CalculatePrintedSize(" ", true, UIFont.SymbolStyle.Uncolored).x)+1;
        return String.Join(" ", new String[count]);
    }

    public static float MotionStrWidth
    {
        get
        {
            // Zero marks the width as not yet measured, so a measured width of zero is recomputed
            // on every call.
            if (mMotionStrWidth == 0)
            {
                mMotionStrWidth = GlobalValue.s_UIFont.CalculatePrintedSize(MotionStr, true, UIFont.SymbolStyle.Uncolored).x;
            }
            return mMotionStrWidth;
        }
    }

    static string VipStr
    {
        get
        {
            return "          ";
        }
    }
    static bool m_bCalcOneChar = false;
    static Vector2 m_OneCharScale = Vector2.one;
    static public Vector2 OneCharScale
    {
        get
        {
            // The space size is cached only once a font exists; before that Vector2.one is
            // returned.
            if (m_bCalcOneChar)
            {
                return m_OneCharScale;
            }
            if (GlobalValue.s_UIFont != null)
            {
                m_OneCharScale = GlobalValue.s_UIFont.CalculatePrintedSize(" ", true, UIFont.SymbolStyle.Uncolored);
                m_bCalcOneChar = true;
            }
            return m_OneCharScale ;
        }
    }



    /// <summary>
    /// Builds the run of spaces that pads fWidth. The target is fWidth / 24 and each space adds
    /// OneCharScale.x, so fWidth 48 with a space width of 0.5 gives four spaces and fFillWidth 2. A
    /// target of zero or less leaves strNeedFill null and fFillWidth 0.
    /// </summary>
    static public void CalcNeedFillString(float fWidth, ref string strNeedFill, ref float fFillWidth)
    {
        strNeedFill = null;
        fFillWidth = 0;
        float needCount = fWidth / 24f;
        while( fFillWidth < needCount )
        {
            strNeedFill += " ";
            fFillWidth += OneCharScale.x;
        }
    }

    /// <summary>
    /// Shortcuts for ParseText without a prefix, at sprite scale 1; a maxline of 0 means no line
    /// limit.
    /// </summary>
    public static ChatItemContent ParseText(ChatInfo info, float screenWidth, float fontScale)
    {
        return ParseText(info, screenWidth, 0, fontScale, 1.0f, false);
    }

    public static ChatItemContent ParseText(ChatInfo info, float screenWidth, int maxline, float fontScale)
    {
        return ParseText(info, screenWidth, maxline, fontScale, 1.0f, false);
    }

    /// <summary>
    /// Walks the shown text one character or marker at a time, measuring each piece at fontScale
    /// and wrapping when the next piece no longer fits in screenWidth. Markers become space runs,
    /// and their graphics are recorded on the returned content with their line and x offset. With
    /// maxline above zero the text stops on that line and ends with "...". Returns null for a null
    /// info.
    /// </summary>
    public static ChatItemContent ParseText(ChatInfo info, float screenWidth, int maxline, float fontScale, float spriteScale, bool needPrefix)
    {
        if (info == null)
        {
            return null;
        }
        ChatItemContent content = new ChatItemContent();
        int vipPos = -1;
        int titlePos = -1;
        int prefixLen = 0;
        string prefix = null;
        if (needPrefix)
        {
            // The prefix is built once and stored on info, so later calls reuse it; vipPos and
            // titlePos are the first '&' and '$' in that prefix.
            if (string.IsNullOrEmpty(info.PrefixTxt))
            {
                info.PrefixTxt = ChatUI_Util.ParseChatContent(info);
            }
            prefix = info.PrefixTxt;
            if (prefix != null)
            {
                // These positions index the prefix but are compared with positions in the shown
                // text below. The VIP and title markers are therefore decoded only where the two
                // indexes coincide.
                vipPos = prefix.IndexOf('&');
                titlePos = prefix.IndexOf('$');
            }
            prefixLen = CommonFunc.GetLength(prefix);
        }
        string normalContent = info.GetShowTxt(needPrefix);
        string strVoiceSecond = null;
        string strVoiceUrl = null;
        // For voice messages the pattern captures everything between "@12345@" and "&voiceSecond="
        // as the URL, and the rest as the length. The text is cut right before the URL, keeping
        // the marker so the '@' branch below finds it, and the length plus two apostrophes is
        // appended. With no match both groups are empty, IndexOf of an empty string gives 0, and
        // the text is kept whole.
        if (info.m_nIsVoice == true)
        {
            Regex reg = new Regex(@"@12345@(?<url>.+)&voiceSecond=(?<sec>.+)");
            Match mat = reg.Match(normalContent);
            string strURL = mat.Groups["url"].Value;
            strVoiceSecond = mat.Groups["sec"].Value;
            strVoiceUrl = strURL;
            int nurlpos = normalContent.IndexOf(strURL);
            if (nurlpos != -1 && nurlpos != 0)
            {
                normalContent = normalContent.Substring(0, nurlpos);
            }
            normalContent += " " + strVoiceSecond + "''";
        }
		
        ChatEmoticonType emoticonType = ChatEmoticonType.None;
        // Width of the "..." that ends a truncated last line, reserved on that line when maxline
        // is set.
        float dotWidth = GlobalValue.s_UIFont.CalculatePrintedSize("...", true, UIFont.SymbolStyle.Uncolored).x * fontScale;
        string strTemp = null;
        int currentLine = 0;
        int i = 0;
        float maxWidth = 0;
        float currentWidth = 0;
        bool isMotion = false;
        bool isIcon = false;
        bool isTitle = false;
        short emotion = 0;
        ushort nLevel = 0;
        ushort titleid = 0;
        int calcPos = i;
        bool isAlias = false;
        char ch = '\0';
        int endCharPos = 0;
        string strSubTemp = null;
        string strAddContent = null;
        float fWidth = 0;
        CTitleInfo titleInfo = null;
        // Each pass resets the per-piece flags and decides what the piece at i is. It then
        // computes the piece's width fWidth and the text strAddContent that stands for it, and
        // places it.
        while (i < normalContent.Length)
        {
            fWidth = 0;
            isMotion = false;
            emotion = 0;
            calcPos = i;
            isAlias = false;
            isIcon = false;
            isTitle = false;
            strAddContent = null;
            int nFillLength = 0;
            ch = normalContent[i];
            // Emoticon marker "#n#" where n parses as a short.
            if (ch == '#' && i + 1 < normalContent.Length)
            {
                endCharPos = normalContent.IndexOf('#', i + 1);
                if (endCharPos != -1)
                {
                    strSubTemp = normalContent.Substring(i + 1, endCharPos - i - 1);
                    isMotion = short.TryParse(strSubTemp, out emotion);
                    // The index skips past the closing '#' only when the number parses, so an
                    // unparsable "#...#" is laid out as plain text.
                    if (isMotion)
                    {
                        i = endCharPos;
                    }
                }
            }
            else if (ch == '@' && i + 1 < normalContent.Length && strVoiceSecond != string.Empty && info.m_nIsVoice == true)
            {
                endCharPos = normalContent.IndexOf('@', i + 1);
                if (endCharPos != -1)
                {
                    isAlias = true;
                    strSubTemp = normalContent.Substring(i + 1, endCharPos - i - 1);
                    i = endCharPos;
                }
            }
            else if (vipPos == calcPos  && ch == '&' && i + 1 < normalContent.Length)
            {
                endCharPos = normalContent.IndexOf('&', i + 1);
                if (endCharPos != -1)
                {
                    strSubTemp = normalContent.Substring(i + 1, endCharPos - i - 1);
                    isIcon = UInt16.TryParse(strSubTemp, out nLevel);
                    if (isIcon)
                    {
                        nLevel -= 12345;
                        if (nLevel <= 0 || nLevel > VIPData.Instance.VIPMaxLevel)
                        {
                            isIcon = false;
                        }
                        else
                        {
                            i = endCharPos;
                        }
                    }
                }
            }
            else if (titlePos == calcPos && ch == '$' && i + 1 < normalContent.Length)
            {
                endCharPos = normalContent.IndexOf('$', i + 1);
                if (endCharPos != -1)
                {
                    strSubTemp = normalContent.Substring(i + 1, endCharPos - i - 1);
                    isTitle = UInt16.TryParse(strSubTemp, out titleid);
                    if (isTitle)
                    {
                        titleid -= 12345;
                        titleInfo = TitleDataMgr.GetTitleInfoByID(titleid);
                        if (titleInfo != null)
                        {
                            i = endCharPos;
                        }
                        else
                        {
                            isTitle = false;
                        }
                    }
                }
            }   
            if (isMotion)
            {
                emoticonType = ChatDataMgr.GetEmoticonType(emotion);
                // A large emoticon right after the prefix, or an action emoticon anywhere, turns
                // the whole message into one big emoticon. The content returned holds only that
                // emoticon and its fixed size, and any text laid out so far is dropped.
                if ((calcPos == prefixLen && emoticonType == ChatEmoticonType.Larger) || emoticonType == ChatEmoticonType.Action)
                {
                    content.BigEmotion = emotion;
                    content.ContentSize = ChatParam.s_BigEmoticonSize;
                    return content;
                }
                else if (emoticonType == ChatEmoticonType.Small)
                {
                    strAddContent = GetMotionStr(fontScale);
                    fWidth = GlobalValue.s_UIFont.CalculatePrintedSize(strAddContent, true, UIFont.SymbolStyle.Uncolored).x * fontScale;
                }
            }
            else if (isAlias && strSubTemp == "12345")
            {
                int voice = 0;
                int.TryParse(strVoiceSecond, out voice);
                strAddContent = GetVoiceFillString(voice, fontScale);
                fWidth = OneCharScale.x * strAddContent.Length * fontScale;
            }
            else if (isIcon)
            {
                // Reserves at least 49 units for the VIP icon; with a space width of 6 and
                // fontScale 1, ceil(8.17) gives nine spaces and a width of 54.
                nFillLength = Mathf.CeilToInt(49f / fontScale / OneCharScale.x);
                strAddContent = FillString(nFillLength);
                fWidth = nFillLength * fontScale * OneCharScale.x;
            }
            else if (isTitle)
            {
                if (titleInfo != null)
                {
                    // Only atlas-sourced titles are scaled by spriteScale before the width is
                    // turned into a space count.
                    if (titleInfo.m_UIIconName.GetFlagType == TitleResFrom.FromAtlas)
                    {
                        nFillLength = Mathf.CeilToInt((float)(titleInfo.m_TitleEffectWidth * spriteScale) / fontScale / OneCharScale.x);
                    }
                    else
                    {
                        nFillLength = Mathf.CeilToInt(titleInfo.m_TitleEffectWidth / fontScale / OneCharScale.x);
                    }
                }
                strAddContent = FillString(nFillLength);
                fWidth = nFillLength * fontScale * OneCharScale.x;
            }
            else
            {
                // Ordinary characters are measured one at a time.
                strAddContent = ch.ToString();
                fWidth = GlobalValue.s_UIFont.CalculatePrintedSize(strAddContent, false, UIFont.SymbolStyle.Uncolored).x * fontScale;
            }
            ++i;
            // On the last allowed line the "..." width is kept free. A piece that would not fit
            // ends the text there with "..." and leaves the loop, so later text is dropped.
            if (maxline != 0 && (currentLine + 1 >= maxline)){
                if (screenWidth - currentWidth - dotWidth < fWidth)
                {
                    content.AddContent(strTemp + "..."); 
                    strTemp = null;
                    break;
                }
            }else{
                // Otherwise a piece that does not fit flushes the current line and starts the next
                // at x 0. E.g. screenWidth 300, currentWidth 290 and a 12-wide piece wraps, since
                // 10 < 12. A piece is never split, so one wider than the screen still sits whole
                // on its own line.
                if (screenWidth - currentWidth< fWidth)
                {
                    content.AddContent(strTemp);
                    strTemp = null;
                    maxWidth = currentWidth;
                    currentWidth = 0;
                    ++currentLine;
                }
            }
            
            if (isMotion)
            {
                content.AddMotion(emotion, currentLine, currentWidth);
            }
            else if (isAlias)
            {
                content.AddVoice(fWidth, currentLine, currentWidth, new Vector2(currentWidth,(currentLine + 0.5f) * (-OneCharScale.y) * fontScale), strVoiceSecond, strVoiceUrl);
            }
            else if (isIcon)
            {
                // The VIP icon is given info.m_nVIPLevel rather than the level decoded from the
                // marker.
                content.AddVIP(info.m_nVIPLevel, currentLine, currentWidth, new Vector2(currentWidth, (currentLine + 0.5f) * (-OneCharScale.y) * fontScale));
            }
            else if (isTitle)
            {
                if (titleInfo != null)
                {
                    content.AddTransformTitle((uint)titleInfo.m_TitleEffectWidth, currentLine, currentWidth, new Vector2(currentWidth, (currentLine + 0.5f) * (-OneCharScale.y) * fontScale));
                }                
            }
            strTemp += strAddContent;
            currentWidth += fWidth;
        }
        // The last line's width can raise maxWidth, and any leftover line text is added.
        if (currentWidth > maxWidth)
        {
            maxWidth = currentWidth;
        }
        if (!string.IsNullOrEmpty(strTemp))
        {
            content.AddContent(strTemp);
        }
        // The final size is the printed size of all text gathered in content, scaled by fontScale.
        content.ContentSize = fontScale * GlobalValue.s_UIFont.CalculatePrintedSize(content.RealText, false, UIFont.SymbolStyle.Uncolored);
        return content;
    }

    /// <summary>
    /// Returns the name shown as the heading of a conversation. In private chat it is the other
    /// party's name wrapped in a tip: Chat_SiLiao3 when the main player sent the message,
    /// Chat_SiLiao2 appended when they received it. Other channels show the sender's name. Returns
    /// null for a null info or a private message not involving the main player.
    /// </summary>
    public static string GetTitleName(ChatInfo info, float maxRelativeWidth)
    {
        if (info != null)
        {
            if (info.Channel == ChatChannel.Private)
            {
                if (info.SendRoleId == CommonLogicData.MainPlayerID)
                {
                    return SystemTips.GetTipsContent("Chat_SiLiao3", null, GetNameString(info.RecRoleId, info.RecRoleName, maxRelativeWidth));
                }
                else if (info.RecRoleId == CommonLogicData.MainPlayerID)
                {
                    return GetNameString(info.SendRoleId, info.SendRoleName, maxRelativeWidth) + SystemTips.GetTipsContent("Chat_SiLiao2");
                }
            }
            else
            {
                return GetNameString(info.SendRoleId, info.SendRoleName, maxRelativeWidth);
            }
        }
        return null;
    }

    /// <summary>
    /// Space count that covers the voice background width at fontScale. With a space width of 6 and
    /// scale 1, a 10-second clip needs 91 units and gets 16 spaces.
    /// </summary>
    static string GetVoiceFillString(int voice, float fontScale)
    {
        int count = Mathf.CeilToInt(GetVoiceBgWidth(voice) / OneCharScale.x / fontScale );
        return FillString(count);
    }

    /// <summary>
    /// Joining count + 1 empty entries with a space yields exactly count spaces; a count of 0
    /// yields an empty string.
    /// </summary>
    static string FillString(int count)
    {
        return String.Join(" ", new String[count + 1]);
    }

    static float GetVoiceBgWidth(int second)
    {
        // The length is capped at 60, so the width ranges from 71 at 0 seconds to 191 at 60
        // seconds and above.
        if (second > 60)
        {
            second = 60;
        }
        return 71f + (second * 2f);
    }

    /// <summary>
    /// Returns the display name, cut to fit maxRelativeWidth with "..." appended; a limit of zero
    /// or less disables the check.
    /// </summary>
    static string GetNameString( uint uid, string name, float maxRelativeWidth)
    {
        string content = FriendData.GetFriendDisplayName(uid, name);
        if (maxRelativeWidth <= 0)
        {
            return content;
        }

        if (GlobalFunc.GetStringPrintedSize(content).x < maxRelativeWidth)
        {
            return content;
        }

        // Room for "..." is reserved first, then character widths are taken off until the budget
        // goes negative. With a limit of 50, a "..." of 9 and 10-wide characters, the fifth
        // character overruns and the first four are kept.
        maxRelativeWidth -= GlobalFunc.GetStringPrintedSize("...").x;
        for ( int i = 0; i < content.Length; ++i)
        {
            maxRelativeWidth -= GlobalFunc.GetStringPrintedSize(content[i].ToString()).x;
            if (maxRelativeWidth < 0)
            {
                return content.Substring(0, i) + "...";
            }
        }
        // Reached only when the reduced budget still covers every character, so the name is
        // returned whole.
        return content;
    }
    /// <summary>
    /// Builds the prefix shown before a message, such as "[channel]name" followed by the All_Colon
    /// tip. A sender title is encoded before the name as '$', 12345 + title id, '$'. For VIP
    /// senders '&amp;', 12345 + level, '&amp;' is appended after the name, and ParseText decodes
    /// both. Channels without a case give an empty string.
    /// </summary>
    public static string ParseChatContent(ChatInfo info)
    {
        if (info == null)
        {
            return null;
        }
        string strContent = string.Empty;
        string strTempJobName = string.Empty;
        string strPlayerName = FriendData.GetFriendDisplayName(info.SendRoleId, info.SendRoleName);
        //玩家称号
        bool bTitle = false;
        // A title is encoded only when its id is non-zero and TitleDataMgr knows it.
        uint titleID = info.m_TitleID;
        if (titleID != 0 && TitleDataMgr.GetTitleInfoByID(titleID) != null)
        {
            bTitle = true;
        }

        if (bTitle)
        {
            strPlayerName = '$' + (12345u + titleID).ToString() + '$' + strPlayerName;
        }
        switch (info.Channel)
        {
            case ChatChannel.Global:
                if (info.m_bIsVIP == true)
                {
                    // The text up to the name, before the VIP marker, goes to AddShowVIPTxt, and
                    // the marker is then appended to the name.
                    info.AddShowVIPTxt("[" + strPlayerName);
                    strPlayerName = strPlayerName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strContent = "[" + strPlayerName + "]" + SystemTips.GetTipsContent("All_Colon");
                break;
            case ChatChannel.World:
                if (info.m_bIsVIP == true)
                {
                    info.AddShowVIPTxt("[" + strPlayerName);
                    strPlayerName = strPlayerName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strContent = "[" + strPlayerName + "]" + SystemTips.GetTipsContent("All_Colon");
                break;
            case ChatChannel.Private:
                // For messages of type PrivateType.Self the receiver's name is shown instead. It
                // is prefixed with the marker built from the same info.m_TitleID and followed by
                // any VIP marker.
                if (info.ExtraType == (byte)PrivateType.Self)
                {
                    string strRecName = FriendData.GetFriendDisplayName(info.RecRoleId, info.RecRoleName);
                    if (bTitle)
                    {
                        strRecName = '$' + (12345u + titleID).ToString() + '$' + strRecName;
                    }
                    strTempJobName = SystemTips.GetTipsContent("Chat_SiLiao");
                    if (info.m_bIsVIP == true)
                    {
                        info.AddShowVIPTxt("[" + strTempJobName + "]" + SystemTips.GetTipsContent("Chat_SiLiao3_1", String.Empty, strRecName));
                        strRecName = strRecName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                    }
                    strContent = "[" + strTempJobName + "]" + SystemTips.GetTipsContent("Chat_SiLiao3", String.Empty, strRecName) + SystemTips.GetTipsContent("All_Colon");
                }
                else
                {
                    strTempJobName = SystemTips.GetTipsContent("Chat_SiLiao");
                    if (info.m_bIsVIP == true)
                    {
                        info.AddShowVIPTxt("[" + strTempJobName + "]" + strPlayerName);
                        strPlayerName = strPlayerName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                    }
                    strContent = "[" + strTempJobName + "]" + strPlayerName + SystemTips.GetTipsContent("Chat_SiLiao2") + SystemTips.GetTipsContent("All_Colon");
                }
                break;
            case ChatChannel.Current:
                strTempJobName = SystemTips.GetTipsContent("Chat_DangQian");
                if (info.m_bIsVIP == true)
                {
                    info.AddShowVIPTxt("[" + strTempJobName + "]" + strPlayerName);
                    strPlayerName = strPlayerName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strContent = "[" + strTempJobName + "]" + strPlayerName + SystemTips.GetTipsContent("All_Colon");
                break;
            case ChatChannel.System:
                strTempJobName = SystemTips.GetTipsContent("Chat_System");
                strContent = "[" + strTempJobName + "]" + SystemTips.GetTipsContent("All_Colon");
                break;
            case ChatChannel.DanceGroup:
                // Dance group notices and activities show no player name; other dance group
                // messages show the sender the same way the current channel does.
                switch (info.ExtraType)
                {
                    case (byte)DanceGroupType.Notice:
                        strTempJobName = SystemTips.GetTipsContent("Chat_DanceAnnouncement");
                        strContent = "[" + strTempJobName + "]" + SystemTips.GetTipsContent("All_Colon");
                        break;
                    case (byte)DanceGroupType.Activity:
                        strTempJobName = SystemTips.GetTipsContent("Chat_DanceActivity");
                        strContent = "[" + strTempJobName + "]" + SystemTips.GetTipsContent("All_Colon");
                        break;
                    default:
                        strTempJobName = SystemTips.GetTipsContent("Chat_Dance");
                        if (info.m_bIsVIP == true)
                        {
                            info.AddShowVIPTxt("[" + strTempJobName + "]" + strPlayerName);
                            strPlayerName = strPlayerName + '&' + (12345 + info.m_nVIPLevel).ToString() + '&';
                        }
                        strContent = "[" + strTempJobName + "]" + strPlayerName + SystemTips.GetTipsContent("All_Colon");
                        break;
                }
                break;
            default:
                strContent = string.Empty;
                break;
        }
        return strContent;
    }
}
