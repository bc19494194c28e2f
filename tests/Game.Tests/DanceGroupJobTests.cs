using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The dance group jobs from the world: the hall, joining, members and their management, each
    /// step the handler that the screen's button calls, with second roles on their own connections
    /// as the other members.
    /// </summary>
    [Collection("Engine")]
    public class DanceGroupJobTests : IClassFixture<WorldFixture>
    {
        public DanceGroupJobTests(WorldFixture world)
        {
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            world.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_dancegrouphall));
            LeaveGroup();
        }

        internal static SecondClient Second(string name)
        {
            string account = name + Environment.TickCount;
            return new SecondClient(account, account);
        }

        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The tips box once it shows the text (the test fails when it does not).
        /// </summary>
        internal static void TipShown(string text)
        {
            Assert.True(Job.RunUntil(() => Box != null && Box.gameObject.activeSelf && ((UILabel)Job.Field(Box, "m_TipsLabel")).text == text),
                "no tip " + text + (Box != null ? ", shown: " + ((UILabel)Job.Field(Box, "m_TipsLabel")).text : string.Empty));
        }

        internal static DanceGroupHallUI_Control Hall()
        {
            // A hall that an earlier step left open (over the world, which it hides) goes back first.
            if (UIMgr.IsUIShowing(UIFlag.ui_dancegrouphall))
            {
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_dancegrouphall), "OnClickBackBtn");
            }
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)), "not in the world");
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_world), "ClickDanceGroupHall");
            return Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall);
        }

        /// <summary>
        /// The hall showing the groups whose name holds the text, as its search by name finds them.
        /// </summary>
        internal static DanceGroupHallUI_Control Search(string text)
        {
            // The hall's own first page comes first (a search sent before it would be added to it);
            // the search's answer then fills the list anew (a row found before it shows the first page).
            bool listed = false;
            bool found = false;
            NetMsgObserver heard = new NetMsgObserver();
            heard.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendDanceGroupInfoList, msg => listed = true);
            heard.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult, msg => found = true);
            heard.Enable();
            try
            {
                DanceGroupHallUI_Control hall = Hall();
                Assert.True(Job.RunUntil(() => listed), "the hall's first page did not come");
                Job.Click(hall, "OnClickFindByName");
                ((UIInput)Job.Field(hall, "m_DanceGroupInput")).text = text;
                Job.Click(hall, "OnClickFindBtn");
                Assert.True(Job.RunUntil(() => found), "the search was not answered");
                return hall;
            }
            finally
            {
                heard.Disable();
                heard.ClearNetMsgProcessor();
            }
        }

        /// <summary>
        /// The role founds a group of that name in the hall's create panel, with the panel's second
        /// emblem.
        /// </summary>
        internal static void Found(string name)
        {
            DanceGroupHallUI_Control hall = Hall();
            Job.Click(hall, "OnClickCreateBtn");
            DanceGroupHallUI_Create create = (DanceGroupHallUI_Create)Job.Field(hall, "m_CreateUI");
            ((UIInput)Job.Field(create, "m_DanceGroupName")).text = name;
            DanceGroupHallUI_LogoItem emblem = null;
            Assert.True(Job.RunUntil(() => (emblem = Array.Find(create.GetComponentsInChildren<DanceGroupHallUI_LogoItem>(), e => e.m_LogoId == 2)) != null), "no second emblem");
            emblem.gameObject.SendMessage("OnClick");
            Job.Click(create, "OnClickCreateBtn");
            Assert.True(Job.RunUntil(() => MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo.m_strGroupName == name), "the group was not founded");
            // The result comes after the group: the hall shows its tip before it closes.
            TipShown(SystemTips.GetTipsContent("DanceGroup_CreateDanceGroupRes_0"));
            Job.Click(hall, "OnClickBackBtn");
        }

        /// <summary>
        /// My group's window, opened from the hall's button.
        /// </summary>
        internal static MyDanceGroupUI_Control MyGroup()
        {
            Job.Click(Hall(), "OnClickMyGroupBtn");
            return Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
        }

        /// <summary>
        /// The role leaves the group it is alone in (or a member of) from the info page's quit button.
        /// </summary>
        internal static void LeaveGroup()
        {
            if (!MyDanceGroupData.HasDanceGroup)
            {
                return;
            }
            MyDanceGroupUI_Control my = MyGroup();
            Job.Click(my, "OnClickInfoBtn", true);
            Job.Click((MyDanceGroupUI_Infomation)Job.Field(my, "m_Infomation"), "OnClickQuitBtn");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => !MyDanceGroupData.HasDanceGroup), "the role did not leave its group");
            TipsBoxControl.HideAllTipsBox();
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// A second role leads a group of its own.
        /// </summary>
        private static uint SecondFounds(SecondClient second, string name)
        {
            second.Send(new GameMsg_C2S_CreateDanceGroup() { m_strGroupName = name, m_GroupIntro = string.Empty });
            return second.WaitFor<GameMsg_S2C_EnterDanceGroupSuccess>(GameMsgType.MSG_S2C_EnterDanceGroupSuccess).m_nGroupID;
        }

        /// <summary>
        /// The rows of a list that show a member.
        /// </summary>
        internal static T Row<T>(Func<T, bool> shows) where T : MonoBehaviour
        {
            T row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), r => r.gameObject.activeInHierarchy && shows(r))) != null), "no " + typeof(T).Name);
            return row;
        }

        /// <summary>
        /// The role back in the world once the switch there is over (the world its main screen
        /// again: the switch's last step, which closes the screens opened before it).
        /// </summary>
        internal static void BackInTheWorld(string failure)
        {
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && UIMgr.MainUI == UIFlag.ui_world, 1500), failure);
        }

        [Fact]
        public void FoundAGroupAndFindItByName()
        {
            string name = "Stars" + Environment.TickCount;
            Found(name);
            TipsBoxControl.HideAllTipsBox();
            DanceGroupHallUI_Control hall = Search(name.Substring(2));
            DanceGroupHallUI_DanceGroupItem row = Row<DanceGroupHallUI_DanceGroupItem>(r => r.m_DanceGroupInfo != null && r.m_DanceGroupInfo.m_strGroupName == name);
            Assert.Equal(MyDanceGroupData.m_MyGroupId, row.m_DanceGroupInfo.m_nGroupID);
            Assert.Equal(2, row.m_DanceGroupInfo.m_nGroupLogoID);
            Assert.True(DanceGroupHallData.GetDanceGroupList().TrueForAll(g => g.m_strGroupName.Contains(name.Substring(2))));
            Job.Click(hall, "OnClickBackBtn");
            LeaveGroup();
        }

        /// <summary>
        /// The role applies to a second role's group from its row in the hall, takes it back,
        /// applies again and is let in by the second role, the group's leader.
        /// </summary>
        [Fact]
        public void ApplyFromTheHallCancelAndBeLetIn()
        {
            using (SecondClient leader = Second("Lead"))
            {
                string name = "Lead" + Environment.TickCount;
                uint groupID = SecondFounds(leader, name);
                DanceGroupHallUI_Control hall = Search(name);
                DanceGroupHallUI_DanceGroupItem row = Row<DanceGroupHallUI_DanceGroupItem>(r => r.m_DanceGroupInfo != null && r.m_DanceGroupInfo.m_nGroupID == groupID);
                Job.Click(hall, "OnClickDanceGroupItem", row.gameObject);
                hall.RequestJoinIn();
                Assert.Equal(CommonLogicData.MainPlayerID, leader.WaitFor<GameMsg_S2C_NotifyRequestEnterDanceGroup>(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup).m_ApplyInfo.m_nRoleID);
                Assert.True(Job.RunUntil(() => row.m_DanceGroupInfo.m_bHaveRequest), "the row does not show the application");

                hall.RequestCancelJoinIn();
                Assert.Equal(CommonLogicData.MainPlayerID, leader.WaitFor<GameMsg_S2C_NotifyRemoveRequestEnter>(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter).m_nRoleID);
                Assert.True(Job.RunUntil(() => !row.m_DanceGroupInfo.m_bHaveRequest), "the row still shows the application");

                hall.RequestJoinIn();
                leader.WaitFor<GameMsg_S2C_NotifyRequestEnterDanceGroup>(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup);
                leader.Send(new GameMsg_C2S_ReplyRequestEnterDanceGroup() { m_nRoleID = CommonLogicData.MainPlayerID, m_bAllow = true });
                Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyGroupId == groupID && MyDanceGroupData.GetMemberCount() == 2), "the role was not let in");
                Assert.Equal((byte)PositionLev.JuniorMem, MyDanceGroupData.m_MyPosition);
                Job.Click(hall, "OnClickBackBtn");
                LeaveGroup();
                Assert.Equal(CommonLogicData.MainPlayerID, leader.WaitFor<GameMsg_S2C_RemoveDanceGroupMember>(GameMsgType.MSG_S2C_RemoveDanceGroupMember).m_nListRoleIDs[0]);
            }
        }

        /// <summary>
        /// A member of a second role's group invites the role; the role accepts from its message box.
        /// </summary>
        [Fact]
        public void AcceptAnInvitation()
        {
            using (SecondClient leader = Second("Invi"))
            {
                JoinByInvitation(leader, "Invi" + Environment.TickCount);
                LeaveGroup();
            }
        }

        /// <summary>
        /// In an amusement room the role opens its group from the personal board and clicks big
        /// mama: refused with the tip; when another member then beats big mama's stage, the new
        /// stage told to the group does not take the role into big mama.
        /// </summary>
        [Fact]
        public void BigMamaRefusedInARoomIsNotEnteredOnTheNextStage()
        {
            using (SecondClient leader = Second("Mama"))
            {
                JoinByInvitation(leader, "Mama" + Environment.TickCount);
                AmusementUI_Control room = AmusementJobTests.CreateRoom();
                PersonalBoard_BoardControl board = UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>();
                Job.Click(board, "OnClickShowBtn");
                Job.Click(board, "OnCheckDanceGroup", true);
                Job.Click(Row<PersonalBoard_DanceGroupInfo>(i => true), "OnClickDanceGroupBtn");
                MyDanceGroupUI_Control my = Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
                Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickActivityBtn");
                Job.Click(Row<MyDanceGroupUI_ActivityItem>(r => (DanceGroupActivityType)Job.Field(r, "m_ActivityType") == DanceGroupActivityType.BigMama), "OnClickItem");
                TipShown(SystemTips.GetTipsContent("BigMama_InAmuse"));
                TipsBoxControl.HideAllTipsBox();

                bool told = false;
                NetMsgObserver heard = new NetMsgObserver();
                heard.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, msg => told = true);
                heard.Enable();
                leader.Send(new GameMsg_C2S_RequestFightBigMama());
                leader.Send(new GameMsg_C2S_ReportRoundMark() { m_nRound = 1, m_nMark = 1000 });
                leader.Send(new GameMsg_C2S_EndRoom());
                Assert.True(Job.RunUntil(() => told), "the new stage was not told");
                heard.Disable();
                heard.ClearNetMsgProcessor();
                Job.Frames(5);
                Assert.False(SceneSwitchMgr.IsSwitching || UIMgr.IsUIShowing(UIFlag.ui_dancegroupbigmama), "the role was taken into big mama");
                UIMgr.CloseUI(my);
                AmusementJobTests.Leave((AmusementUI_Control)UIMgr.GetUIWnd(UIFlag.ui_amusementroom));
                LeaveGroup();
            }
        }

        /// <summary>
        /// The role joins the group a second role founds, by its invitation accepted from the
        /// message box.
        /// </summary>
        private static void JoinByInvitation(SecondClient leader, string name)
        {
            uint groupID = SecondFounds(leader, name);
            leader.Send(new GameMsg_C2S_InviteDanceGroupMember() { m_nInviteeRoleID = CommonLogicData.MainPlayerID });
            Assert.Equal(0, leader.WaitFor<GameMsg_S2C_InviteDanceGroupMemberResult>(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult).m_nError);
            OpenNotice("ShowBeInvitedNotice");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyGroupId == groupID), "the role did not join");
            leader.WaitFor<GameMsg_S2C_AddDanceGroupMember>(GameMsgType.MSG_S2C_AddDanceGroupMember);
        }

        /// <summary>
        /// The message box's latest notice of the kind, opened as its line is clicked.
        /// </summary>
        private static void OpenNotice(string function)
        {
            MsgBoxInfo entry = null;
            Assert.True(Job.RunUntil(() => (entry = MsgBoxData.ListMsg.FindLast(m => m.m_FunctionName == function)) != null), "no " + function + " came");
            MsgBoxData.RemoveMsg(entry);
            entry.m_Target.SendMessage(entry.m_FunctionName, entry.m_WndData);
        }

        /// <summary>
        /// The role, a newcomer of a second role's group, is welcomed in the group's ceremony: the
        /// message box's notice of the ceremony opening takes it to the group's square; seated as a
        /// rookie, it writes its introduction in the panel the square offers; the ceremony starts,
        /// the leader praises it, and it leaves the ceremony, which ends, for the world.
        /// </summary>
        [Fact]
        public void BeWelcomedAsARookieInTheGroupsCeremony()
        {
            using (SecondClient leader = Second("Cere"))
            {
                JoinByInvitation(leader, "Cere" + Environment.TickCount);
                leader.Send(new GameMsg_C2S_RequestApplyCeremony());
                Assert.Equal(0, leader.WaitFor<GameMsg_S2C_RequestApplyCeremonyRes>(GameMsgType.MSG_S2C_RequestApplyCeremonyRes).m_nErrorType);
                OpenNotice("ShowCeremonyNotice");
                TipShown(SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine"));
                Job.Click(Box, "OnClickYes");
                DanceGroup_CeremonyRoomWnd square = Job.Shown<DanceGroup_CeremonyRoomWnd>(UIFlag.ui_dancegroupceremonyroom, 1500);
                Assert.Equal((byte)ECeremonyPlayerType.Type_Guest, DanceGroupCeremonyData.m_MeInfo.m_nPlayerType);
                Assert.Contains(DanceGroupCeremonyData.m_ListNewMember, m => m.m_nPlayerID == CommonLogicData.MainPlayerID);
                Assert.Equal(CommonLogicData.MainPlayerID, leader.WaitFor<GameMsg_S2C_OtherPlayerEnterCeremony>(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony).m_PlayerInfo.m_nPlayerID);

                leader.Send(new GameMsg_C2S_SetCeremonyRookie() { m_nRoleId = CommonLogicData.MainPlayerID, m_nRookieIndex = 2 });
                Assert.Equal(0, leader.WaitFor<GameMsg_S2C_SetCeremonyRookieRes>(GameMsgType.MSG_S2C_SetCeremonyRookieRes).m_nErrorType);
                TipShown(SystemTips.GetTipsContent("Ceremony_SetAsRookie"));
                Job.Click(Box, "OnClickYes");
                DacneGroup_CeremonyIntruduction introduction = (DacneGroup_CeremonyIntruduction)Job.Field(square, "m_Intruduction");
                Assert.True(introduction.gameObject.activeSelf);
                ((UIInput)Job.Field(introduction, "m_InputIntruduction")).text = "Hello, dancers";
                Job.Click(introduction, "OnClickSaveBtn");
                TipShown(SystemTips.GetTipsContent("Ceremony_IntruductionRes_0"));
                Assert.False(introduction.gameObject.activeSelf);

                leader.Send(new GameMsg_C2S_RequestStartCeremony());
                DanceGroup_CeremonyWnd ceremony = Job.Shown<DanceGroup_CeremonyWnd>(UIFlag.ui_dancegroupceremony, 1500);
                Assert.Equal("Hello, dancers", DanceGroupCeremonyData.GetRookieInfoByIndex(2).m_strIntruduction);
                leader.WaitFor<GameMsg_S2C_StartCeremonyRes>(GameMsgType.MSG_S2C_StartCeremonyRes);
                leader.Send(new GameMsg_C2S_RequestPraiseRookie() { m_nRookieIndex = 2, m_nRoleID = CommonLogicData.MainPlayerID, m_nCount = 1 });
                Assert.Equal(0, leader.WaitFor<GameMsg_S2C_RequestPraiseRookieRes>(GameMsgType.MSG_S2C_RequestPraiseRookieRes).m_nErrorType);
                leader.Send(new GameMsg_C2S_RequestQuitCeremony());
                leader.WaitFor<GameMsg_S2C_QuitCeremonyRes>(GameMsgType.MSG_S2C_QuitCeremonyRes);

                TipsBoxControl.HideAllTipsBox();
                Job.Click(ceremony, "OnClickBackBtn");
                TipShown(SystemTips.GetTipsContent("Ceremony_QuitCeremony"));
                Job.Click(Box, "OnClickYes");
                BackInTheWorld("the role is still in the ceremony");
                Assert.True(Job.RunUntil(() => DanceGroupCeremonyData.m_nMyGroupCeremonyState == CeremonyState.CeremonyState_NoOpen), "the ceremony did not end");
                LeaveGroup();
            }
        }

        /// <summary>
        /// A new role binds the role's invitation code; the recruit window (whose request no window
        /// of this version sends: its place is the welfare window, which has no class) opens on the
        /// role's invitation info, and the reward of one bound role is taken from its reward list.
        /// </summary>
        [Fact]
        public void RecruitARoleAndTakeTheReward()
        {
            using (SecondClient friend = Second("Friend"))
            {
                friend.Send(new GameMsg_C2S_BindInvitationCode() { m_strInvitationCode = "R" + CommonLogicData.MainPlayerID });
                friend.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_BindInvitationCodeSuc);
                NetworkMgr.SendMsg(new GameMsg_C2S_GetInvitationInviterInfo());
                RecruitUI_Ctrl recruit = Job.Shown<RecruitUI_Ctrl>(UIFlag.ui_recruit);
                Assert.Equal("R" + CommonLogicData.MainPlayerID, ((UILabel)Job.Field(recruit, "m_InvitationCodeLabel")).text);
                Assert.Equal("1", ((UILabel)Job.Field(recruit, "m_InvitationPeopleLabel")).text);
                Job.Click(recruit, "OnAccumulateClickEvent");
                RecruitUI_RewardItem row = Row<RecruitUI_RewardItem>(r => r.CurrentRewardInfo != null && r.CurrentRewardInfo.m_nLevel == 1);
                Assert.True(((UIImageButton)Job.Field(row, "m_RewardBtn")).isEnabled);
                Assert.Equal((byte)0, Row<RecruitUI_RewardItem>(r => r.CurrentRewardInfo != null && r.CurrentRewardInfo.m_nLevel == 2).CurrentRewardInfo.m_nReceivedFlag);
                uint packs = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50001);
                Job.Click(row, "OnRewardClickEvent");
                Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50001) == packs + 1), "no reward");
                // The reward's answer comes after its item.
                Assert.True(Job.RunUntil(() => row.CurrentRewardInfo.m_nReceivedFlag == (byte)RecruitRewardFlag.UnReward), "the reward is not marked taken");
                Job.Click(recruit, "OnCloseClickEvent");
            }
        }

        /// <summary>
        /// In the group's square the role walks with the square screen's joystick: the leader, in the
        /// square since applying for the ceremony, hears the walk.
        /// </summary>
        [Fact]
        public void AWalkInTheCeremonySquareReachesTheLeader()
        {
            using (SecondClient leader = Second("Walk"))
            {
                JoinByInvitation(leader, "Walk" + Environment.TickCount);
                leader.Send(new GameMsg_C2S_RequestApplyCeremony());
                Assert.Equal(0, leader.WaitFor<GameMsg_S2C_RequestApplyCeremonyRes>(GameMsgType.MSG_S2C_RequestApplyCeremonyRes).m_nErrorType);
                OpenNotice("ShowCeremonyNotice");
                TipShown(SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine"));
                Job.Click(Box, "OnClickYes");
                DanceGroup_CeremonyRoomWnd square = Job.Shown<DanceGroup_CeremonyRoomWnd>(UIFlag.ui_dancegroupceremonyroom, 1500);
                PlayerMoveController walker = null;
                Assert.True(Job.RunUntil(() => (walker = CommonLogicData.MainPlayer.GetComponent<PlayerMoveController>()) != null && JoystickControl.Singletion != null), "no joystick");
                UICamera.lastTouchPosition = new Vector2(400, 0);
                JoystickControl.Singletion.gameObject.SendMessage("OnPress", true);
                Assert.True(Job.RunUntil(() => (Vector3)Job.Field(walker, "m_MoveDirection") != Vector3.zero), "the walk was not sent");
                JoystickControl.Singletion.gameObject.SendMessage("OnPress", false);
                GameMsg_S2C_PlayerMoveTo walk;
                while ((walk = leader.WaitFor<GameMsg_S2C_PlayerMoveTo>(GameMsgType.MSG_S2C_PlayerMoveTo)).m_fDirectionX == 0 && walk.m_fDirectionZ == 0)
                {
                }
                Assert.Equal(CommonLogicData.MainPlayerID, walk.m_nRoleID);
                Assert.Equal((byte)SceneMove.CeremonyOut, walk.m_nSceneID);

                Job.Click(square, "OnClickBackBtn");
                TipShown(SystemTips.GetTipsContent("Ceremony_LeaveRoom"));
                Job.Click(Box, "OnClickYes");
                BackInTheWorld("the role is still in the square");
                LeaveGroup();
            }
        }
    }

    /// <summary>
    /// The management of a group the role leads (founded once for the class), each step the handler
    /// that the screen's button calls; the second roles leave again at each job's end.
    /// </summary>
    [Collection("Engine")]
    public class DanceGroupManageJobTests : IClassFixture<WorldFixture>
    {
        public DanceGroupManageJobTests(WorldFixture world)
        {
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            world.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_dancegrouphall));
            if (!MyDanceGroupData.HasDanceGroup)
            {
                DanceGroupJobTests.Found("Lead" + Environment.TickCount);
                TipShown(SystemTips.GetTipsContent("DanceGroup_CreateDanceGroupRes_0"));
            }
        }

        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        private static void TipShown(string text)
        {
            DanceGroupJobTests.TipShown(text);
            TipsBoxControl.HideAllTipsBox();
        }

        private static MyDanceGroupUI_Control MyGroup()
        {
            return DanceGroupJobTests.MyGroup();
        }

        private static T Row<T>(Func<T, bool> shows) where T : MonoBehaviour
        {
            return DanceGroupJobTests.Row(shows);
        }

        /// <summary>
        /// A second role applies to the role's group and the role allows it on the manage page.
        /// </summary>
        private static void Admit(MyDanceGroupUI_Control my, SecondClient second)
        {
            second.Send(new GameMsg_C2S_RequestEnterDanceGroup() { m_nGroupID = MyDanceGroupData.m_MyGroupId });
            Assert.True(Job.RunUntil(() => MyDanceGroupData.m_ApplyMemberMap.ContainsKey(second.Role.RoleID)), "no application came");
            MyDanceGroupUI_Manage manage = (MyDanceGroupUI_Manage)Job.Field(my, "m_Manage");
            Job.Click(my, "OnClickManageBtn", true);
            Job.Click(manage, "OnClickApplicationBtn", true);
            MyDanceGroupUI_Manage_Application applications = (MyDanceGroupUI_Manage_Application)Job.Field(manage, "m_Application");
            MyDanceGroupUI_Manage_ApplyItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(UnityEngine.Object.FindObjectsOfType<MyDanceGroupUI_Manage_ApplyItem>(),
                r => r.gameObject.activeInHierarchy && r.m_ApplyInfo != null && r.m_ApplyInfo.m_nRoleID == second.Role.RoleID)) != null), "no row for the application");
            Job.Click(applications, "OnClickApplyItem", row.gameObject);
            Job.Click(applications, "OnClickAgreeBtn");
            second.WaitFor<GameMsg_S2C_EnterDanceGroupSuccess>(GameMsgType.MSG_S2C_EnterDanceGroupSuccess);
            Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberInfoByID(second.Role.RoleID) != null), "the member did not come");
            Assert.False(MyDanceGroupData.m_ApplyMemberMap.ContainsKey(second.Role.RoleID));
        }

        /// <summary>
        /// The leader lets an applicant in on the manage page; the members page shows both.
        /// </summary>
        [Fact]
        public void TheLeaderLetsAnApplicantIn()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Appl"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                Job.Click(my, "OnClickMemberBtn", true);
                Row<MyDanceGroupUI_MemberItem>(r => r.m_MemberInfo != null && r.m_MemberInfo.m_nRoleId == second.Role.RoleID);
                Row<MyDanceGroupUI_MemberItem>(r => r.m_MemberInfo != null && r.m_MemberInfo.m_nRoleId == CommonLogicData.MainPlayerID);
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member did not leave");
                UIMgr.CloseUI(my);
            }
        }

        /// <summary>
        /// The leader kicks a member out from the manage page's member list; the member is told.
        /// </summary>
        [Fact]
        public void KickAMemberOut()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Kick"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                MyDanceGroupUI_Manage manage = (MyDanceGroupUI_Manage)Job.Field(my, "m_Manage");
                Job.Click(manage, "OnClickMemberConBtn", true);
                MyDanceGroupUI_Manage_MemberControl members = (MyDanceGroupUI_Manage_MemberControl)Job.Field(manage, "m_MemberControl");
                MyDanceGroupUI_Manage_MemberItem row = Row<MyDanceGroupUI_Manage_MemberItem>(r => r.m_MemberInfo != null && r.m_MemberInfo.m_nRoleId == second.Role.RoleID);
                Job.Click(members, "OnClickMemberItem", row.gameObject);
                Job.Click(members, "OnClickKickBtn");
                Job.Click((MyDanceGroupUI_KickOut)Job.Field(members, "m_KickOut"), "OnClickConfirmBtn");
                second.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_KickedOutDanceGroup);
                TipShown(SystemTips.GetTipsContent("DanceGroup_KickOutRes_0"));
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member is still listed");
                UIMgr.CloseUI(my);
            }
        }

        private static MyDanceGroupUI_Manage Manage(MyDanceGroupUI_Control my, string tab)
        {
            MyDanceGroupUI_Manage manage = (MyDanceGroupUI_Manage)Job.Field(my, "m_Manage");
            Job.Click(my, "OnClickManageBtn", true);
            Job.Click(manage, tab, true);
            return manage;
        }

        /// <summary>
        /// The leader writes the announcement and the profile, names the leader's position and
        /// renames the group on the manage page; each is the group's as the result comes.
        /// </summary>
        [Fact]
        public void TheLeaderEditsTheGroup()
        {
            MyDanceGroupUI_Control my = MyGroup();
            MyDanceGroupUI_Manage manage = Manage(my, "OnClickBriefingBtn");
            MyDanceGroupUI_Manage_Briefing briefing = (MyDanceGroupUI_Manage_Briefing)Job.Field(manage, "m_Briefing");
            ((UIInput)Job.Field(briefing, "m_InputBriefing")).text = "Practice at eight";
            Job.Click(briefing, "OnClickChangeBtn");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ChangeBriefRes_0"));
            Assert.Equal("Practice at eight", MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement);

            Job.Click(manage, "OnClickChangeInfoBtn", true);
            MyDanceGroupUI_Manage_ChangeInfo info = (MyDanceGroupUI_Manage_ChangeInfo)Job.Field(manage, "m_ChangeInfo");
            ((UIInput)Job.Field(info, "m_GroupIntro")).text = "We dance";
            Job.Click(info, "OnClickChangeIntro");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ChangeIntroRes_0"));
            Assert.Equal("We dance", MyDanceGroupData.m_MyGroupInfo.m_strProfile);

            ((UIInput)Job.Field(info, "m_NewTitle")).text = "Captain";
            Job.Click(info, "OnClickChangePosTitle");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ChangePosTitleRes_0"));
            Assert.Equal("Captain", MyDanceGroupData.GetPositionTitle((byte)PositionLev.Leader));

            string name = "Renamed" + Environment.TickCount;
            ((UIInput)Job.Field(info, "m_ChangeName")).text = name;
            Job.Click(info, "OnClickChangeName");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_0"));
            Assert.Equal(name, MyDanceGroupData.m_MyGroupInfo.m_strGroupName);
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// The leader gives the group its resource items from the info page and raises the group a
        /// level with them; the records page tells both.
        /// </summary>
        [Fact]
        public void ContributeUpgradeAndReadTheRecords()
        {
            MyDanceGroupUI_Control my = MyGroup();
            Job.Click(my, "OnClickInfoBtn", true);
            MyDanceGroupUI_Infomation info = (MyDanceGroupUI_Infomation)Job.Field(my, "m_Infomation");
            Job.Click(info, "OnClickContributeBtn");
            Job.Click((MyDanceGroupUI_Contribute)Job.Field(my, "m_Contribute"), "OnClickContributeBtn");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ContributeRes_0"));
            Assert.True(MyDanceGroupData.m_MyGroupInfo.m_nResA > 0 && MyDanceGroupData.m_MyGroupInfo.m_nResA == MyDanceGroupData.m_MyContribution / 3);
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31012));

            Job.Click(info, "OnClickUpgradeBtn");
            MyDanceGroupUI_Upgrade upgrade = (MyDanceGroupUI_Upgrade)Job.Field(my, "m_Upgrade");
            Assert.True(((UIImageButton)Job.Field(upgrade, "m_UpgradeBtn")).isEnabled);
            Job.Click(upgrade, "OnClickUpgradeBtn");
            TipShown(SystemTips.GetTipsContent("DanceGroup_UpgradeRes_0"));
            Assert.Equal(2, MyDanceGroupData.m_MyGroupInfo.m_nLevel);

            Manage(my, "OnClickRecordBtn");
            Row<MyDanceGroupUI_RecordItem>(r => ((UILabel)Job.Field(r, "m_des")).text == "The group rose to level 2");
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// The leader makes a member an operator, then hands the group to that member.
        /// </summary>
        [Fact]
        public void PromoteAMemberAndHandTheGroupOn()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Next"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                MyDanceGroupUI_Manage manage = Manage(my, "OnClickMemberConBtn");
                MyDanceGroupUI_Manage_MemberControl members = (MyDanceGroupUI_Manage_MemberControl)Job.Field(manage, "m_MemberControl");
                Job.Click(members, "OnClickMemberItem", Row<MyDanceGroupUI_Manage_MemberItem>(r => r.m_MemberInfo != null && r.m_MemberInfo.m_nRoleId == second.Role.RoleID).gameObject);
                Job.Click(members, "OnClickChangeBtn");
                MyDanceGroupUI_ChangePos changePos = (MyDanceGroupUI_ChangePos)Job.Field(members, "m_ChangePos");
                Job.Click(changePos, "OnClickPosIten", Row<MyDanceGroupUI_ChangePosItem>(r => r.m_Position == (byte)PositionLev.Operater).gameObject);
                Job.Click(changePos, "OnClickConfirmBtn");
                TipShown(SystemTips.GetTipsContent("DanceGroup_ChangePosRes_0"));
                Assert.Equal((byte)PositionLev.Operater, MyDanceGroupData.GetMemberInfoByID(second.Role.RoleID).m_nPosition);

                Job.Click(manage, "OnClickChangeLeaderBtn", true);
                MyDanceGroupUI_Manage_ChangeLeader leader = (MyDanceGroupUI_Manage_ChangeLeader)Job.Field(manage, "m_ChangeLeader");
                Job.Click(leader, "OnClickMemberItem", Row<MyDanceGroupUI_Manage_ChangeLeaderItem>(r => r.m_MemInfo != null && r.m_MemInfo.m_nRoleId == second.Role.RoleID).gameObject);
                Job.Click(leader, "OnClickChangeBtn");
                Job.Click(Box, "OnClickYes");
                TipShown(SystemTips.GetTipsContent("DanceGroup_ChangeLeaderRes_0"));
                Assert.Equal(second.Role.RoleID, MyDanceGroupData.m_MyGroupInfo.m_nLeaderRoleID);
                Assert.Equal((byte)PositionLev.JuniorMem, MyDanceGroupData.m_MyPosition);
                UIMgr.CloseUI(my);
                second.Send(new GameMsg_C2S_ChangeDanceGroupLeader() { m_nNewLeaderID = CommonLogicData.MainPlayerID });
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyPosition == (byte)PositionLev.Leader && MyDanceGroupData.GetMemberCount() == 1), "the group did not come back");
            }
        }

        /// <summary>
        /// The leader changes the group's emblem on the change-info page: the emblem panel lists the
        /// emblems and their effects (the effect table's); a locked effect is unlocked for the
        /// group's resources (a member's contribution), the two are confirmed and saved for their
        /// cost, and the group has them.
        /// </summary>
        [Fact]
        public void ChangeTheGroupsEmblem()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Embl"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                MyDanceGroupInfo group = MyDanceGroupData.m_MyGroupInfo;
                uint resources = group.m_nResA;
                second.Send(new GameMsg_C2S_RequestContribute() { m_nResACount = 3, m_nResBCount = 3, m_nResCCount = 3 });
                Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyGroupInfo.m_nResA == resources + 3), "no contribution");
                resources += 3;
                ushort badge = group.m_nBadge;
                TipsBoxControl.HideAllTipsBox();

                MyDanceGroupUI_Manage_ChangeInfo changeInfo = (MyDanceGroupUI_Manage_ChangeInfo)Job.Field(Manage(my, "OnClickChangeInfoBtn"), "m_ChangeInfo");
                Job.Click(changeInfo, "OnClickLogo");
                MyDanceGroupUI_ChangeTuanhui emblems = (MyDanceGroupUI_ChangeTuanhui)Job.Field(my, "m_ChangeTuanhui");
                // Another emblem of the group's level, changing to which costs one of each resource.
                MyDanceGroupUI_ChangeTuanhuiItem emblem = Row<MyDanceGroupUI_ChangeTuanhuiItem>(r => r.TuanhuiBaseInfo is CTuanhuiBadgeInfo && r.m_nId != badge
                    && ((CTuanhuiBadgeInfo)r.TuanhuiBaseInfo).m_nUnlockLevel <= group.m_nLevel && r.TuanhuiBaseInfo.nParam4 == 1);
                Job.Click(emblems, "OnChooseTuanhui", emblem.gameObject);
                Assert.Equal(emblem.m_nId, emblems.m_newBadgeId);

                Job.Click(emblems, "OnClickEffectBtn", true);
                // A locked effect that unlocks and is changed to for one of each.
                MyDanceGroupUI_ChangeTuanhuiItem effect = Row<MyDanceGroupUI_ChangeTuanhuiItem>(r => r.TuanhuiBaseInfo is CTuanhuiEffectInfo
                    && MyDanceGroupData.m_effectLockStateList[r.m_nId] && r.TuanhuiBaseInfo.nParam1 == 1 && r.TuanhuiBaseInfo.nParam4 == 1);
                ushort effectID = effect.m_nId;
                Job.Click(emblems, "OnChooseTuanhui", effect.gameObject);
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockDes", string.Empty, "1", "1", "1"));
                Job.Click(Box, "OnClickYes");
                Assert.True(Job.RunUntil(() => !MyDanceGroupData.m_effectLockStateList[effectID]), "the effect was not unlocked");
                Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyGroupInfo.m_nResA == resources - 1), "the unlock was not paid");

                Job.Click(emblems, "OnConfirmBtn");
                Assert.False(emblems.gameObject.activeSelf);
                Job.Click(changeInfo, "OnClickChangeLogo");
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeBadgeOrEffect", string.Empty, "2", "2", "2"));
                Job.Click(Box, "OnClickYes");
                TipShown(SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeSaveSucess"));
                Assert.Equal(emblem.m_nId, MyDanceGroupData.m_MyGroupInfo.m_nBadge);
                Assert.Equal(effectID, MyDanceGroupData.m_MyGroupInfo.m_nEffect);
                Assert.Equal(resources - 3, MyDanceGroupData.m_MyGroupInfo.m_nResA);
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member did not leave");
                UIMgr.CloseUI(my);
            }
        }

        /// <summary>
        /// The leader asks the group dissolved (the page counts the week down), then calls it off.
        /// </summary>
        [Fact]
        public void DismissTheGroupAndCallItOff()
        {
            MyDanceGroupUI_Control my = MyGroup();
            MyDanceGroupUI_Manage manage = Manage(my, "OnClickDismissBtn");
            MyDanceGroupUI_Manage_Dismiss dismiss = (MyDanceGroupUI_Manage_Dismiss)Job.Field(manage, "m_Dismiss");
            Assert.True(((UIImageButton)Job.Field(dismiss, "m_DismissBtn")).gameObject.activeSelf);
            Job.Click(dismiss, "OnClickDismissBtn");
            Job.Click(Box, "OnClickYes");
            TipShown(SystemTips.GetTipsContent("DanceGroup_DismissGroupRes_0"));
            Assert.True(((UIImageButton)Job.Field(dismiss, "m_CancelBtn")).gameObject.activeSelf);
            // The countdown's time (days of the week left) is in the text, at the place its caller fills.
            Assert.Matches(" [0-9]+" + SystemTips.GetTipsContent("ItemBag_Day"), ((UILabel)Job.Field(dismiss, "m_TimeCount")).text);

            Job.Click(dismiss, "OnClickCancelBtn");
            TipShown(SystemTips.GetTipsContent("DanceGroup_CancelDismissGroupRes_0"));
            Assert.False(((UIImageButton)Job.Field(dismiss, "m_DismissBtn")).isEnabled);
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// A member buys a good of the group's shop, opened from the post page, with gold (the detail names
        /// gold as its price).
        /// </summary>
        [Fact]
        public void BuyInTheGroupShop()
        {
            MyDanceGroupUI_Control my = MyGroup();
            Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickShopBtn");
            DanceGroup_ShopExchangeWnd shop = Job.Shown<DanceGroup_ShopExchangeWnd>(UIFlag.ui_dancegroupshop);
            uint cards = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005);
            uint money = CommonLogicData.MainPlayer.RoleAttr.Money;
            DanceGroup_ShopExchangeItem row = Row<DanceGroup_ShopExchangeItem>(r => Job.Field(r, "m_ExchangeInfo") != null && ((DanceGroupShopExchangeInfo)Job.Field(r, "m_ExchangeInfo")).m_ExchangeItem.m_nItemID == 50005);
            Job.Click(row, "OnClickExchangeBtn");
            GlobUI_GoodsItem price = ((List<GlobUI_GoodsItem>)Job.Field((ShopExchangeDetial)Job.Field(shop, "m_ExchangeDetial"), "m_ListItemRequest"))[0];
            Assert.Equal("Gold", ((UILabel)Job.Field(price, "m_NameLabel")).text);
            Job.Click((ShopExchangeDetial)Job.Field(shop, "m_ExchangeDetial"), "OnClickExchangeBtn");
            Job.Click(Box, "OnClickYes");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ShopExchangeRes_0"));
            Assert.Equal(cards + 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005));
            Assert.Equal(money - 100, CommonLogicData.MainPlayer.RoleAttr.Money);
            Job.Click(shop, "OnClickCloseBtn");
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// The leader holds the group's ceremony for a newcomer: from the post's ceremony button to
        /// the group's square (the client's own until applied for), the first ceremony applied for
        /// free, the newcomer coming in seated as a rookie from the guest list's options, the
        /// ceremony started and the rookie praised with the button its hall places; leaving ends it,
        /// and its record in the square shows the rookie's praises and who gave them.
        /// </summary>
        [Fact]
        public void HoldACeremonyForANewcomer()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Rook"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                int applied = MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount;
                Job.Click(my, "OnClickPostBtn", true);
                Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickCeremonyBtn");
                DanceGroup_CeremonyRoomWnd square = Job.Shown<DanceGroup_CeremonyRoomWnd>(UIFlag.ui_dancegroupceremonyroom, 1500);
                Assert.True(DanceGroupCeremonyData.IsFakeRoom);
                Job.Click(square, "OnClickApplyBtn");
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("Ceremony_FreeApply"));
                Job.Click(Box, "OnClickYes");
                TipShown(SystemTips.GetTipsContent("Ceremony_RefreshRes_0"));
                Assert.False(DanceGroupCeremonyData.IsFakeRoom);
                Assert.Equal((byte)ECeremonyPlayerType.Host, DanceGroupCeremonyData.m_MeInfo.m_nPlayerType);
                Assert.Equal(CeremonyState.CeremonyState_Open, DanceGroupCeremonyData.m_nMyGroupCeremonyState);
                Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount == applied + 1), "the application is not counted");

                // The newcomer heard the ceremony closed as it joined, then open.
                while (second.WaitFor<GameMsg_S2C_SyncCeremonyState>(GameMsgType.MSG_S2C_SyncCeremonyState).m_nCeremonyState != CeremonyState.CeremonyState_Open)
                {
                }
                second.Send(new GameMsg_C2S_RequestEnterCeremony());
                Assert.Equal(0, second.WaitFor<GameMsg_S2C_EnterCeremonyRes>(GameMsgType.MSG_S2C_EnterCeremonyRes).m_nErrorType);
                Assert.True(Job.RunUntil(() => DanceGroupCeremonyData.GetCeremonyGuestById(second.Role.RoleID) != null), "the newcomer did not come");
                Job.Click(square, "OnClickGuestBtn");
                DanceGroup_CeremonyGuestItem guest = Row<DanceGroup_CeremonyGuestItem>(r => r.PlayerID == second.Role.RoleID);
                Job.Click(square, "OnClickGuest", guest.gameObject);
                Job.Click((DanceGroup_CeremonyOptionList)Job.Field(square, "m_OptionList"), "OnClickSetRookieBtn");
                Job.Click((DanceGroup_CeremonySetRookie)Job.Field(square, "m_SetRookie"), "OnClickConfirm");
                TipShown(SystemTips.GetTipsContent("Ceremony_SetRookieRes_0"));
                Assert.Equal(1, DanceGroupCeremonyData.RookieCount);
                Assert.Equal(1, second.WaitFor<GameMsg_S2C_SyncCeremonyRookie>(GameMsgType.MSG_S2C_SyncCeremonyRookie).m_PlayerInfo.m_nRookieIndex);
                second.Send(new GameMsg_C2S_SaveCeremonyIntruduction() { m_strIntruduction = "Glad to be here" });
                Assert.Equal(0, second.WaitFor<GameMsg_S2C_SaveCeremonyIntruductionRes>(GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes).m_nErrorType);

                Job.Click(square, "OnClickStartBtn");
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("Ceremony_StartCeremony"));
                Job.Click(Box, "OnClickYes");
                DanceGroup_CeremonyWnd ceremony = Job.Shown<DanceGroup_CeremonyWnd>(UIFlag.ui_dancegroupceremony, 1500);
                Assert.Equal("Glad to be here", DanceGroupCeremonyData.GetRookieInfoByIndex(1).m_strIntruduction);
                second.WaitFor<GameMsg_S2C_StartCeremonyRes>(GameMsgType.MSG_S2C_StartCeremonyRes);
                // The hall's state graph shows the praise buttons over the rookies.
                CSceneBehaviour.Current.gameObject.SendMessage("ShowPraiseBtn");
                DanceGroup_CeremonyPraiseButton praise = ((DanceGroup_CeremonyPraiseButton[])Job.Field(ceremony, "m_PraiseButtons"))[0];
                Assert.True(praise.gameObject.activeSelf);
                Job.Click(praise, "OnClickPraiseBtn");
                TipShown(SystemTips.GetTipsContent("Ceremony_PraiseRookieRes_0"));

                second.Send(new GameMsg_C2S_RequestQuitCeremony());
                second.WaitFor<GameMsg_S2C_QuitCeremonyRes>(GameMsgType.MSG_S2C_QuitCeremonyRes);
                Job.Click(ceremony, "OnClickBackBtn");
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("Ceremony_QuitCeremony"));
                Job.Click(Box, "OnClickYes");
                DanceGroupJobTests.BackInTheWorld("the role is still in the ceremony");
                Assert.True(Job.RunUntil(() => DanceGroupCeremonyData.m_nMyGroupCeremonyState == CeremonyState.CeremonyState_NoOpen), "the ceremony did not end");
                Assert.False(DanceGroupCeremonyData.m_bHasRoom);

                my = MyGroup();
                Job.Click(my, "OnClickPostBtn", true);
                Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickCeremonyBtn");
                square = Job.Shown<DanceGroup_CeremonyRoomWnd>(UIFlag.ui_dancegroupceremonyroom, 1500);
                Job.Click(square, "OnClickRecordBtn");
                DanceGroup_CeremonyRecordWnd records = Job.Shown<DanceGroup_CeremonyRecordWnd>(UIFlag.ui_dancegroupceremonyrecord);
                DanceGroup_CeremonyRecordItem record = Row<DanceGroup_CeremonyRecordItem>(r => ((UILabel)Job.Field(r, "m_LabelRoleName")).text == second.Role.RoleName);
                Assert.Equal(SystemTips.GetTipsContent("Ceremony_RecordPraise", string.Empty, "1"), ((UILabel)Job.Field(record, "m_LabelPraiseCount")).text);
                Job.Click(record, "OnClickRecordItem");
                Row<DanceGroup_CeremonyPraiseItem>(r => ((UILabel)Job.Field(r, "m_LabelContent")).text.Contains(CommonLogicData.MainPlayer.RoleAttr.RoleName));
                Job.Click(records, "OnClickCloseBtn");
                Job.Click(square, "OnClickBackBtn");
                DanceGroupJobTests.TipShown(SystemTips.GetTipsContent("Ceremony_LeaveRoom"));
                Job.Click(Box, "OnClickYes");
                DanceGroupJobTests.BackInTheWorld("the role is still in the square");
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member did not leave");
            }
        }

        /// <summary>
        /// The taigu match of a dance group activity played to its result, each drum ball hit as it
        /// crosses the check point; the result screen's back button leaves it.
        /// </summary>
        internal static void PlayTaiguToResult()
        {
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_taigu), 900), "the match did not load");
            CMatchBase match = UIMgr.GetUIWnd(UIFlag.ui_taigu).GetComponentInChildren<CMatchBase>(true);
            Assert.True(Job.RunUntil(() =>
            {
                Queue<TaiguDrumBall> balls = (Queue<TaiguDrumBall>)Job.Field(match, "mUsingBalls");
                Transform check = (Transform)Job.Field(match, "m_CheckPos");
                if (balls.Count > 0 && balls.Peek().transform.position.x >= check.position.x - 0.02f)
                {
                    TaiguBallType ball = balls.Peek().BallType;
                    Job.Click(match, "OnDrumDown", ball == TaiguBallType.Red ? TaiguBeatType.Left : ball == TaiguBallType.Blue ? TaiguBeatType.Right : TaiguBeatType.LRMix);
                }
                return UIMgr.IsUIShowing(UIFlag.ui_score);
            }, 1500), "no result");
        }

        /// <summary>
        /// Big mama from the group's activity list: the guide skipped (its reward shows), then both
        /// stages fought and beaten in taigu matches, back in big mama's room after each result;
        /// the reward of the beaten big mama taken.
        /// </summary>
        [Fact]
        public void BeatBigMamaAndTakeTheReward()
        {
            MyDanceGroupUI_Control my = MyGroup();
            Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickActivityBtn");
            Job.Click(Row<MyDanceGroupUI_ActivityItem>(r => (DanceGroupActivityType)Job.Field(r, "m_ActivityType") == DanceGroupActivityType.BigMama), "OnClickItem");
            DanceGroup_BigMamaRoomWnd bigMama = Job.Shown<DanceGroup_BigMamaRoomWnd>(UIFlag.ui_dancegroupbigmama, 1500);
            Assert.Equal(1, DanceGroupBigMamaData.m_nCurStageRound);
            Job.Click((DanceGroup_BigMamaGuideCtrl)Job.Field(bigMama, "m_GuideCtrl"), "OnClickSkipGuide");
            Job.Click(Box, "OnClickYes");
            Job.Shown<RewardWithVipUIControl>(UIFlag.ui_rewardwithvip);
            Assert.True(DanceGroupBigMamaData.m_bGetGuideReward);
            for (int round = 1; round <= 2; round++)
            {
                Job.Click(bigMama, "OnClickFightBtn");
                PlayTaiguToResult();
                Assert.Equal(RoomDanceGrade.SS, RoomData.Me.MarkInfo.Grade);
                MatchResultUI_Control result = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.ui_score);
                Job.Click(result, "OnBackClick", result.gameObject);
                bigMama = Job.Shown<DanceGroup_BigMamaRoomWnd>(UIFlag.ui_dancegroupbigmama, 1500);
            }
            Assert.True(Job.RunUntil(() => DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.Success));
            Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleName, DanceGroupBigMamaData.m_strRoleName);
            Assert.Equal((byte)BigMamaRewardState.HasReward, DanceGroupBigMamaData.m_nRewardState);
            uint contribution = MyDanceGroupData.m_MyContribution;
            Job.Click(bigMama, "OnClickRewardBtn");
            Assert.True(Job.RunUntil(() => DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.AlreadyGet), "no reward");
            Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyContribution == contribution + 5));
            Job.Click(bigMama, "OnClickBackBtn");
            Job.Click(Box, "OnClickYes");
            Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup, 1500);
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.GetUIWnd(UIFlag.ui_world) != null);
            UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_mydancegroup));
        }

        /// <summary>
        /// The group's challenge (its window opens on the challenge's answer, as the group window
        /// waits for it): the leader opens the current storey, inspires the group for gold and
        /// dances its chance (a rhythm match) to the challenge's score window, back to the
        /// challenge, whose board lists the leader; a member's match then completes the storey, and
        /// the leader takes the storey's reward.
        /// </summary>
        [Fact]
        public void ClimbAChallengeStoreyToItsReward()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Climb"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestEnterChallenge());
                DanceGroup_ChallengeWnd challenge = Job.Shown<DanceGroup_ChallengeWnd>(UIFlag.ui_dancegroupchallenge);
                int index = DanceGroupChallengeData.m_nCurStoreyIndex;
                Job.Click(Row<DanceGroup_ChallengeStoreyItem>(r => (int)Job.Field(r, "m_nCurIndex") == index), "OnClickStoreyBtn");
                DanceGroup_ChallengeInfo info = (DanceGroup_ChallengeInfo)Job.Field(challenge, "m_ChallengeInfo");
                Assert.True(Job.RunUntil(() => info.CurStoreyInfo != null && info.CurStoreyInfo.m_nStoreyIndex == index));
                Assert.Equal((byte)DanceGroupChallengeStoreyState.NOT_START, info.CurStoreyInfo.m_nStoreyState);
                Job.Click(challenge, "OnClickOpenBtn");
                Job.Click(Box, "OnClickYes");
                TipShown(SystemTips.GetTipsContent("Challenge_OpenChallengeRes_0"));
                Assert.Equal((byte)DanceGroupChallengeStoreyState.ON_GOING, info.CurStoreyInfo.m_nStoreyState);
                uint money = CommonLogicData.MainPlayer.RoleAttr.Money;
                Job.Click(challenge, "OnClickInspireBtn");
                Job.Click(Box, "OnClickYes");
                TipShown(SystemTips.GetTipsContent("Challenge_InspireRes_0"));
                Assert.Equal(money - 50, CommonLogicData.MainPlayer.RoleAttr.Money);

                Job.Click(challenge, "OnClickChallengeBtn");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_dancegroupchallengescore), 3000), "no score window");
                Assert.Equal((ushort)10, DanceGroupChallengeData.m_ScoreInfo.m_nAdditional);
                Job.Click((DanceGroup_ChallengeScoreWnd)UIMgr.GetUIWnd(UIFlag.ui_dancegroupchallengescore), "OnClickCloseBtn");
                challenge = Job.Shown<DanceGroup_ChallengeWnd>(UIFlag.ui_dancegroupchallenge, 1500);
                Row<DanceGroup_ChallengeBoardItem>(r => ((UILabel)Job.Field(r, "m_LabelName")).text == CommonLogicData.MainPlayer.RoleAttr.RoleName);

                second.Send(new GameMsg_C2S_RequestStartChallenge() { m_nRequestIndex = index });
                Assert.Equal(0, second.WaitFor<GameMsg_S2C_RequestStartChallengeRes>(GameMsgType.MSG_S2C_RequestStartChallengeRes).m_nErrorType);
                second.Send(new GameMsg_C2S_ReportRoundMark() { m_nRound = 1, m_nMark = 5000u * (uint)index });
                second.Send(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)CreateRoomType.Challenge });
                second.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_ChallengeStageEnd);
                Assert.True(Job.RunUntil(() => DanceGroupChallengeData.m_ListRewardStorey.Contains(index)), "no reward came");
                TipsBoxControl.HideAllTipsBox();
                Job.Click(challenge, "OnClickRewardBtn");
                Job.Click(Row<DanceGroup_ChallengeGetRewardItem>(r => (int)Job.Field(r, "m_nCurStoreyIndex") == index), "OnClickGetRewardBtn");
                Assert.True(Job.RunUntil(() => !DanceGroupChallengeData.m_ListRewardStorey.Contains(index)), "the reward was not taken");
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1));
                UIMgr.CloseUI(challenge);
            }
        }

        /// <summary>
        /// The fairy land from the group's activity list: a level's dance looked at (the level
        /// items are the fairy scene's, which is not in the repository: the window's handler is
        /// called as they call it), a fairy room created from the lobby and its rhythm match danced
        /// to the fairy score window with its drop; back in the room, and from the room back to the
        /// fairy land.
        /// </summary>
        [Fact]
        public void DanceAFairyLevelInAFairyRoom()
        {
            MyDanceGroupUI_Control my = MyGroup();
            Assert.Equal(FairyState.Start, DanceGroupFairyData.m_FairyState);
            Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickActivityBtn");
            Job.Click(Row<MyDanceGroupUI_ActivityItem>(r => (DanceGroupActivityType)Job.Field(r, "m_ActivityType") == DanceGroupActivityType.Fairy), "OnClickItem");
            DanceGroupFairyCtrl fairy = Job.Shown<DanceGroupFairyCtrl>(UIFlag.ui_dancegroup_fairy, 1500);
            int level = DanceGroupFairyData.m_nCurLevelId;
            Job.Click(fairy, "OnClickLevelItem", level);
            Assert.True(Job.RunUntil(() => DanceGroupFairyData.m_CurSongMode == SongMode.Rhythm), "no level info");
            TipsBoxControl.HideAllTipsBox();
            Job.Click(fairy, "OnClickStartFairy");
            Job.Click(fairy, "OnClickCreateRoom");
            RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room, 900);
            Assert.Equal(CreateRoomType.Fairy, RoomData.RoomType);
            uint drops = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003);
            ushort danced = DanceGroupFairyData.m_nChallengeCount;
            Job.Click((RoomUI_StartAreaControl)Job.Field(room, "m_StartArea"), "OnClickStartBtn");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_dancegroup_fairy_score), 3000), "no fairy score");
            Assert.True(Job.RunUntil(() => DanceGroupFairyData.m_RandomReward != null && CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003) == drops + 1), "no drop");
            Assert.Equal(danced + 1, DanceGroupFairyData.m_nChallengeCount);
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_dancegroup_fairy_score), "OnClickClose");
            room = Job.Shown<RoomUI_Control>(UIFlag.ui_room, 1500);
            Job.Click(room, "OnClickBackBtn");
            Job.Click(Box, "OnClickYes");
            // The way back passes the world, which asks for the fairy land's config; its answer takes the role there.
            Assert.True(Job.RunUntil(() => UIMgr.MainUI == UIFlag.ui_dancegroup_fairy && !PrideLor.Client.Logic.Scene.SceneSwitchMgr.IsSwitching, 1500), "not back in the fairy land");
            fairy = Job.Shown<DanceGroupFairyCtrl>(UIFlag.ui_dancegroup_fairy);
            Assert.Equal(0u, RoomData.RoomID);
            Job.Click(fairy, "OnClickBack");
            DanceGroupJobTests.BackInTheWorld("the role is still in the fairy land");
        }

        /// <summary>
        /// The fire star from the group's activity list: power added for free and then for gold
        /// lights the first star (the gold taken, the star's contribution earned), power for M coins
        /// is refused for want of them; the lit star's packet opened shows its reward, its item in
        /// the bag.
        /// </summary>
        [Fact]
        public void LightTheFireStarAndOpenItsPacket()
        {
            MyDanceGroupUI_Control my = MyGroup();
            Job.Click((MyDanceGroupUI_Post)Job.Field(my, "m_Post"), "OnClickActivityBtn");
            Job.Click(Row<MyDanceGroupUI_ActivityItem>(r => (DanceGroupActivityType)Job.Field(r, "m_ActivityType") == DanceGroupActivityType.Fire), "OnClickItem");
            MyDanceGroupUI_Activity fire = (MyDanceGroupUI_Activity)Job.Field(my, "m_Activity");
            DanceGroupHanllUI_ActivityPacketItem first = ((DanceGroupHanllUI_ActivityPacketItem[])Job.Field(fire, "m_starList"))[0];
            UILabel progress = (UILabel)Job.Field(first, "m_ProgressLabel");
            Assert.True(Job.RunUntil(() => fire.gameObject.activeSelf && first.gameObject.activeSelf && progress.text == "0/20"), "the first star is not shown");
            uint contribution = MyDanceGroupData.m_MyContribution;
            Job.Click(fire, "OnNormalBtn");
            Assert.True(Job.RunUntil(() => progress.text == "10/20" && MyDanceGroupData.m_MyContribution == contribution + 1), "no power added");
            uint money = CommonLogicData.MainPlayer.RoleAttr.Money;
            Job.Click(fire, "OnMoneyBtn");
            Assert.True(Job.RunUntil(() => MyDanceGroupData.m_activityInfo.m_nStarLevel == 2 && progress.text == "20/20"), "the star was not lit");
            Assert.Equal(money - 50, CommonLogicData.MainPlayer.RoleAttr.Money);
            Assert.True(Job.RunUntil(() => MyDanceGroupData.m_MyContribution == contribution + 3));
            Job.Click(fire, "OnMCoinBtn");
            TipShown(SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin"));

            uint resources = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31012);
            Job.Click(first, "OnOpenPacket");
            UIMgr.CloseUI(Job.Shown<RewardUI_Control>(UIFlag.ui_reward));
            Assert.True(((UILabel)Job.Field(first, "m_HasGainReward")).gameObject.activeSelf);
            Assert.Equal(resources + 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31012));
            UIMgr.CloseUI(my);
        }

        /// <summary>
        /// A list longer than its panel builds the rows in view and a few more: the records of a group
        /// with more records than fit (a member's joining, nine contributions of one resource and its
        /// leaving) show their last, the member's leaving, once the rows are dragged up.
        /// </summary>
        [Fact]
        public void TheRecordsShowTheirLastRowOnceDragged()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Rec"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                for (int i = 0; i < 9; i++)
                {
                    second.Send(new GameMsg_C2S_RequestContribute() { m_nResACount = i / 3 == 0 ? 1u : 0u, m_nResBCount = i / 3 == 1 ? 1u : 0u, m_nResCCount = i / 3 == 2 ? 1u : 0u });
                    Assert.Equal(0, second.WaitFor<GameMsg_S2C_RequestContributeResult>(GameMsgType.MSG_S2C_RequestContributeResult).m_nResult);
                }
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member did not leave");

                Manage(my, "OnClickRecordBtn");
                string last = string.Format(global::GameServer.DanceGroupAnswers.LeaveRecord, second.Role.RoleName);
                Func<MyDanceGroupUI_RecordItem[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MyDanceGroupUI_RecordItem>(), r => r.gameObject.activeInHierarchy);
                Func<bool> lastShown = () => Array.Exists(rows(), r => ((UILabel)Job.Field(r, "m_des")).text == last);
                Assert.True(Job.RunUntil(() => rows().Length > 0), "no records");
                Assert.True(MyDanceGroupData.m_firstDayRecords.Count > rows().Length);
                Assert.False(lastShown());
                // A drag of the panel's height at a time on a row, as a touch drags the list.
                for (int drag = 0; drag < MyDanceGroupData.m_firstDayRecords.Count && !lastShown(); drag++)
                {
                    UIDragPanelContents contents = (UIDragPanelContents)Job.Field(rows()[0], "m_DragContent");
                    contents.gameObject.SendMessage("OnPress", true);
                    contents.gameObject.SendMessage("OnDrag", new Vector2(0f, contents.draggablePanel.panel.clipRange.w));
                    contents.gameObject.SendMessage("OnPress", false);
                    Job.Frames(2);
                }
                Assert.True(lastShown(), "the last record is not shown");
                UIMgr.CloseUI(my);
            }
        }

        /// <summary>
        /// The records dragged far past their end on a row and let go spring back within the panel's
        /// clip area: as many rows show in it as before the drag.
        /// </summary>
        [Fact]
        public void TheRecordsDraggedPastTheirEndAndReleasedShowTheirRows()
        {
            using (SecondClient second = DanceGroupJobTests.Second("Back"))
            {
                MyDanceGroupUI_Control my = MyGroup();
                Admit(my, second);
                second.Send(new GameMsg_C2S_ExitDanceGroup());
                Assert.True(Job.RunUntil(() => MyDanceGroupData.GetMemberCount() == 1), "the member did not leave");

                Manage(my, "OnClickRecordBtn");
                Func<MyDanceGroupUI_RecordItem[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MyDanceGroupUI_RecordItem>(), r => r.gameObject.activeInHierarchy);
                Assert.True(Job.RunUntil(() => rows().Length > 1), "no records");
                UIDragPanelContents contents = (UIDragPanelContents)Job.Field(rows()[0], "m_DragContent");
                UIPanel panel = contents.draggablePanel.panel;
                Func<int> inClip = () => Array.FindAll(rows(), r => Mathf.Abs(panel.transform.InverseTransformPoint(r.transform.position).y - panel.clipRange.y) <= panel.clipRange.w * 0.5f).Length;
                int before = inClip();
                contents.gameObject.SendMessage("OnPress", true);
                contents.gameObject.SendMessage("OnDrag", new Vector2(0f, panel.clipRange.w * 10f));
                contents.gameObject.SendMessage("OnPress", false);
                Assert.True(Job.RunUntil(() => inClip() == before && !contents.draggablePanel.GetComponent<SpringPanel>().enabled), "the rows are not shown again: " + inClip() + " of " + before);
                UIMgr.CloseUI(my);
            }
        }
    }
}
