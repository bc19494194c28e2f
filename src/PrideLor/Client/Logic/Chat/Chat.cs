/*
 * Keeps the client's received chat messages in several static, capped lists, one per chat window
 * view, and drives a timed auto-speech feature that repeatedly sends one message on the World
 * channel. Server messages and local hints become ChatInfo entries; an entry is dropped if its
 * sender is blacklisted on Private or Current, otherwise it is offered to every list, each keeping
 * only the channels it wants, and then Chat_Refresh is broadcast. Auto-speech is a small state
 * machine: SetAutoSpeechInfo sets timings, StartAutoSpeech arms it, SendAutoSpeech and
 * CompleteOneSpeech advance it per frame and per sent message, and its progress is stored to and
 * read back from AutoChatSetting. Per-channel chat skins are tracked from status dictionaries, and
 * ChatInfo unpacks skin and text colour and caches filtered display text.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Data.Setting;

namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// 聊天窗口
    /// </summary>
    public class ChatData
    {
        /// <summary>
        /// 当前聊天的参数
        /// </summary>
        public static ChatWndParam m_CurrentChatParam = null;
        /// <summary>
        /// 自动聊天长度限制。
        /// </summary>
        public const int m_AutoWordLimit = 35;

        /// <summary>
        /// 每个队列保留的最大消息条数
        /// </summary>
        private const int MaxChatCountKeep = 101;

        #region 成员变量
        /// <summary>
        /// 综合消息队列
        /// </summary>
        private static List<ChatInfo> m_ComplexList = new List<ChatInfo>();
        /// <summary>
        /// 当前消息队列
        /// </summary>
        private static List<ChatInfo> m_CurList = new List<ChatInfo>();
        /// <summary>
        /// 私聊消息队列
        /// </summary>
        private static List<ChatInfo> m_PrivateList = new List<ChatInfo>();
        /// <summary>
        /// 大窗口大喇叭世界频道消息队列
        /// </summary>
        private static List<ChatInfo> m_HornBWList = new List<ChatInfo>();
        /// <summary>
        /// 小窗口大喇叭世界频道消息队列
        /// </summary>
        private static List<ChatInfo> m_HornSWList = new List<ChatInfo>();
        /// <summary>
        /// 小窗口所有消息队列
        /// </summary>
        private static List<ChatInfo> m_AllSWList = new List<ChatInfo>();
        /// <summary>
        /// GM消息队列
        /// </summary>
        private static List<ChatInfo> m_AdminList = new List<ChatInfo>();
        /// <summary>
        /// 舞队消息队列
        /// </summary>
        private static List<ChatInfo> m_DanceList = new List<ChatInfo>();
        #endregion

        #region 聊天窗口获主消息队列
        /// <summary>
        /// Returns at most the newest count entries for a big-window tab as a new list, so the
        /// caller can change the result without touching the cache. Example: 101 cached entries and
        /// count 30 give GetRange(71, 30), the last 30 in arrival order; with 20 cached entries,
        /// all 20 are copied.
        /// </summary>
        public static List<ChatInfo> GetChatsBigWindow(ChatChannel eChannel, int count)
        {
            List<ChatInfo> chatsTemp = GetChatsBigWindow(eChannel);

            if (chatsTemp != null)
            {
                int allCount = chatsTemp.Count;
                if (allCount > count)
                {
                    return chatsTemp.GetRange(allCount - count, count);
                }
                else
                {
                    return new List<ChatInfo>(chatsTemp);
                }
            }

            return chatsTemp;
        }

        /// <summary>
        /// Maps a big-window tab to its backing list. World and Global share the horn list, and any
        /// channel not listed here, such as Count, falls through to the complex list. Every branch
        /// hands back the live cached list except System, which gets a freshly filtered copy of the
        /// complex list.
        /// </summary>
        public static List<ChatInfo> GetChatsBigWindow(ChatChannel eChannel)
        {
            List<ChatInfo> retInfos;
            if (eChannel == ChatChannel.World || eChannel == ChatChannel.Global)
            {
                retInfos = GetChatsHorn();
            }
            else if (eChannel == ChatChannel.Private)
            {
                retInfos = GetChatsPrivate();
            }
            else if (eChannel == ChatChannel.System)
            {
                retInfos = GetChatsChannel(ChatChannel.System);
            }
            else if (eChannel == ChatChannel.Current)
            {
                retInfos = GetChatsCurrent();
            }
            else if (eChannel == ChatChannel.DanceGroup)
            {
                retInfos = GetChatsDance();
            }
            else
            {
                retInfos = GetChats();
            }

            return retInfos;
        }

        #endregion

        /// <summary>
        /// Lazily fetches the chat static-data manager and caches it; while StaticData.ChatDataMgr
        /// is still null, each read tries again instead of caching the null.
        /// </summary>
        private static CChatMotionMgr ChatStaticData
        {
            get
            {
                if (s_ChatStaticData == null)
                {
                    s_ChatStaticData = StaticData.ChatDataMgr;
                }

                return s_ChatStaticData;
            }
        }

        #region 自动聊天

        /// <summary>
        /// 自动聊天状态
        /// </summary>
        private static AutoSpeechState m_AutoState = AutoSpeechState.Stop;
        /// <summary>
        /// 当前主角色ID
        /// </summary>
        private static uint m_MainPlayerRoleId = 0;
        /// <summary>
        /// 自动说话内容
        /// </summary>
        private static string m_StrAutoSpeechContent = string.Empty;
        /// <summary>
        /// 自动说话次数
        /// </summary>
        private static int m_AutoSpeechCount = 0;
        /// <summary>
        /// 当前发送的消息编号。该信息从1开始
        /// </summary>
        private static int m_CurrentNumber = 1;
        /// <summary>
        /// 每次说话的间隔
        /// </summary>
        private static float m_EveryTimeSpace = 0;
        /// <summary>
        /// 发送下一次消息。该成员未进行保存
        /// </summary>
        private static bool m_IsSendNextSpeech = false;
        /// <summary>
        /// 自上次发送后经过的时间。自动发送间隔时间。
        /// </summary>
        private static float m_AfterSendTime = 0;



        /// <summary>
        /// 自动聊天持续时间
        /// </summary>
        private static float m_AutoSpeechDoneSpace = 0;
        /// <summary>
        /// 自动聊天经过的时间
        /// </summary>
        private static double m_AutoSpeechDoneTime = 0;

        /// <summary>
        /// Current auto-speech state: Speeching after StartAutoSpeech, Pause after PauseAutoSpeech
        /// or a finished run, Stop after StopAutoSpeech.
        /// </summary>
        public static AutoSpeechState CurrentState { get { return m_AutoState; } }

        public static string AutoSpeechContent { get { return m_StrAutoSpeechContent; } }
        public static int AutoSpeechCount { get { return m_AutoSpeechCount; } }
        public static bool SendNextSpeech { get { return m_IsSendNextSpeech; } }

        public static float AutoSpeechDoneSpace { get { return m_AutoSpeechDoneSpace; } }

        /// <summary>
        /// True once some active time has been accumulated by AccumlateAutoSpeech or restored by
        /// ReadAutoSpeechFromFlie; StopAutoSpeech sets that time back to zero, which makes this
        /// false again.
        /// </summary>
        public static bool AutoSpeechAvailable { get { return m_AutoSpeechDoneTime > 0; } }
        /// <summary>
        /// 设置自动聊天信息
        /// </summary>
        /// <param name="sendSpace">自动聊天发送间隔</param>
        /// <param name="doneSpace">自动聊天操作有效间隔</param>
        public static void SetAutoSpeechInfo(float sendSpace, float doneSpace)
        {
            // The stored interval is the requested one plus 0.1 s, so a sendSpace of 5 gives 5.1 s
            // between sends as measured by SendAutoSpeech.
            m_EveryTimeSpace = sendSpace + 0.1f;//加0.1s。防止因为前端发送消息不成功，将第二条消息抛掉。
            m_AutoSpeechDoneSpace = doneSpace;
        }

        /// <summary>
        /// 开始自动聊天
        /// </summary>
        /// <param name="content">聊天内容</param>
        /// <param name="count">自动聊天次数</param>
        public static void StartAutoSpeech(string content, int count)
        {
            // Arms a new run: m_IsSendNextSpeech is raised and the send timer starts at zero, so
            // the first send comes after one full interval of SendAutoSpeech calls.
            // m_CurrentNumber is not reset here, so numbering continues from any restored or
            // earlier run.
            m_AutoState = AutoSpeechState.Speeching;
            m_IsSendNextSpeech = true;
            m_StrAutoSpeechContent = content;
            m_AutoSpeechCount = count;
            m_AfterSendTime = 0;
        }

        /// <summary>
        /// 暂停自动聊天
        /// </summary>
        public static void PauseAutoSpeech()
        {
            // Keeps the content, count and message number so a paused run can be resumed or saved;
            // only the send flag and timer are cleared.
            m_AutoState = AutoSpeechState.Pause;
            m_IsSendNextSpeech = false;
            m_AfterSendTime = 0;
        }

        /// <summary>
        /// 停止自动聊天
        /// </summary>
        public static void StopAutoSpeech()
        {
            // Resets every run field to its initial value, including the message number back to 1
            // and the accumulated active time back to 0.
            m_AutoState = AutoSpeechState.Stop;
            m_IsSendNextSpeech = false;
            m_StrAutoSpeechContent = string.Empty;
            m_AutoSpeechCount = 0;
            m_CurrentNumber = 1;
            m_AfterSendTime = 0;
            m_AutoSpeechDoneTime = 0;
        }

        /// <summary>
        /// 保存自动聊天
        /// </summary>
        public static void SaveAutoSpeech()
        {
            // Only a run that is actively speaking is written out and paused; a paused or stopped
            // run is left as it is.
            if (m_AutoState == AutoSpeechState.Speeching)
            {
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
        }

        /// <summary>
        /// 清除当前自动聊天数据
        /// </summary>
        public static void ClearAutoSpeechData()
        {
            // Saving must come before StopAutoSpeech, because stopping clears the content, count
            // and number that WriteAutoSpeech2File records. The role id and active-time limit are
            // cleared afterwards, which also stops later writes until ReadAutoSpeechFromFlie sets
            // a role again.
            SaveAutoSpeech();
            StopAutoSpeech();
            m_MainPlayerRoleId = 0;
            m_AutoSpeechDoneSpace = 0;
        }

        /// <summary>
        /// 发送自动聊天消息
        /// </summary>
        /// <param name="elapsedTime"> 间隔时间</param>
        /// <param name="existHornBig">是否存在大喇叭</param>
        public static void SendAutoSpeech(float elapsedTime, bool existHornBig)
        {
            // Frame-driven timer: elapsed time is summed until it reaches the padded interval,
            // then one message is attempted and the timer restarts. With a 5.1 s interval and 1 s
            // steps, the sixth call sends. Neither the state nor m_IsSendNextSpeech is checked in
            // this method.
            m_AfterSendTime += elapsedTime;
            if (m_AfterSendTime >= m_EveryTimeSpace)
            {
                SendAutoInfo(existHornBig);
                m_AfterSendTime = 0;
            }
        }

        /// <summary>
        /// 完成一次自动聊天
        /// </summary>
        public static void CompleteOneSpeech()
        {
            // Called once per message that has gone out. The number moves on for the next message
            // and the remaining count drops by one; when the count reaches zero (for example from
            // 1 to 0), progress is written and the run pauses, otherwise the next send is armed
            // with a fresh timer.
            m_CurrentNumber++;

            m_AutoSpeechCount--;
            if (m_AutoSpeechCount <= 0)
            {
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
            else
            {
                m_IsSendNextSpeech = true;
                m_AfterSendTime = 0;
            }
        }

        /// <summary>
        /// 写自动聊天信息到文件中。
        /// </summary>
        public static void WriteAutoSpeech2File()
        {
            // Nothing is written until a main player role id has been set by
            // ReadAutoSpeechFromFlie. The time is stored to the minute in the same format that
            // ReadAutoSpeechFromFlie later parses to work out how long ago the run was saved.
            if (m_MainPlayerRoleId != 0)
            {
                AutoChatSetting.RoleID = m_MainPlayerRoleId;
                AutoChatSetting.AutoContent = m_StrAutoSpeechContent;
                AutoChatSetting.AutoCount = m_AutoSpeechCount;
                AutoChatSetting.CumulateCount = m_CurrentNumber;
                AutoChatSetting.HoldTime = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm");
            }
        }

        /// <summary>
        /// 写初始自动聊天信息到文件中。
        /// </summary>
        public static void WriteOriAutoSpeech2File()
        {
            // Needs a known role id, but the values written are fixed defaults with role 0, so a
            // later ReadAutoSpeechFromFlie for a real role will not match them and restores
            // nothing.
            if (m_MainPlayerRoleId == 0)
            {
                UnityEngine.Debug.LogWarning("AutoSpeech WriteOriginalToFileAuto failed, mainPlayer role id can not be 0");
                return;
            }

            AutoChatSetting.RoleID = 0;
            AutoChatSetting.AutoContent = "aa";
            AutoChatSetting.AutoCount = 0;
            AutoChatSetting.CumulateCount = 1;
            AutoChatSetting.HoldTime = "01/01/2015 00:00";

        }
        /// <summary>
        /// 读自动聊天数据从文件中。
        /// </summary>
        public static void ReadAutoSpeechFromFlie(uint roleID)
        {
            // The role id is recorded even when the stored data belongs to another role, so later
            // saves go under this role.
            m_MainPlayerRoleId = roleID;

            if (AutoChatSetting.RoleID == roleID)
            {
                // Parse failures of the stored time are caught and logged, leaving the run fields
                // as they were before this call.
                try
                {
                    // 计算时间
                    System.DateTime curTime = System.DateTime.Parse(System.DateTime.Now.ToString("MM/dd/yyyy HH:mm"));
                    System.DateTime oldTime = System.DateTime.Parse(AutoChatSetting.HoldTime);
                    // Both times are truncated to whole minutes, and Duration makes the gap
                    // non-negative even if the stored time lies in the future.
                    System.TimeSpan iSpan = curTime.Subtract(oldTime).Duration();

                    // AutoSpeechDoneSpace is in seconds, so it is turned into minutes for the
                    // comparison. Example: a 3600 s limit is 60 minutes; a run saved 20 minutes
                    // ago passes and restores 1200 s of time already used, leaving 2400 s before
                    // AccumlateAutoSpeech stops it.
                    if (iSpan.TotalMinutes < AutoSpeechDoneSpace / 60f)
                    {
                        m_AutoSpeechDoneTime = iSpan.TotalMinutes * 60;//转换为秒

                        //记录信息。
                        m_StrAutoSpeechContent = AutoChatSetting.AutoContent;
                        m_AutoSpeechCount = AutoChatSetting.AutoCount;
                        m_CurrentNumber = AutoChatSetting.CumulateCount;
                    }
                }
                catch (System.Exception ee)
                {
                    UnityEngine.Debug.LogWarning("AutoSpeech ReadAutoSpeechFromFlie failed." + ee);
                }
            }
        }

        /// <summary>
        /// 累积自动聊天
        /// </summary>
        public static void AccumlateAutoSpeech(float elapsedTime)
        {
            // Counts active time against the limit from SetAutoSpeechInfo. When the limit is
            // reached the run is fully reset and Chat_AutoSpeech_Accumlate is broadcast, with no
            // error if nobody listens.
            m_AutoSpeechDoneTime += elapsedTime;
            if (m_AutoSpeechDoneTime >= m_AutoSpeechDoneSpace)
            {
                //恢复初始状态
                StopAutoSpeech();

                //发个消息。
                Messenger.Broadcast("Chat_AutoSpeech_Accumlate", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        /// <summary>
        /// 发送聊天信息。
        /// </summary>
        /// <param name="existHornBog">是否有大喇叭</param>
        public static void SendAutoInfo(bool existHornBog)
        {
            // Without a big horn the run ends at once: the count is zeroed before saving, so the
            // stored progress shows no sends remaining.
            if (!existHornBog)
            {
                //如果没有大喇叭，自动聊天结束
                m_AutoSpeechCount = 0;
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
            else
            {
                //存在大喇叭。发送
                if (!string.IsNullOrEmpty(m_StrAutoSpeechContent))
                {
                    //拼文字
                    string strSend = SystemTips.GetTipsContent("AutoChat_Content", new string[] { string.Empty, m_StrAutoSpeechContent, m_CurrentNumber.ToString() });
                    GameMsg_C2S_Chat msg = new GameMsg_C2S_Chat();
                    // Sent on the World channel and flagged as auto-speech; IsBigEmoticon checks
                    // whether the final text is a single large or action emoticon.
                    msg.SetInfo(0, (int)ChatChannel.World, strSend, false, IsBigEmoticon(strSend));
                    msg.m_bIsAutoSpeech = true;
                    NetworkMgr.SendMsg(msg);

                    // Holds further sends until CompleteOneSpeech is called for this message,
                    // which raises the flag again.
                    m_IsSendNextSpeech = false;
                }
            }
        }

        #endregion
        /// <summary>
        /// 添加聊天
        /// </summary>
        /// <param name="info"></param>
        public static void AddChat(ChatInfo info)
        {
            // Used for locally built entries such as hints; a null entry is logged and ignored,
            // and a blacklisted sender is dropped without a log.
            if (info == null)
            {
                UnityEngine.Debug.LogWarning("ChatData.AddChat info can not be null");
                return;
            }

            bool isBlack = IsBlackChatInfo(info.SendRoleId, info.Channel);
            if (!isBlack)
            {
                AddChatNotBlack(info);
            }
        }

        /// <summary>
        /// Turns a server chat message into a ChatInfo addressed to the main player, then follows
        /// the same blacklist check and fan-out as the other overload.
        /// </summary>
        public static void AddChat(GameMsg_S2C_Chat msg)
        {
            if (msg == null)
            {
                UnityEngine.Debug.LogWarning("Null GameMsg_S2C_Chat has find");
                return;
            }

            bool isBlack = IsBlackChatInfo(msg.m_nSenderRoleID, msg.m_nChannel);
            if (!isBlack)
            {
                ChatInfo info = new ChatInfo();
                info.Channel = msg.m_nChannel;
                info.SendRoleId = msg.m_nSenderRoleID;
                info.SendRoleName = msg.m_strSenderName;
                info.RecRoleId = CommonLogicData.MainPlayerID;
                info.RecRoleName = CommonLogic.GetMainPlayerName();
                info.Txt = msg.m_strText;
                info.ClickSex = msg.m_nSenderSex;
                info.m_bIsVIP = msg.m_IsSenderVIP;
                info.m_nVIPLevel = msg.m_nSenderVIPLevel;
                info.m_nIsVoice = msg.m_bIsVoice;
                info.m_TitleID = msg.m_nSenderHonorId;
                info.SkinId = msg.m_nSenderSkinId;

                // A dance-group announcement is marked with ExtraType 1 and shows the localized
                // Chat_DanceAnnouncement tip in place of the sender name; a private message gets
                // ExtraType 0.
                if(msg.m_nChannel == ChatChannel.DanceGroup)
                {
                    if (msg.m_IsDanceGroupAnnouncement)
                    {
                        info.ExtraType = 1;
                        info.SendRoleName = SystemTips.GetTipsContent("Chat_DanceAnnouncement");
                    }
                }
                else if(msg.m_nChannel == ChatChannel.Private)
                {
                    info.ExtraType = 0;
                }

                // A sender skin of zero or below falls back to the local player's own skin for
                // that channel, which is -1 if none is in use.
                if (msg.m_nSenderSkinId <= 0)
                {
                    info.SkinId = GetCurSkin(msg.m_nChannel);
                }

                AddChatNotBlack(info);
            }
        }

        /// <summary>
        /// 添加Chat信息。不含有黑名单信息
        /// </summary>
        /// <param name="info"></param>
        private static void AddChatNotBlack(ChatInfo info)
        {
            // Each adder decides by channel whether to keep the entry, so one message can appear
            // in several lists as the same shared instance. The refresh broadcast follows all of
            // them, so listeners see the caches already updated.
            AddCurChat(info);
            AddComplexChat(info);
            AddHornSWChat(info);
            AddHornBWChat(info);
            AddPrivateChat(info);
            AddAllSWChat(info);
            AddAdminChat(info);
            AddDanceChat(info);

            Messenger<ChatInfo>.Broadcast("Chat_Refresh", info, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// 该信息是否在黑名单中
        /// </summary>
        /// <param name="SenderRoleId"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public static bool IsBlackChatInfo(uint SenderRoleId, ChatChannel channel)
        {
            // Blacklisted senders are filtered only on Private and Current; their World, Global,
            // System and dance-group messages are still kept.
            bool isBlack = FriendData.IsInBlackList(SenderRoleId);
            bool retIsBlack = isBlack && (channel == ChatChannel.Private || channel == ChatChannel.Current);
            return retIsBlack;
        }

        /// <summary>
        /// Decides whether a message on channel belongs to the tab contentChannel. The Current tab
        /// also takes System messages, Count acts as an all-channels tab, and Admin messages match
        /// no tab here. Example: channel System with contentChannel Current returns true.
        /// </summary>
        public static bool IsIncludeChannel(ChatChannel channel, ChatChannel contentChannel)
        {
            if (contentChannel == ChatChannel.World || contentChannel == ChatChannel.Global)
            {
                if (channel == ChatChannel.World || channel == ChatChannel.Global)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.Private)
            {
                if (channel == ChatChannel.Private)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.System)
            {
                if (channel == ChatChannel.System)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.Current)
            {
                if (channel == ChatChannel.Current || channel == ChatChannel.System)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.DanceGroup)
            {
                if (channel == ChatChannel.DanceGroup)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.Count)
            {
                if (channel == ChatChannel.Private
                    || channel == ChatChannel.Current
                    || channel == ChatChannel.Global
                    || channel == ChatChannel.World
                    || channel == ChatChannel.System
                    || channel == ChatChannel.DanceGroup)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 添加当前频道或场所频道消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddCurChat(ChatInfo info)
        {
            // Current and System messages both go into the current-channel list, which matches
            // what IsIncludeChannel accepts for the Current tab.
            if (info.Channel == ChatChannel.Current)
            {
                m_CurList.Add(info);
                LimitedChatLine(m_CurList);
            }
            else if (info.Channel == ChatChannel.System)
            {
                m_CurList.Add(info);
                LimitedChatLine(m_CurList);
            }
        }

        /// <summary>
        /// 添加小窗口大喇叭世界频道消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddHornSWChat(ChatInfo info)
        {
            if (info == null)
                return;

            // World and Global go to both horn lists; the small-window copy is kept separately so
            // it can be cleared on its own in ClearChatCache(channel).
            if (info.Channel == ChatChannel.World || info.Channel == ChatChannel.Global)
            {
                m_HornSWList.Add(info);
                LimitedChatLine(m_HornSWList);
            }
        }

        /// <summary>
        /// 添加大窗口大喇叭世界频道消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddHornBWChat(ChatInfo info)
        {
            if (info.Channel == ChatChannel.World || info.Channel == ChatChannel.Global)
            {
                m_HornBWList.Add(info);
                LimitedChatLine(m_HornBWList);
            }
        }

        /// <summary>
        /// 添加综合消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddComplexChat(ChatInfo info)
        {
            // The complex list takes the same six channels as the Count tab in IsIncludeChannel,
            // so Admin messages never enter it.
            if (info.Channel == ChatChannel.Private ||
                info.Channel == ChatChannel.Current ||
                info.Channel == ChatChannel.Global ||
                info.Channel == ChatChannel.World ||
                info.Channel == ChatChannel.System ||
                info.Channel == ChatChannel.DanceGroup)
            {
                m_ComplexList.Add(info);
                LimitedChatLine(m_ComplexList);
            }
        }

        /// <summary>
        /// 添加私聊消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddPrivateChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.Private:
                    m_PrivateList.Add(info);
                    LimitedChatLine(m_PrivateList);
                    break;

            }
        }

        /// <summary>
        /// 添加小窗口所有消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddAllSWChat(ChatInfo info)
        {
            if (info == null)
                return;

            // The small window's general list leaves out World and Global, which it keeps only in
            // the small horn list.
            if (info.Channel == ChatChannel.Private ||
                info.Channel == ChatChannel.Current ||
                info.Channel == ChatChannel.System ||
                info.Channel == ChatChannel.DanceGroup)
            {
                m_AllSWList.Add(info);
                LimitedChatLine(m_AllSWList);
            }
        }

        /// <summary>
        /// 添加GM消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddAdminChat(ChatInfo info)
        {
            // Admin entries are not passed to LimitedChatLine; they leave this list only through
            // RemoveAdminChat or ClearAdminCache.
            switch (info.Channel)
            {
                case ChatChannel.Admin:
                    m_AdminList.Add(info);
                    break;

            }
        }

        /// <summary>
        /// 添加舞队消息
        /// </summary>
        /// <param name="info"></param>
        private static void AddDanceChat(ChatInfo info)
        {
            // Dance-group entries are not passed to LimitedChatLine; this list is emptied by
            // ClearChatCache.
            switch (info.Channel)
            {
                case ChatChannel.DanceGroup:
                    m_DanceList.Add(info);
                    break;
            }
        }

        /// <summary>
        /// 限制聊天消息条数
        /// </summary>
        /// <param name="dic"></param>
        private static void LimitedChatLine(List<ChatInfo> dic)
        {
            // Called right after each single Add, so one removal keeps the list at no more than
            // MaxChatCountKeep entries: a 102nd entry pushes out the oldest, leaving 101.
            if (dic.Count > MaxChatCountKeep)
            {
                dic.RemoveAt(0);
            }
        }
        #region 清空缓存
        /// <summary>
        /// 清所有除GM外的消息缓存
        /// </summary>
        public static void ClearChatCache()
        {
            // Admin messages are kept on purpose so they outlive this reset. The current chat
            // parameters are dropped, and auto-speech is saved if running and then reset.
            m_ComplexList.Clear();
            m_CurList.Clear();
            m_PrivateList.Clear();
            m_HornBWList.Clear();
            m_HornSWList.Clear();
            m_AllSWList.Clear();
            m_DanceList.Clear();
            m_CurrentChatParam = null;
            ClearAutoSpeechData();
        }

        /// <summary>
        /// 清GM消息缓存
        /// </summary>
        public static void ClearAdminCache()
        {
            m_AdminList.Clear();
        }

        /// <summary>
        /// 清特定频道的聊天信息
        /// </summary>
        /// <param name="channel"></param>
        public static void ClearChatCache(ChatChannel channel)
        {
            // Clears the list behind the given big-window tab, plus the small-window lists that
            // would still show the same messages: the small horn list for World or Global, and
            // both small lists for Count.
            GetChatsBigWindow(channel).Clear();

            if (channel == ChatChannel.World || channel == ChatChannel.Global)
            {
                GetSmallWindChatsHorn().Clear();
            }
            else if(channel == ChatChannel.Count)
            {
                GetSmallWindChatsHorn().Clear();
                GetSmallWindChats().Clear();
            }
        }

        #endregion

        #region 获取缓存队列

        /// <summary>
        /// 获取大窗口大喇叭缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChatsHorn()
        {
            return m_HornBWList;
        }

        /// <summary>
        /// 获取私聊缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChatsPrivate()
        {
            return m_PrivateList;
        }

        /// <summary>
        /// 获取当前频道缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChatsCurrent()
        {
            return m_CurList;
        }

        /// <summary>
        /// 获取Dance频道缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChatsDance()
        {
            return m_DanceList;
        }

        /// <summary>
        /// 获取所有聊天缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChats()
        {
            return m_ComplexList;
        }

        /// <summary>
        /// 获取指定频道的聊天
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetChatsChannel(ChatChannel eChannel)
        {
            // Builds a new list in arrival order from the complex list; null entries are logged
            // and skipped instead of being copied.
            List<ChatInfo> chatsChannel = new List<ChatInfo>();
            for (int i = 0, cc = m_ComplexList.Count; i < cc; i++)
            {
                ChatInfo chatInfo = m_ComplexList[i];

                if (chatInfo != null)
                {
                    var channel = chatInfo.Channel;
                    if (channel == eChannel)
                    {
                        chatsChannel.Add(chatInfo);
                    }
                }
                else
                {
                        UnityEngine.Debug.LogError("ChatData GetChatsChannel failed.ChatInfo can not be null.");
                }
            }
            return chatsChannel;
        }

        /// <summary>
        /// 获取小窗口所有聊天缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetSmallWindChats()
        {
            return m_AllSWList;
        }

        /// <summary>
        /// 获取小窗口世界频道聊天缓存队列,传出引用
        /// </summary>
        /// <returns></returns>
        public static List<ChatInfo> GetSmallWindChatsHorn()
        {
            return m_HornSWList;
        }

        /// <summary>
        /// 获取GM类型聊天队列的第一条
        /// 传出引用
        /// </summary>
        /// <returns></returns>
        public static ChatInfo GetAdminChatFirst()
        {
            // Gives the oldest pending admin message, or null when there is none; the entry stays
            // in the list until RemoveAdminChat takes it out.
            if (m_AdminList.Count > 0)
            {
                return m_AdminList[0];
            }

            return null;
        }

        #endregion

        /// <summary>
        /// 移除指定消息
        /// 传参取值请根据类型传！
        /// </summary>
        public static void RemoveAdminChat(int index)
        {
            // Out-of-range indexes, negative ones included, are logged and ignored instead of
            // throwing.
            if (m_AdminList.Count > index
                && index >= 0)
            {
                m_AdminList.RemoveAt(index);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Can not remove admin type chat,index=" + index);
            }
        }

        #region 添加本地聊天提示

        /// <summary>
        /// 添加聊天的提示
        /// </summary>
        /// <param name="nChannelID">添加的频道</param>
        /// <param name="strContent">添加的类容</param>
        public static void AddChatHint(ChatChannel nChannelID, string strContent)
        {
            // Hints carry no sender id or name and default to ExtraType 0.
            AddChatHint(null, nChannelID, strContent, 0);
        }

        public static void AddChatHint(ChatChannel nChannelID, string strContent, byte nExtraType)
        {
            AddChatHint(null, nChannelID, strContent, nExtraType);
        }

        /// <summary>
        /// Builds a local hint using the player's own current skin for that channel and sends it
        /// through AddChat, so it reaches the same lists and refresh broadcast as received
        /// messages.
        /// </summary>
        public static void AddChatHint(string name, ChatChannel nChannelID, string strContent, byte nExtraType)
        {
            ChatInfo info = new ChatInfo();
            info.SendRoleName = name;
            info.Channel = nChannelID;
            info.Txt = strContent;
            info.ExtraType = nExtraType;
            info.SkinId = GetCurSkin(nChannelID);
            AddChat(info);
        }

        #endregion

        #region 聊天皮肤

        /// <summary>
        /// Skin status by skin id, as last given to RefreshSkinStatus; null until then.
        /// </summary>
        private static Dictionary<short, ChatSkinStatus> s_SkinStatusDic = null;
        /// <summary>
        /// Skin id in use for each channel; a channel with no entry has no skin in use, which
        /// GetCurSkin reports as -1.
        /// </summary>
        private static Dictionary<ChatChannel, short> s_UsingSkinDic = null;
        private static CChatMotionMgr s_ChatStaticData = null;

        /// <summary>
        /// Without status data, or for an unknown id, a skin counts as locked; only a recorded
        /// status other than Locked unlocks it.
        /// </summary>
        public static bool IsLockSkin(short id)
        {
            if (s_SkinStatusDic != null)
            {
                if (s_SkinStatusDic.ContainsKey(id))
                {
                    return (s_SkinStatusDic[id] == ChatSkinStatus.Locked);
                }
            }

            return true;
        }

        public static bool IsCurSkin(ChatChannel channel, short id)
        {
            return (GetCurSkin(channel) == id);
        }

        public static short GetCurSkin(ChatChannel channel)
        {
            if (s_UsingSkinDic != null)
            {
                if (s_UsingSkinDic.ContainsKey(channel))
                {
                    return s_UsingSkinDic[channel];
                }
            }

            // -1 means no skin is in use on the channel; this also happens before any skin status
            // has arrived.
            return -1;
        }

        internal static void RefreshSkinStatus(Dictionary<short, ChatSkinStatus> dic)
        {
            if (dic != null)
            {
                // Stores the given dictionary itself as the status table, then maps each skin to
                // its channel through static data to update the in-use table. If the static data
                // is not ready, only the status table changes.
                s_SkinStatusDic = dic;

                ChatSkinStatus chatStatus = ChatSkinStatus.None;
                foreach (short skinId in dic.Keys)
                {
                    chatStatus = dic[skinId];

                    if (ChatStaticData != null)
                    {
                        RefreshUsingSkin(ChatStaticData.GetSkinChannel(skinId), skinId, chatStatus);
                    }
                }
            }
        }

        internal static void RefreshUsingSkin(ChatChannel channel, short id, ChatSkinStatus status)
        {
            if (s_UsingSkinDic == null)
            {
                s_UsingSkinDic = new Dictionary<ChatChannel, short>();
            }

            // A skin marked Using replaces the channel's entry. Any other status clears the entry
            // only when this same skin was the one in use, so a change to another skin on that
            // channel leaves the current choice alone.
            if (status == ChatSkinStatus.Using)
            {
                if (s_UsingSkinDic.ContainsKey(channel))
                {
                    s_UsingSkinDic[channel] = id;
                }
                else
                {
                    s_UsingSkinDic.Add(channel, id);
                }
            }
            else
            {
                if (s_UsingSkinDic.ContainsKey(channel))
                {
                    if (s_UsingSkinDic[channel] == id)
                    {
                        s_UsingSkinDic.Remove(channel);
                    }
                }
            }
        }

        #endregion

        private static bool IsBigEmoticon(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // A big emoticon is text of the form #id# with at least one character between the
            // marks, such as #12#, which gives key 12. If the middle part does not parse, TryParse
            // leaves key at 0 and that key is looked up instead.
            if (str.Length > 2
                && str[0] == '#'
                && str[str.Length - 1] == '#')
            {
                short key = 0;
                short.TryParse(str.Substring(1, str.Length - 2), out key);

                ChatEmoticonType emoticonType = StaticData.ChatDataMgr.GetEmoticonType(key);

                // Only emoticons of type Larger or Action count as big; every other type, and any
                // text not in the #id# form, returns false.
                if (emoticonType == ChatEmoticonType.Larger
                    || emoticonType == ChatEmoticonType.Action)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 聊天相关数据
    /// </summary>
    public class ChatInfo
    {
        /// <summary>
        /// 消息渠道
        /// </summary>
        public ChatChannel Channel;
        /// <summary>
        /// Receivers of server messages see the main player here as RecRoleId; locally built hints
        /// leave the sender id at its default.
        /// </summary>
        public UInt32 SendRoleId;
        public string SendRoleName;
        /// <summary>
        /// 发送方roleid=0，为系统频道消息
        /// </summary>
        public UInt32 RecRoleId;
        public string RecRoleName;
        public string Txt;
        public string PrefixTxt;
        /// <summary>
        /// 点击显示性别
        /// </summary>
        public Sex_Type ClickSex;
        /// <summary>
        /// Marks special entries: 1 for a dance-group announcement from AddChat, 0 for private
        /// messages, or the value passed to AddChatHint.
        /// </summary>
        public byte ExtraType;
        /// <summary>
        /// 是否是Vip
        /// </summary>
        public bool m_bIsVIP;
        /// <summary>
        /// vip等级
        /// </summary>
        public ushort m_nVIPLevel;
        /// <summary>
        /// 是否是语音
        /// </summary>
        public bool m_nIsVoice;
        /// <summary>
        /// 称谓ID
        /// </summary>
        public ushort m_TitleID;
        /// <summary>
        /// Holds the raw 16-bit value from the message or from GetCurSkin; how it is read depends
        /// on Channel, so read SkinId and TxtColor only after Channel is set.
        /// </summary>
        private short m_nSkinId;
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public short SkinId
        {
            get
            {
                if (Channel == ChatChannel.Current)
                {
                    // On the Current channel the high byte is the skin and the low byte the text
                    // colour. Example: a stored 0x0305 gives SkinId 3 and TxtColor 5, and a stored
                    // -1 gives SkinId 255 because of the mask.
                    return (short)((m_nSkinId >> 8) & 0xFF);
                }
                else
                {
                    return m_nSkinId;
                }              
            }
            set
            {
                m_nSkinId = value;
            }
        }

        /// <summary>
        /// 字体颜色ID
        /// </summary>
        public short TxtColor
        {
            get
            {
                if (Channel == ChatChannel.Current)
                {
                    return (short)(m_nSkinId & 0xFF);
                }
                else
                {
                    // Other channels have no packed colour and always report 0.
                    return 0;
                }
            }
        }


        /// <summary>
        /// VIP display strings for this entry; AddShowVIPTxt skips duplicates, and NeedShowVIP
        /// looks for an exact, case-sensitive match.
        /// </summary>
        List<string> mVIPTxtList = new List<string>();
        /// <summary>
        /// Cached display text with prefix, filled by GetShowTxt(true).
        /// </summary>
        string m_PrefixShowTxt = null;
        /// <summary>
        /// Cached display text without prefix, filled by GetShowTxt(false).
        /// </summary>
        string m_NormalShowTxt = null;

        public int m_VipIndex = -1;//0：测试服普通vip；1：测试服大vip；2：正式服小vip；3：正式服大vip；

        public void AddShowVIPTxt(string vipTxt)
        {
            if (!mVIPTxtList.Contains(vipTxt))
            {
                mVIPTxtList.Add(vipTxt);
            }
        }

        public bool NeedShowVIP(string txt)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }
            int cc = mVIPTxtList.Count;
            for (int i = 0; i < cc; i++)
            {
                if (txt.Equals(mVIPTxtList[i]))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取显示原生文本
        /// </summary>
        /// <param name="needPrefix"></param>
        /// <returns></returns>
        public string GetShowTxt(bool needPrefix)
        {
            if (needPrefix)
            {
                // In this branch a non-empty Txt rebuilds the prefixed text on every call, so
                // changes to PrefixTxt or Txt show up. With an empty Txt the cached text is
                // returned unless it is empty and a prefix exists.
                if ((string.IsNullOrEmpty(m_PrefixShowTxt) && !string.IsNullOrEmpty(PrefixTxt)) || !string.IsNullOrEmpty(Txt))
                {
                    // Line breaks are removed before filtering so each entry shows on one line;
                    // CChatDenyMgr.FilterChatDeny then handles the blocked words.
                    m_PrefixShowTxt = PrefixTxt + CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty));
                }

                return m_PrefixShowTxt;
            }
            else
            {
                // The plain text is built once from a non-empty Txt and then reused, so later
                // changes to Txt are not shown here; with an empty Txt and no cache, null is
                // returned.
                if (string.IsNullOrEmpty(m_NormalShowTxt) && !string.IsNullOrEmpty(Txt))
                {
                    m_NormalShowTxt = CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty));
                }

                return m_NormalShowTxt;
            }
        }

        /// <summary>
        /// 获取特殊前缀文字内容
        /// </summary>
        /// <param name="prefix">前缀</param>
        /// <returns></returns>
        public string GetShowTxt(string prefix)
        {
            // Never cached: the caller's prefix is joined to freshly filtered text with line
            // breaks removed on every call.
            return prefix + CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty));
        }
    }

}
