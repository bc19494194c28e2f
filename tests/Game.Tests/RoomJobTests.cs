/*
 * Drives the client's lobby and room screens from the world by calling the handlers their buttons
 * call, then checks RoomData and the messages that a second role's own connection receives. Second
 * makes each extra role under a unique name on the fixture server's port, and HostRoom lets that
 * role open a room. ToLobby, CreateRoom, FindRoom and Leave move the main role between screens,
 * and each room test ends with Leave so that the next one starts from the lobby. Tips shown with
 * an OK button are collected into m_Tips by a Messenger listener, which lives from the constructor
 * to Dispose.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby and room jobs from the world, each step the handler that the screen's button calls,
    /// with a second role on its own connection where a job needs another player.
    /// </summary>
    [Collection("Engine")]
    public class RoomJobTests : IClassFixture<WorldFixture>, IDisposable
    {
        /// <summary>
        /// Fixture shared by all tests of the class; its Server gives the port for second clients
        /// and the RequestReceived event used to see what the client sent.
        /// </summary>
        private readonly WorldFixture m_World;

        /// <summary>
        /// xUnit builds a new instance for each test, so the tip listener is added for each test
        /// here and removed again in Dispose. The start check accepts the room, the lobby or the
        /// world, but only when no match is running.
        /// </summary>
        public RoomJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => !RoomData.HasInMatch && (UIMgr.IsUIShowing(UIFlag.ui_room) || UIMgr.IsUIShowing(UIFlag.ui_lobby) || UIMgr.IsUIShowing(UIFlag.ui_world)));
            // Without this listener m_Tips stays empty, and the unknown-id lookup's wait for its
            // tip fails.
            Messenger<string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2", OnTip);
        }

        /// <summary>
        /// The lobby's list shows the second role's room on a row; a click on the row enters it.
        /// </summary>
        [Fact]
        public void JoinARoomFromTheListRow()
        {
            // The using block disposes the second client even when an assert throws halfway.
            using (SecondClient host = Second())
            {
                // The room is opened before the lobby refresh, so the list the server sends
                // already holds it.
                uint roomID = HostRoom(host);
                LobbyUI_Ctrl lobby = ToLobby();
                // The rows are filled only when the server answers the refresh, so the search
                // below polls with RunUntil instead of reading once.
                Job.Click(lobby, "OnRefreshClick");
                LobbyUI_DRoomItem row = null;
                // A row counts only when it is active and valid and carries the room's id; the
                // assignment inside the lambda keeps the found row for the steps below.
                Assert.True(Job.RunUntil(() => (row = Array.Find(UnityEngine.Object.FindObjectsOfType<LobbyUI_DRoomItem>(),
                    r => r.gameObject.activeInHierarchy && (uint)Job.Field(r, "m_nRoomID") == roomID && (bool)Job.Field(r, "m_bValid"))) != null), "no row for the room");
                // The name is the one HostRoom sends with its create message.
                Assert.Equal("Second's room", ((UILabel)Job.Field(row, "m_RoomName")).text);
                Job.Click(row, "OnRoomClick");
                Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                Assert.Equal(roomID, RoomData.RoomID);
                // Back to the lobby, so the second role's room is left before its client is
                // disposed.
                Leave();
            }
        }

        /// <summary>
        /// An id 100 above the host's room is looked up first and gives the not-exist tip, with the
        /// role still in the lobby. The real id then enters the room, and the host is told of the
        /// new player.
        /// </summary>
        [Fact]
        public void FindARoomByIdAfterAnUnknownId()
        {
            using (SecondClient host = Second())
            {
                uint roomID = HostRoom(host);
                LobbyUI_Ctrl lobby = ToLobby();
                FindRoom(lobby, roomID + 100);
                // The tip text is looked up by its key, so the check follows the tip table; it
                // arrives in m_Tips through OnTip.
                Assert.True(Job.RunUntil(() => m_Tips.Contains(SystemTips.GetTipsContent("Room_NotExist"))), "no tip for an unknown room");
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_room));

                FindRoom(lobby, roomID);
                Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                Assert.Equal(roomID, RoomData.RoomID);
                // Two dancers: the host and the main role.
                Assert.Equal(2, RoomData.DancerCount());
                // WaitFor reads the host's own connection, which gets the enter message with the
                // main role's id.
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, host.WaitFor<GameMsg_S2C_EnterPlayer>(GameMsgType.MSG_S2C_EnterPlayer).m_PlayerInfo.m_nRoleID);
                Leave();
            }
        }

        /// <summary>
        /// A quick-join apply is cancelled, so a lone applicant afterwards finds no match. A second
        /// apply then meets the waiting applicant, and both play a Rhythm match and land in a room.
        /// </summary>
        [Fact]
        public void QuickJoinWaitsCancelsAndMatchesWithAnotherApplicant()
        {
            using (SecondClient other = Second())
            {
                LobbyUI_Ctrl lobby = ToLobby();
                LobbyUI_DMatchApply apply = (LobbyUI_DMatchApply)Job.Field(lobby, "m_MatchApplyUI");
                LobbyUI_DMatchWait wait = (LobbyUI_DMatchWait)Job.Field(lobby, "m_MatchWaitUI");
                Job.Click(lobby, "OnMatchBtnClick");
                apply.ChooseMode(SongMode.Rhythm, "Rhythm");
                Job.Click(apply, "OnApplyClickEvent");
                // The wait panel is asserted straight after the apply, with no RunUntil, so it
                // shows without waiting for any answer.
                Assert.True(wait.gameObject.activeSelf);
                // The cancel has no answer: the other applies once the server has read it.
                bool cancelled = false;
                // The flag is ORed, so a later message of another type cannot clear it once the
                // cancel has been read.
                Action<global::GameServer.Session, GameMsgBase> read = (session, msg) => cancelled |= msg is GameMsg_C2S_CancelMatch;
                m_World.Server.RequestReceived += read;
                Job.Click(wait, "OnCancelClick");
                Assert.False(wait.gameObject.activeSelf);
                Assert.True(Job.RunUntil(() => cancelled), "the cancel did not reach the server");
                // Unsubscribed again, so the lambda is not left on the server's event after the
                // test.
                m_World.Server.RequestReceived -= read;
                // Cancelled: the other applicant waits alone.
                other.Send(new GameMsg_C2S_ApplyMatch() { m_nMode = (byte)SongMode.None });
                Job.Frames(60);
                Assert.False(RoomData.HasInMatch);

                Job.Click(lobby, "OnMatchBtnClick");
                apply.ChooseMode(SongMode.Rhythm, "Rhythm");
                Job.Click(apply, "OnApplyClickEvent");
                // The other role's prepare message carries the mode the main role chose, Rhythm.
                GameMsg_S2C_PrepareMatch match = other.WaitFor<GameMsg_S2C_PrepareMatch>(GameMsgType.MSG_S2C_PrepareMatch);
                Assert.Equal((byte)SongMode.Rhythm, match.m_nPlayMode);
                // The longer wait allows for the match scene to load.
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_rhythm), 3000), "the match did not load");
                Assert.Equal(SongMode.Rhythm, RoomData.PlaySongMode);
                Assert.Equal(2, RoomData.DancerCount());
                // The other role ends the match, which brings the result screen.
                other.Send(new GameMsg_C2S_EndRoom());
                MatchResultUI_Control result = Job.Shown<MatchResultUI_Control>(UIFlag.ui_score, 3000);
                Job.Click(result, "OnBackClick", result.gameObject);
                // After the result, both roles are back in the same room.
                Job.Shown<RoomUI_Control>(UIFlag.ui_room, 900);
                Assert.Equal(2, RoomData.DancerCount());
                Leave();
            }
        }

        [Fact]
        public void CreateALanternRoomFromTheLanternTab()
        {
            LobbyUI_Ctrl lobby = ToLobby();
            // The tab's checkbox handler is what changes CurLobbyType.
            Job.Click((UICheckboxExtern)Job.Field(lobby, "m_CheckLanternRoom"), "OnClick");
            Assert.Equal(LobbyRoomType.LanternRoom, lobby.CurLobbyType);
            Job.Click(lobby, "OnCreateBtnClick");
            LobbyUI_DCreateRoom create = (LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI");
            ((UIInput)Job.Field(create, "m_RoomName")).text = "Lantern room";
            Job.Click(create, "OnConfirmClick");
            Job.Shown<RoomUI_Control>(UIFlag.ui_room);
            Assert.Equal(CreateRoomType.Lantern, RoomData.RoomType);
            Assert.Equal("Lantern room", RoomData.RoomName);
            Assert.True(RoomData.IsHost);
            Leave();
            lobby = ToLobby();
            // The lobby is left on the normal tab for the tests that follow.
            Job.Click((UICheckboxExtern)Job.Field(lobby, "m_CheckNormalRoom"), "OnClick");
            Assert.Equal(LobbyRoomType.NormalRoom, lobby.CurLobbyType);
        }

        /// <summary>
        /// The host moves the room to a lantern room: the countdown shows in the room switch window,
        /// then the room is a lantern room.
        /// </summary>
        [Fact]
        public void HostSwitchesTheRoomToALanternRoomAfterTheCountdown()
        {
            // The listener catches the yes callback that the switch click hands to the yes/no tip
            // message. It is removed before yes() runs, so no later tip is caught, and calling
            // yes() stands for the player's yes.
            RoomUI_Control room = CreateRoom();
            uint roomID = RoomData.RoomID;
            CallBKNoData yes = null;
            Callback<string, CallBKNoData, CallBKNoData> ask = (tip, y, n) => yes = y;
            Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            Job.Click(room, "OnClickSwitchToLantern");
            Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            yes();
            UI_ThemeRoomSwitchCtrl countdown = Job.Shown<UI_ThemeRoomSwitchCtrl>(UIFlag.ui_themeroomswitch);
            // The countdown label holds the switch-mode tip text, looked up by its key.
            Assert.Contains(SystemTips.GetTipsContent("Room_SwitchMode"), ((UILabel)Job.Field(countdown, "m_LblCountDown")).text);
            // The longer wait covers the countdown before the room turns into a lantern room.
            Assert.True(Job.RunUntil(() => RoomData.RoomType == CreateRoomType.Lantern && UIMgr.IsUIShowing(UIFlag.ui_room), 1500), "the room did not switch");
            // The switch keeps the room's id.
            Assert.Equal(roomID, RoomData.RoomID);
            Leave();
        }

        /// <summary>
        /// The host turns teams on (red for the host, the other dancer blue), then closes an empty
        /// seat (the scene's seat object: engine scenes are not in the repository) and opens it again.
        /// </summary>
        [Fact]
        public void HostTurnsTeamsOnAndClosesASeat()
        {
            // Two dancers are needed before team mode, which gives each dancer a colour.
            using (SecondClient guest = Second())
            {
                RoomUI_Control room = CreateRoom();
                guest.Send(new GameMsg_C2S_TryEnterRoom() { m_nRoomID = RoomData.RoomID });
                Assert.True(Job.RunUntil(() => RoomData.DancerCount() == 2));

                Job.Click((RoomUI_TeamSelect)Job.Field(room, "m_TeamSelectUI"), "OnSelectRed");
                // The mode comes first, the colours in the next message.
                Assert.True(Job.RunUntil(() => RoomData.DanceMode == RoomDanceMode.TEAM && RoomData.Me.TeamColor != RoomTeamColor.NONE));
                Assert.Equal(RoomTeamColor.RED, RoomData.Me.TeamColor);
                // The guest gets blue without choosing: the host picked red.
                Assert.Equal(RoomTeamColor.BLUE, RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, guest.Role.RoleID).TeamColor);
                // The guest's connection also gets the switch message with the team mode.
                Assert.Equal(RoomDanceMode.TEAM, (RoomDanceMode)guest.WaitFor<GameMsg_S2C_SwitchRoomTeamModeSuc>(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc).m_TeamType);

                // The seat object is built in code, and its private type and position are set by
                // reflection, since OnPlayerClick reads them from the clicked object. The same
                // click first closes position 3, and a second click opens it again.
                GameObject seat = new GameObject("Seat");
                Room_PlayerPosition position = seat.AddComponent<Room_PlayerPosition>();
                typeof(Room_PlayerPosition).GetField("m_Type", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(position, RoleRoomType.Dancer);
                typeof(Room_PlayerPosition).GetField("m_Pos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(position, 3);
                Job.Click(room, "OnPlayerClick", seat);
                Assert.True(Job.RunUntil(() => RoomData.GetRoomPosState(RoleRoomType.Dancer, 3) == RoomPosState.Close));
                // The guest is told of the closed position.
                GameMsg_S2C_ChangeRoomPosStateSuc closed = guest.WaitFor<GameMsg_S2C_ChangeRoomPosStateSuc>(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc);
                Assert.Equal((byte)RoomPosState.Close, closed.m_nRoomPosState);
                Job.Click(room, "OnPlayerClick", seat);
                Assert.True(Job.RunUntil(() => RoomData.GetRoomPosState(RoleRoomType.Dancer, 3) == RoomPosState.Open));
                // Destroyed so the seat object does not stay in the scene for later tests.
                UnityEngine.Object.Destroy(seat);
                Leave();
            }
        }

        /// <summary>
        /// A guest's start area: ready and not ready, then watching and dancing again.
        /// </summary>
        [Fact]
        public void GuestGetsReadyAndWatches()
        {
            using (SecondClient host = Second())
            {
                uint roomID = HostRoom(host);
                // OnFindRoomById is called directly, without going through the find dialog that
                // FindRoom uses.
                ToLobby().OnFindRoomById(roomID);
                RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                RoomUI_StartAreaControl start = (RoomUI_StartAreaControl)Job.Field(room, "m_StartArea");

                Job.Click(start, "OnClickReadyBtn");
                Assert.True(Job.RunUntil(() => RoomData.Me.RoleState == RoleRoomState.Ready));
                // The host sees the main role's ready state through its own connection.
                Assert.Equal((byte)RoleRoomState.Ready, host.WaitFor<GameMsg_S2C_ChangeRoleRoomStateSuc>(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc).m_nRoleRoomState);
                Job.Click(start, "OnClickCancleBtn");
                // Cancel takes the role back from Ready to Wait.
                Assert.True(Job.RunUntil(() => RoomData.Me.RoleState == RoleRoomState.Wait));

                Job.Click(start, "OnClickWatchBtn");
                // As audience the main role no longer counts as a dancer, so only the host is left
                // among the dancers.
                Assert.True(Job.RunUntil(() => RoomData.Me.RoleType == RoleRoomType.Audience));
                Assert.Equal(1, RoomData.DancerCount());
                Assert.Equal((byte)RoleRoomType.Audience, host.WaitFor<GameMsg_S2C_ChangeRoleRoomTypeSuc>(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc).m_nDesRoleRoomType);
                // Joining again makes the main role a dancer, and the count is back to two.
                Job.Click(start, "OnClickJoinBtn");
                Assert.True(Job.RunUntil(() => RoomData.Me.RoleType == RoleRoomType.Dancer));
                Assert.Equal(2, RoomData.DancerCount());
                Leave();
            }
        }

        /// <summary>
        /// The host invites the second role from the invite panel; the notice reaches that role,
        /// which accepts, and then shows among the host's dancers.
        /// </summary>
        [Fact]
        public void HostInvitesASecondRoleWhoAccepts()
        {
            using (SecondClient guest = Second())
            {
                RoomUI_Control room = CreateRoom();
                Job.Click((RoomUI_StartAreaControl)Job.Field(room, "m_StartArea"), "OnClickInviteBtn");
                RoomUI_Invite invite = (RoomUI_Invite)Job.Field(room, "m_Invite");
                Assert.True(Job.RunUntil(() => invite.gameObject.activeSelf), "the invite panel did not open");
                // The random handler is called with true first; ChooseInvitee then picks the guest
                // by id.
                Job.Click(invite, "OnClickRandom", true);
                invite.ChooseInvitee(guest.Role.RoleID);
                Job.Click(invite, "OnClickInviteTick");
                // The notice names the inviting room and the main role as inviter.
                GameMsg_S2C_InviteeNotice notice = guest.WaitFor<GameMsg_S2C_InviteeNotice>(GameMsgType.MSG_S2C_InviteeNotice);
                Assert.Equal(RoomData.RoomID, notice.m_nRoomID);
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleName, notice.m_strInviterName);
                // The panel closes once the invite is sent.
                Assert.True(Job.RunUntil(() => !invite.gameObject.activeSelf), "the invite was not sent");

                // The answer echoes the notice's room id and type; the guest's connection then
                // gets a create-success message for the host's room.
                guest.Send(new GameMsg_C2S_InviteeResponse() { m_bAccept = true, m_nRoomID = notice.m_nRoomID, m_nRoomType = notice.m_nRoomType });
                Assert.Equal(RoomData.RoomID, guest.WaitFor<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc).m_RoomInfo.m_nRoomID);
                // The guest shows among the main role's dancers once the server has told it of the
                // entry.
                Assert.True(Job.RunUntil(() => RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, guest.Role.RoleID) != null));
                Leave();
            }
        }

        /// <summary>
        /// The invited side: the invitation waits in the message box, its window accepts it and the
        /// role enters the inviter's room.
        /// </summary>
        [Fact]
        public void InvitedRoleAcceptsFromTheInviteeWindow()
        {
            using (SecondClient host = Second())
            {
                uint roomID = HostRoom(host);
                ToLobby();
                // The second role invites the main role by its id; the server's success answer
                // comes before the invitation is looked for.
                host.Send(new GameMsg_C2S_InvitePlayer() { mInviteType = 1, mInviteList = { CommonLogicData.MainPlayer.RoleAttr.RoleID } });
                host.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_InvitePlayerSuc);
                MsgBoxInfo invitation = null;
                // The invitation is found in the message list by its window flag and kept for
                // opening its window.
                Assert.True(Job.RunUntil(() => (invitation = MsgBoxData.GetMsgList(MsgBoxInfoType.Message).Find(m => m.m_UIFlag == UIFlag.ui_invitee)) != null));
                MsgBoxData.RemoveMsg(invitation);
                // As the message box opens an entry.
                UIMgr.ShowUISync(invitation.m_UIFlag, invitation.m_WndData, UIFlag.ui_msgbox);
                // The confirm handler is given the window's own object.
                LobbyUI_DRoomInvitee window = Job.Shown<LobbyUI_DRoomInvitee>(UIFlag.ui_invitee);
                Job.Click(window, "OnConfirmClick", window.gameObject);
                Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                Assert.Equal(roomID, RoomData.RoomID);
                Leave();
            }
        }

        /// <summary>
        /// The host kicks the main role: it is back in the lobby, told who kicked it.
        /// </summary>
        [Fact]
        public void KickedRoleSeesWhoKickedIt()
        {
            using (SecondClient host = Second())
            {
                uint roomID = HostRoom(host);
                ToLobby().OnFindRoomById(roomID);
                Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                RoomPlayer me = RoomData.Me;
                // The kick names the main role by the type and position read from RoomData.Me
                // before it was sent.
                host.Send(new GameMsg_C2S_KickPlayer() { m_nRoleRoomType = (byte)me.RoleType, m_nRoleRoomPos = (byte)me.RolePos });
                // The kick window shows the host's name, over the lobby the role was sent back to.
                RoomUI_RoomKick kick = Job.Shown<RoomUI_RoomKick>(UIFlag.ui_roomkick, 900);
                Assert.Equal(host.Role.RoleName, ((UILabel)Job.Field(kick, "m_LabelRoleName")).text);
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lobby));
                // The role is already in the lobby, so no Leave follows.
                Job.Click(kick, "OnConfirmClick");
            }
        }

        /// <summary>
        /// The tick count with a rising counter keeps names apart even when two clients are made in
        /// the same tick.
        /// </summary>
        private SecondClient Second()
        {
            string name = "r" + Environment.TickCount + "_" + (++s_Count);
            return new SecondClient(name, "Nick" + name, m_World.Server.Port);
        }

        /// <summary>
        /// Static, because xUnit makes a new instance per test, and the counter must keep rising
        /// across them.
        /// </summary>
        private static int s_Count;

        /// <summary>
        /// The second role opens a room; its id.
        /// </summary>
        private static uint HostRoom(SecondClient host)
        {
            // The room name is the one the list-row test checks.
            host.Send(new GameMsg_C2S_CreateRoom() { m_strRoomName = "Second's room", m_nRoomType = (byte)CreateRoomType.Normal });
            // Blocks until the host's connection gets the create success, then gives that room's
            // id.
            return host.WaitFor<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc).m_RoomInfo.m_nRoomID;
        }

        /// <summary>
        /// The lobby, from the world (or back from a room).
        /// </summary>
        private static LobbyUI_Ctrl ToLobby()
        {
            // The role must first be in the room, the lobby or the world, or the helper fails.
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_room) || UIMgr.IsUIShowing(UIFlag.ui_lobby) || UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not in the world");
            if (UIMgr.IsUIShowing(UIFlag.ui_room))
            {
                // From a room the lobby button is used first, which brings the lobby.
                Leave();
            }
            if (!UIMgr.IsUIShowing(UIFlag.ui_lobby))
            {
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)), "not in the world");
                // SendMessage calls OnHallClick on the world scene's object, as a click on the
                // hall does.
                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnHallClick");
            }
            return Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
        }

        /// <summary>
        /// Opens a room with the create dialog's defaults; the main role is its host.
        /// </summary>
        private static RoomUI_Control CreateRoom()
        {
            LobbyUI_Ctrl lobby = ToLobby();
            Job.Click(lobby, "OnCreateBtnClick");
            Job.Click((LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI"), "OnConfirmClick");
            return Job.Shown<RoomUI_Control>(UIFlag.ui_room);
        }

        /// <summary>
        /// Writes the id into the find dialog's input and searches; whether a room opens is left to
        /// the caller.
        /// </summary>
        private static void FindRoom(LobbyUI_Ctrl lobby, uint roomID)
        {
            Job.Click(lobby, "OnFindRoomBtnClick");
            LobbyUI_DFindRoom find = (LobbyUI_DFindRoom)Job.Field(lobby, "m_FindRoomUI");
            ((UIInput)Job.Field(find, "roomNumLabel")).text = roomID.ToString();
            Job.Click(find, "OnIdFindClickEvent");
        }

        /// <summary>
        /// Back to the lobby from the room, by the room's lobby button.
        /// </summary>
        private static void Leave()
        {
            // Leaves by the lobby button of the room window that is showing.
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_room), "ClickLobbyBtn");
            // Both must hold: the room gone and the lobby shown.
            Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_room) && UIMgr.IsUIShowing(UIFlag.ui_lobby), 900), "did not get back to the lobby");
            // A few frames more before the next step begins.
            Job.Frames(5);
        }

        /// <summary>
        /// The tips given to the tips box (shown with an OK button).
        /// </summary>
        private readonly List<string> m_Tips = new List<string>();

        /// <summary>
        /// Keeps each tip's text; the OK callback is not called.
        /// </summary>
        private void OnTip(string tip, CallBKNoData ok)
        {
            m_Tips.Add(tip);
        }

        /// <summary>
        /// Without the removal, the listener of a finished instance would keep collecting tips
        /// after its test.
        /// </summary>
        public void Dispose()
        {
            Messenger<string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2", OnTip);
        }

        /// <summary>
        /// The room's host opens the music window from the room's set button: the window shows the
        /// room's mode, scene and level; the host drags the mode strip and the scene strip until the
        /// wanted row is at each strip's dock, clicks a song row and confirms: the room plays that song
        /// in that mode and scene.
        /// </summary>
        [Fact]
        public void AHostChoosesAModeASceneAndASongInTheMusicWindow()
        {
            // A fresh room makes the main role its host, whose set button opens the music window.
            RoomUI_Control room = CreateRoom();
            Job.Click(room, "OnClickSetBtn");
            MusicChooseUI_Control music = Job.Shown<MusicChooseUI_Control>(UIFlag.ui_musicchoose);
            // The window's fields are read only after ReadyShow.
            Assert.True(Job.RunUntil(() => music.ReadyShow), "the music window did not get ready");
            Assert.Equal(RoomData.ChoosedSongMode, music.mTempMode);

            // The mode picked always differs from the current one, so the final check cannot pass
            // by chance: Osu, or Taiko when the room is already on Osu.
            SongMode mode = RoomData.ChoosedSongMode == SongMode.Osu ? SongMode.Taiko : SongMode.Osu;
            MusicChooseUI_ModeList modes = (MusicChooseUI_ModeList)Job.Field(music, "m_ModeList");
            DragToDock((UIDraggablePanel)Job.Field(modes, "m_ParentPanel"), Array.Find(modes.GetComponentsInChildren<MusicChooseUI_ModeItem>(), r => r.Mode == mode).transform, (Transform)Job.Field(modes, "m_Dock"));
            Assert.True(Job.RunUntil(() => music.mTempMode == mode), "the mode at the dock was not chosen");

            // The same rule for the scene: 3, or 2 when the room already has 3.
            int scene = RoomData.ChoosedScene == 3 ? 2 : 3;
            MusicChooseUI_SceneList scenes = (MusicChooseUI_SceneList)Job.Field(music, "m_SceneList");
            DragToDock((UIDraggablePanel)Job.Field(scenes, "m_ParentPanel"), Array.Find(scenes.GetComponentsInChildren<MusicChooseUI_SceneItem>(), r => r.SceneID == scene).transform, (Transform)Job.Field(scenes, "m_Dock"));
            // mTempScene is private, so it is read through Job.Field.
            Assert.True(Job.RunUntil(() => (int)Job.Field(music, "mTempScene") == scene), "the scene at the dock was not chosen");

            MusicChooseUI_SongItem song = null;
            // A row with id 0 is skipped, as is the room's current song, so that the choice
            // changes the song.
            Assert.True(Job.RunUntil(() => (song = Array.Find(music.GetComponentsInChildren<MusicChooseUI_SongItem>(), r => r.ID != 0 && r.ID != RoomData.ChoosedSongID)) != null), "no song row");
            Job.Click((UIButtonMessage)Job.Field(song, "m_MusicButton"), "OnClick");
            Job.Click(music, "OnClickConfirmBtn");
            Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_musicchoose)), "the music window did not close");
            // After the confirm, the room holds the mode, the scene and the song chosen above.
            Assert.Equal(mode, RoomData.ChoosedSongMode);
            Assert.Equal(scene, RoomData.ChoosedScene);
            Assert.Equal(song.ID, RoomData.ChoosedSongID);
            Leave();
        }

        /// <summary>
        /// A drag of the strip's panel that brings the row to the dock, as a touch drags it.
        /// </summary>
        private static void DragToDock(UIDraggablePanel panel, Transform row, Transform dock)
        {
            // The move is the dock's position minus the row's, both in the panel parent's space.
            // With the row at (0,-120) and the dock at (0,0), the drag is (0,120).
            Vector3 move = panel.transform.parent.InverseTransformPoint(dock.position) - panel.transform.parent.InverseTransformPoint(row.position);
            // Press, drag and release, in that order, as a touch does.
            panel.Press(true);
            panel.Drag(new Vector2(move.x, move.y));
            panel.Press(false);
        }

        /// <summary>
        /// A role whose clothes carry the Starlight suit's effects on each of its parts (the jeans take the
        /// suit's seal) has its theme, with the create-room power: the create dialog offers the theme room,
        /// the room made with it carries the theme, and its switch button, after the countdown of the room
        /// switch window, takes the room to an amusement room of the theme.
        /// </summary>
        [Fact]
        public void AThemeRoomMadeWithTheSuitsThemeSwitchesToItsAmusementRoom()
        {
            // The cloth of item type 10901 is looked up in the bag; its column and index name it
            // in the effect message.
            PrideLor.Client.Network.Item.CItemBase jeans = CommonLogicData.MainPlayer.RoleItem.GetItemByType(10901);
            NetworkMgr.SendMsg(new PrideLor.Client.Network.Player.GameMsg_C2S_ReplaceClothEffect() { m_nClothColumn = jeans.m_nColumn, m_nClothSlot = jeans.m_nIndex, m_nEffectId = 1201 });
            // Polls until the theme check reports the create-room power, which needs the server's
            // answer to the effect message.
            Assert.True(Job.RunUntil(() => new PrideLor.Client.Logic.ThemeCheck.ThemeCheckBase().GetHasPowerCount(EClothEffectPower.CreateRoom) > 0), "no suit");

            LobbyUI_Ctrl lobby = ToLobby();
            Job.Click(lobby, "OnCreateBtnClick");
            LobbyUI_DCreateRoom create = (LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI");
            UICheckbox theme = (UICheckbox)Job.Field(create, "m_CreateThemeCheck");
            // The theme box is checked only once it shows, and it is then set by its property.
            Assert.True(theme.gameObject.activeSelf, "no theme room offered");
            theme.isChecked = true;
            Job.Click(create, "OnConfirmClick");
            RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room);
            // A nonzero theme id shows that the room carries the theme.
            uint themeID = RoomData.ClothEffectTransformID;
            Assert.NotEqual(0u, themeID);

            // The same capture of the yes callback, here for the switch to an amusement room.
            CallBKNoData yes = null;
            Callback<string, CallBKNoData, CallBKNoData> ask = (tip, y, n) => yes = y;
            Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            Job.Click(room, "OnClickBtnSwitch");
            Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            yes();
            Job.Shown<UI_ThemeRoomSwitchCtrl>(UIFlag.ui_themeroomswitch);
            // The amusement room carries the room's theme id, and the main role is its host.
            AmusementUI_Control amusement = Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 1500);
            Assert.Equal((int)themeID, PrideLor.Client.Logic.Amusement.AmusementData.m_ClothEffectTransformID);
            Assert.True(PrideLor.Client.Logic.Amusement.AmusementData.m_IsHost);

            // Captured again for the back button's own yes/no question, which leads to the world.
            ask = (tip, y, n) => yes = y;
            Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            Job.Click(amusement, "OnClickBackBtn");
            Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            yes();
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_amusementroom), 1500), "did not get back to the world");
        }

        /// <summary>
        /// The music window's mode strip: each mode brought to the dock is named in the window's brief
        /// by its own row of the mode table.
        /// </summary>
        [Fact]
        public void TheMusicWindowNamesTheModeAtTheDock()
        {
            RoomUI_Control room = CreateRoom();
            Job.Click(room, "OnClickSetBtn");
            MusicChooseUI_Control music = Job.Shown<MusicChooseUI_Control>(UIFlag.ui_musicchoose);
            Assert.True(Job.RunUntil(() => music.ReadyShow), "the music window did not get ready");
            MusicChooseUI_ModeList modes = (MusicChooseUI_ModeList)Job.Field(music, "m_ModeList");
            UILabel name = (UILabel)Job.Field((MusicChooseUI_Briefing)Job.Field(music, "m_Brief"), "m_ModeName");
            // The names are indexed by the mode's offset from HeartBeat: HeartBeat is 0,
            // "Heartbeat", and SuperOsu is 3, "Super Osu". The loop needs the four modes to be
            // numbered one after another.
            string[] names = { "Heartbeat", "Audition", "Rainbow", "Super Osu" };
            for (SongMode mode = SongMode.HeartBeat; mode <= SongMode.SuperOsu; mode++)
            {
                DragToDock((UIDraggablePanel)Job.Field(modes, "m_ParentPanel"), Array.Find(modes.GetComponentsInChildren<MusicChooseUI_ModeItem>(), r => r.Mode == mode).transform, (Transform)Job.Field(modes, "m_Dock"));
                Assert.True(Job.RunUntil(() => music.mTempMode == mode), "the mode at the dock was not chosen");
                Assert.Equal(names[mode - SongMode.HeartBeat], name.text);
            }
            // Closed without a confirm, so the room's choice stays as it was.
            Job.Click(music, "OnClickCloseBtn");
            Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_musicchoose)), "the music window did not close");
            Leave();
        }

        /// <summary>
        /// A photo taken in a room window by the photo button it holds: the broadcast scroller is hidden for
        /// the shot and shown again, and the sharing window opens with the shot.
        /// </summary>
        [Fact]
        public void APhotoTakenInARoomWindow()
        {
            CreateRoom();
            // The scroller's object is taken from the camera that the chat scroller singleton
            // holds.
            GameObject scroller = ((Camera)Job.Field(ChatUI_ScrollAnCtrl.Instance, "m_MainCamera")).gameObject;
            Job.Click(UnityEngine.Object.FindObjectOfType<PhotoCaptureControl>(), "OnClickPhotoBtn");
            // Hidden straight after the click, which is while the shot is taken.
            Assert.False(scroller.activeSelf);
            CommunitySharingUI_Ctrl sharing = Job.Shown<CommunitySharingUI_Ctrl>(UIFlag.ui_communitysharing);
            Assert.NotNull(((UITexture)Job.Field(sharing, "m_PhotoTexture")).mainTexture);
            // Shown again by the time the sharing window is up.
            Assert.True(scroller.activeSelf);
            Job.Click(sharing, "OnCloseClickEvent");
            Leave();
        }
    }
}
