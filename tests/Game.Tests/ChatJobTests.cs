using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Friend;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Chat, friends, mail, message box and red envelope jobs of a role in the world, each step the
    /// handler the screen's button (or row) calls, a second role on its own connection.
    /// </summary>
    [Collection("Engine")]
    public class ChatJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;
        private static int s_nSecond;

        public ChatJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        private static SecondClient NewSecond(string name)
        {
            string account = name + Environment.TickCount + "_" + (++s_nSecond);
            return new SecondClient(account, account);
        }

        /// <summary>
        /// The second role applies; the role accepts from its message box entry in the accept screen.
        /// </summary>
        private static void BecomeFriends(SecondClient other)
        {
            other.Send(new GameMsg_C2S_FriendApplication() { m_nRoleID = CommonLogicData.MainPlayerID, m_callTo = 1, m_callBy = 1 });
            Predicate<MsgBoxInfo> asked = m => m.m_UIFlag == UIFlag.ui_friend_accept && ((FriendUIAcceptData)m.m_WndData).m_nRoleId == other.Role.RoleID;
            Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(asked)));
            MsgBoxInfo entry = MsgBoxData.ListMsg.Find(asked);
            UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData, UIFlag.ui_msgbox);
            Job.Click(Job.Shown<UIWnd>(UIFlag.ui_friend_accept), "OnClickAccept");
            Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(other.Role.RoleID)));
            other.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_NotityHasBeenAccepted);
        }

        /// <summary>
        /// The friend screen's menu for a friend, as its row's click opens it.
        /// </summary>
        private static FriendUI_OptionList FriendMenu(FriendInfo friend, FriendType type = FriendType.FriendList)
        {
            UIMgr.ShowUISync(UIFlag.ui_friend);
            FriendUI_Ctrl friends = Job.Shown<FriendUI_Ctrl>(UIFlag.ui_friend);
            FriendUI_OptionList menu = (FriendUI_OptionList)Job.Field(friends, "friendUI_OptionList");
            menu.m_CurSelFriend = friend;
            menu.m_CurSelFriendType = type;
            menu.SetOptions(friends.transform.Find("FriendRow"));
            return menu;
        }

        private static void Say(ChatUI_Ctrl chat, string text)
        {
            ((UIInput)Job.Field(chat, "m_TxtInput")).text = text;
            Job.Click(chat, "OnSendBtnSubmit");
        }

        private static bool Heard(ChatChannel channel, string text)
        {
            return ChatData.GetChatsBigWindow(channel).Exists(c => c.Txt == text);
        }

        /// <summary>
        /// A friend whispers the role; the role opens a private chat with the friend from the friend
        /// screen's menu and answers: the friend hears it and the role's own line comes back to its
        /// private channel; the chat screen lists the friend among its chat mates.
        /// </summary>
        [Fact]
        public void PrivateChatBetweenTwoRoles()
        {
            using (SecondClient other = NewSecond("pc"))
            {
                BecomeFriends(other);
                GameMsg_C2S_Chat whisper = new GameMsg_C2S_Chat();
                whisper.SetInfo(CommonLogicData.MainPlayerID, (byte)ChatChannel.Private, "hello there", false, false);
                other.Send(whisper);
                Assert.True(Job.RunUntil(() => Heard(ChatChannel.Private, "hello there")));
                Assert.Equal(ChatPrivate2SelfRes.Success, other.WaitFor<GameMsg_S2C_Chat_Private2Self>(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF).m_Res);

                Job.Click(FriendMenu(FriendData.GetFriend(other.Role.RoleID)), "OnPrivateClickEvent");
                ChatUI_Ctrl chat = Job.Shown<ChatUI_Ctrl>(UIFlag.ui_chat);
                try
                {
                    Say(chat, "hi back");
                    GameMsg_S2C_Chat heard = other.WaitFor<GameMsg_S2C_Chat>(GameMsgType.MSG_S2C_CHAT);
                    Assert.Equal(ChatChannel.Private, heard.m_nChannel);
                    Assert.Equal("hi back", heard.m_strText);
                    Assert.True(Job.RunUntil(() => Heard(ChatChannel.Private, "hi back")));

                    // The chat screen's recent-chat tab lists the friend among the role's chat mates.
                    Job.Click(chat, "OnChatMateCheckEvent", true);
                    Assert.True(Job.RunUntil(() => Array.Exists(chat.GetComponentsInChildren<ChatUI_PlayerItem>(), row => row.m_CurFriendInfo != null && row.m_CurFriendInfo.m_nRoleID == other.Role.RoleID)));
                }
                finally
                {
                    UIMgr.CloseUI(chat);
                    UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_friend));
                }
            }
        }

        /// <summary>
        /// The role founds a dance group from the dance group hall and opens the chat from its group
        /// screen: the line goes out on the dance group channel and comes back to the group's
        /// members, the role among them; a role outside the group does not hear it.
        /// </summary>
        [Fact]
        public void DanceGroupChat()
        {
            using (SecondClient other = NewSecond("gc"))
            {
                if (!MyDanceGroupData.HasDanceGroup)
                {
                    UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null);
                    Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall).RequestCreateDanceGroup("Crew" + s_nSecond, "We dance", 1);
                    Assert.True(Job.RunUntil(() => MyDanceGroupData.HasDanceGroup));
                }
                UIMgr.ShowUISync(UIFlag.ui_mydancegroup, null);
                MyDanceGroupUI_Control group = Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
                Job.Click((MyDanceGroupUI_Post)Job.Field(group, "m_Post"), "OnClickChatBtn");
                ChatUI_Ctrl chat = Job.Shown<ChatUI_Ctrl>(UIFlag.ui_chat);
                try
                {
                    Say(chat, "crew line");
                    Assert.True(Job.RunUntil(() => Heard(ChatChannel.DanceGroup, "crew line")));
                    other.Send(new GameMsg_C2S_Chat() { m_nChannel = (byte)ChatChannel.Current, m_strText = "marker" });
                    Assert.Equal("marker", other.WaitFor<GameMsg_S2C_Chat>(GameMsgType.MSG_S2C_CHAT).m_strText);
                }
                finally
                {
                    UIMgr.CloseUI(chat);
                    UIMgr.CloseUI(group);
                }
            }
        }

        /// <summary>
        /// The chat screen's motion window shows the emoticon table in its rows, a page per group:
        /// a small emoticon's row puts its code into the input; the big group's tab turns to its
        /// page, whose row sends the emoticon at once, heard on the channel.
        /// </summary>
        [Fact]
        public void ChatMotion()
        {
            UIMgr.ShowUISync(UIFlag.ui_chat, new ChatWndParam() { m_Channel = ChatChannel.Current });
            ChatUI_Ctrl chat = Job.Shown<ChatUI_Ctrl>(UIFlag.ui_chat);
            try
            {
                Job.Click(chat, "OnSubmitEmotionButton");
                ChatUI_MotionCtrl motions = (ChatUI_MotionCtrl)Job.Field(chat, "chatUI_MotionCtrl");
                Assert.True(Job.RunUntil(() => MotionRow(motions, ChatEmoticonType.Small) != null, 60));
                ChatUI_MotionItem small = MotionRow(motions, ChatEmoticonType.Small);
                ((UIInput)Job.Field(chat, "m_TxtInput")).text = string.Empty;
                Job.Click(small, "OnClick");
                Assert.Equal("#" + Emoticon(small).Key + "#", ((UIInput)Job.Field(chat, "m_TxtInput")).text);

                ChatUI_GroupItem bigTab = Array.Find(motions.GetComponentsInChildren<ChatUI_GroupItem>(), tab => Job.Field(tab, "m_Info") != null
                    && ((CChatEmoticonGroupInfo)Job.Field(tab, "m_Info")).EmoticonType == ChatEmoticonType.Larger);
                Job.Click(bigTab, "OnClick");
                Assert.True(Job.RunUntil(() => MotionRow(motions, ChatEmoticonType.Larger) != null, 60));
                ChatUI_MotionItem big = MotionRow(motions, ChatEmoticonType.Larger);
                Job.Click(big, "OnClick");
                Assert.True(Job.RunUntil(() => Heard(ChatChannel.Current, "#" + Emoticon(big).Key + "#")));
            }
            finally
            {
                UIMgr.CloseUI(chat);
            }
        }

        private static CChatEmoticonInfo Emoticon(ChatUI_MotionItem row)
        {
            return (CChatEmoticonInfo)Job.Field(row, "m_Info");
        }

        private static ChatUI_MotionItem MotionRow(ChatUI_MotionCtrl motions, ChatEmoticonType type)
        {
            foreach (ChatUI_MotionItem row in motions.GetComponentsInChildren<ChatUI_MotionItem>())
            {
                if (Emoticon(row) != null && StaticData.ChatDataMgr.GetEmoticonType(Emoticon(row).Key) == type)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The role puts a friend on its black list from the friend screen: the friend leaves the
        /// friend list, the black list tab shows it online and its whispers are not shown. As the friend still keeps the role, adding it
        /// back makes it a friend without an application; taken off the black list, it loses the
        /// role as a friend too.
        /// </summary>
        [Fact]
        public void BlackList()
        {
            using (SecondClient other = NewSecond("bl"))
            {
                uint otherID = other.Role.RoleID;
                BecomeFriends(other);
                Job.Click(FriendMenu(FriendData.GetFriend(otherID)), "OnForbidClickEvent");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Assert.True(Job.RunUntil(() => FriendData.IsInBlackList(otherID)));
                Assert.False(FriendData.IsInFriendList(otherID));
                Assert.NotEqual(0, FriendData.GetBlackFriend(otherID).m_bRelationType);
                // The black list tab reads the entries' online state from the server.
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_friend), "OnBlackFriendClickEvent", true);
                Assert.True(Job.RunUntil(() => FriendData.GetBlackFriend(otherID).m_strLineName == string.Format(global::GameServer.GameServer.LineNameFormat, 1)));

                GameMsg_C2S_Chat whisper = new GameMsg_C2S_Chat();
                whisper.SetInfo(CommonLogicData.MainPlayerID, (byte)ChatChannel.Private, "let me in", false, false);
                other.Send(whisper);
                other.WaitFor<GameMsg_S2C_Chat_Private2Self>(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF);
                Job.Frames(20);
                Assert.False(Heard(ChatChannel.Private, "let me in"));

                Job.Click(FriendMenu(FriendData.GetBlackFriend(otherID), FriendType.BlackList), "OnAddClickEvent");
                Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(otherID) && !FriendData.IsInBlackList(otherID)));

                Job.Click(FriendMenu(FriendData.GetFriend(otherID)), "OnForbidClickEvent");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Assert.True(Job.RunUntil(() => FriendData.IsInBlackList(otherID)));
                Job.Click(FriendMenu(FriendData.GetBlackFriend(otherID), FriendType.BlackList), "OnDeleteClickEvent");
                Assert.True(Job.RunUntil(() => !FriendData.IsInBlackList(otherID)));
                Assert.Equal(CommonLogicData.MainPlayerID, other.WaitFor<GameMsg_S2C_HasBeenRemovedBlackList>(GameMsgType.MSG_S2C_HasBeenRemovedBlackList).m_nRoleId);
                UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_friend));
            }
        }

        /// <summary>
        /// The recommendation screen lists roles that are not yet friends, never the role itself.
        /// </summary>
        [Fact]
        public void FriendRecommendations()
        {
            using (SecondClient other = NewSecond("rc"))
            {
                FriendRecommendData.m_ListPlayerInfos.Clear();
                UIMgr.ShowUISync(UIFlag.ui_friendrecommend, null);
                FriendRecommendControl recommend = Job.Shown<FriendRecommendControl>(UIFlag.ui_friendrecommend);
                Assert.True(Job.RunUntil(() => FriendRecommendData.m_ListPlayerInfos.Exists(p => p.m_nRoleID == other.Role.RoleID)));
                Assert.DoesNotContain(FriendRecommendData.m_ListPlayerInfos, p => p.m_nRoleID == CommonLogicData.MainPlayerID || FriendData.IsInFriendList(p.m_nRoleID));
                UIMgr.CloseUI(recommend);
            }
        }

        /// <summary>
        /// A system mail with an item: the mail screen shows it and its take button puts the item in
        /// the bag; the mailbox read again holds the mail without attachments; deleted, it leaves
        /// the list.
        /// </summary>
        [Fact]
        public void MailAttachmentTaken()
        {
            const uint item = 31010;
            uint before = CommonLogic.GetAllItemTotalCount(item);
            m_World.Server.SystemMail(CommonLogicData.MainPlayerID, "Gift", "For you", new List<PrideLor.Client.Network.Mail.MailItem>() { new PrideLor.Client.Network.Mail.MailItem() { m_nType = item, m_nCount = 1, m_nValiodTime = -1, m_nState = 1 } });
            UIMgr.ShowUISync(UIFlag.ui_mail, null);
            MailUI_Ctrl mail = Job.Shown<MailUI_Ctrl>(UIFlag.ui_mail);
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Exists(m => m.m_strTitle == "Gift")));
            long mailID = PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Find(m => m.m_strTitle == "Gift").m_nMailID;
            mail.RequestGetMailInfo(mailID);
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.Mail.MailData.GetMail(mailID) != null));
            Job.Frames(5);
            Assert.True(((UIImageButton)Job.Field(mail, "m_GetAdditionalBtn")).gameObject.activeSelf);
            Job.Click(mail, "OnClickGetItemBtn");
            Assert.True(Job.RunUntil(() => !((UIImageButton)Job.Field(mail, "m_GetAdditionalBtn")).gameObject.activeSelf));
            Assert.Equal(before + 1, CommonLogic.GetAllItemTotalCount(item));
            Job.Click(mail, "OnRefreshMailBox");
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Exists(m => m.m_nMailID == mailID && m.m_nHasItem == 0)));

            // The delete is answered with the mailbox, which the screen redraws from.
            Job.Frames(5);
            ((MailUI_ItemList)Job.Field(mail, "m_MailItemList")).MailList.Find(row => row.gameObject.activeSelf && row.MailID == mailID).IsTickMail = true;
            Job.Click(mail, "OnClickDeleteBtn");
            Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
            Assert.True(Job.RunUntil(() => !PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Exists(m => m.m_nMailID == mailID)));
            UIMgr.CloseUI(mail);
        }

        /// <summary>
        /// News published while the role is in the world reaches its message box; the news tab
        /// asks for the contents of its page and shows them in its rows.
        /// </summary>
        [Fact]
        public void MessageBoxNews()
        {
            int count = MsgBoxData.SnsCount;
            m_World.Server.PublishNews("Dance night", "Tonight at nine");
            Assert.True(Job.RunUntil(() => MsgBoxData.SnsCount == count + 1));
            UIMgr.ShowUISync(UIFlag.ui_msgbox);
            MsgBoxUI_Ctrl box = Job.Shown<MsgBoxUI_Ctrl>(UIFlag.ui_msgbox);
            MsgBoxUI_Sns news = (MsgBoxUI_Sns)Job.Field(box, "m_Sns");
            Job.Click(box, "OnClickTabSns", news.gameObject);
            Assert.True(Job.RunUntil(() => Array.Exists(news.GetComponentsInChildren<MsgBoxUI_SnsItem>(), row => ((UILabel)Job.Field(row, "m_txtData")).text == "Tonight at nine")));
            UIMgr.CloseUI(box);
        }

        /// <summary>
        /// The dance group's red envelope screen: the list reads closed (no group red envelope
        /// activity runs), anonymity toggles on the server; a money blessing is refused.
        /// </summary>
        [Fact]
        public void RedEnvelopes()
        {
            if (!MyDanceGroupData.HasDanceGroup)
            {
                UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null);
                Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall).RequestCreateDanceGroup("Envelopes" + s_nSecond, "We dance", 1);
                Assert.True(Job.RunUntil(() => MyDanceGroupData.HasDanceGroup));
            }
            UIMgr.ShowUISync(UIFlag.ui_mydancegroup, null);
            MyDanceGroupUI_Control group = Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
            Job.Click((MyDanceGroupUI_Post)Job.Field(group, "m_Post"), "OnClickRedEnvelope");
            RedEnvelopeUI_Ctrl envelopes = Job.Shown<RedEnvelopeUI_Ctrl>(UIFlag.ui_redenvelope);
            UILabel fail = (UILabel)Job.Field(envelopes, "m_LabelFail");
            Assert.True(Job.RunUntil(() => fail.text == PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_NoOpen")));
            bool anonymous = PrideLor.Client.Logic.RedEnvelope.RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity;
            Job.Click(envelopes, "OnActivateAnonmity");
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.RedEnvelope.RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity != anonymous));
            UIMgr.CloseUI(envelopes);
            UIMgr.CloseUI(group);
        }

        /// <summary>
        /// Red envelopes blessed to another couple from the send screen (opened with the couple's
        /// pair, as the wedding hall's row opens it): each is worth M coins, which the role has not
        /// (payments are never paid), so after the confirmation the blessing is refused for want of
        /// them and the couple gets none.
        /// </summary>
        [Fact]
        public void RedEnvelopesBlessedToACoupleAreRefusedForWantOfMCoins()
        {
            using (SecondClient groom = NewSecond("gr"))
            using (SecondClient bride = NewSecond("br"))
            {
                groom.Send(new GameMsg_C2S_SendCoupleApply() { m_TargetId = bride.Role.RoleID });
                bride.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = bride.WaitFor<GameMsg_S2C_GetCoupleApply>(GameMsgType.MSG_S2C_GetCoupleApply).m_RoleId });
                uint pairID = bride.WaitFor<GameMsg_S2C_AcceptCoupleRequestSuc>(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc).m_PairId;

                UIMgr.ShowUISync(UIFlag.ui_sendredenvelope, pairID);
                SendRedEnvelope_Control send = Job.Shown<SendRedEnvelope_Control>(UIFlag.ui_sendredenvelope);
                Assert.Equal(global::GameServer.RedEnvelopeAnswers.RedEnvelopeValue, PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_nRedEnvelopeValue);
                ((UIInput)Job.Field(send, "m_input")).text = "3";
                Job.Click(send, "OnClickSend");
                TipsBoxControl box = UnityEngine.Object.FindObjectOfType<TipsBoxControl>();
                Assert.Equal((3 * global::GameServer.RedEnvelopeAnswers.RedEnvelopeValue).ToString(), ((UILabel)Job.Field(send, "m_totalMoney")).text);
                Job.Click(box, "OnClickYes");
                Assert.True(Job.RunUntil(() => (box = UnityEngine.Object.FindObjectOfType<TipsBoxControl>()) != null && box.gameObject.activeSelf
                    && ((UILabel)Job.Field(box, "m_TipsLabel")).text == PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Mall_Bill_Cash_Not_Enough")));
                groom.Send(new GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo() { m_PairID = pairID });
                Assert.Equal(0u, groom.WaitFor<GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult>(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult).m_nRedEnvelopeCount);
                Job.Click(box, "OnClickOK");
                Job.Click(send, "OnClickCloseBtn");
                Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_sendredenvelope)));
            }
        }

        /// <summary>
        /// A friend's row in the friend screen opens the friend menu, whose notes option shows the
        /// notes panel; the notes written there and confirmed reach the server with the friend, and
        /// the friend is listed by them.
        /// </summary>
        [Fact]
        public void FriendNotesWrittenFromTheFriendMenu()
        {
            using (SecondClient other = NewSecond("nt"))
            {
                BecomeFriends(other);
                GameMsg_C2S_ReworkFriendNotes saved = null;
                Action<global::GameServer.Session, GameMsgBase> read = (session, msg) => saved = msg as GameMsg_C2S_ReworkFriendNotes ?? saved;
                m_World.Server.RequestReceived += read;
                try
                {
                    UIMgr.ShowUISync(UIFlag.ui_friend);
                    FriendUI_Ctrl friends = Job.Shown<FriendUI_Ctrl>(UIFlag.ui_friend);
                    FriendUI_Item row = null;
                    Assert.True(Job.RunUntil(() => (row = Array.Find(friends.GetComponentsInChildren<FriendUI_Item>(), r => ((UILabel)Job.Field(r, "nameUILabel")).text == other.Role.RoleName)) != null), "no row for the friend");
                    Job.Click(row, "OnClickEvent");
                    FriendUI_OptionList menu = (FriendUI_OptionList)Job.Field(friends, "friendUI_OptionList");
                    Assert.True(menu.gameObject.activeInHierarchy);
                    Job.Click(menu, "OnReworkNotesClickEvent");
                    FriendUI_Notes notes = (FriendUI_Notes)Job.Field(menu, "friendUI_reworkNotes");
                    Assert.True(notes.gameObject.activeInHierarchy, "the notes panel is not shown");
                    ((UIInput)Job.Field(notes, "FriendNotes")).text = "Dance partner";
                    Job.Click(notes, "OnOKClickEvent");
                    Assert.True(Job.RunUntil(() => saved != null), "the notes did not reach the server");
                    Assert.Equal(other.Role.RoleID, saved.m_nSelectRoleID);
                    Assert.Equal("Dance partner", saved.m_strNotes);
                    Assert.False(notes.gameObject.activeSelf);
                    Assert.True(Job.RunUntil(() => Array.Exists(friends.GetComponentsInChildren<FriendUI_Item>(), r => ((UILabel)Job.Field(r, "nameUILabel")).text == "Dance partner")), "the friend is not listed by the notes");
                    UIMgr.CloseUI(friends);
                }
                finally
                {
                    m_World.Server.RequestReceived -= read;
                }
            }
        }

        /// <summary>
        /// A line said on the dance group's channel is there again after a new login: the connection
        /// drops, the disconnect box's button brings back the login screen (the chat is cleared),
        /// and the role logs in with its account: its group's lines come back with the world.
        /// </summary>
        [Fact]
        public void DanceGroupLineRestoredAfterANewLogin()
        {
            if (!MyDanceGroupData.HasDanceGroup)
            {
                UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null);
                Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall).RequestCreateDanceGroup("Crew" + (++s_nSecond), "We dance", 1);
                Assert.True(Job.RunUntil(() => MyDanceGroupData.HasDanceGroup));
            }
            UIMgr.ShowUISync(UIFlag.ui_mydancegroup, null);
            MyDanceGroupUI_Control group = Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
            Job.Click((MyDanceGroupUI_Post)Job.Field(group, "m_Post"), "OnClickChatBtn");
            ChatUI_Ctrl chat = Job.Shown<ChatUI_Ctrl>(UIFlag.ui_chat);
            string line = "kept line " + Environment.TickCount;
            Say(chat, line);
            Assert.True(Job.RunUntil(() => Heard(ChatChannel.DanceGroup, line)));
            UIMgr.CloseUI(chat);
            UIMgr.CloseUI(group);

            m_World.Server.Sessions.Find(s => s.m_Account != null && s.m_Account.m_strName == m_World.Account).Close();
            GameExitControl exit = UnityEngine.Object.FindObjectOfType<GameExitControl>();
            Assert.True(Job.RunUntil(() => ((GameObject)Job.Field(exit, "m_HideObject")).activeSelf));
            Job.Click(exit, "OnYesClickEvent");
            OwnLoginControl own = Job.Shown<OwnLoginControl>(UIFlag.ui_ownlogin, 900);
            Assert.False(Heard(ChatChannel.DanceGroup, line));
            ((UIInput)Job.Field(own, "m_InputAccount")).text = m_World.Account;
            ((UIInput)Job.Field(own, "m_InputPwd")).text = "secret1";
            Job.Click(own, "OnLoginBtnClick");
            Assert.True(Job.RunUntil(() => Heard(ChatChannel.DanceGroup, line), 900), "the group's line was not restored");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_signin), 900));
            if (UIMgr.IsUIShowing(UIFlag.ui_signin))
            {
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_signin), "OnClickCloseBtn");
            }
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900));
        }
    }
}
