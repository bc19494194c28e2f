/*
 * Drives the amusement park screens by calling their click handlers by name through Job, and
 * checks the static AmusementData that the client fills from server replies. A SecondClient on its
 * own connection to the fixture's server plays the other host or guest: it sends client messages
 * and waits for the server's replies. Every test starts in the world (the constructor sees to
 * that) and ends with Leave, which returns to the world and requires m_RoomId to be 0 again. The
 * bench is scene object 1. Its PlayMakerFSM graph is built inside the graph test from Fsm states
 * and a global transition.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker.Actions;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.PlayMakerExtend;
using PrideLor.Client.Network.Player;
using Stage.Enum;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The amusement park from the world: a room made in the hall, its bench used and left, a second
    /// role's invitations into its room and onto its bench, the time egg screen, and the bench's state
    /// graph kept in step with the second role's.
    /// </summary>
    [Collection("Engine")]
    public class AmusementJobTests : IClassFixture<WorldFixture>
    {
        /// <summary>
        /// The fixture shared by all tests of the class: its server, its account and its way back
        /// into the world.
        /// </summary>
        private readonly WorldFixture m_World;

        /// <summary>
        /// xUnit makes a new instance for each test, so this check runs before every test.
        /// </summary>
        public AmusementJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        /// <summary>
        /// The role hosts the room and uses the bench. The scene's OnClickItem with the bench sets
        /// m_MeItemIndex to 1 and parents the main player under the bench's move-to transform. The
        /// room's stop button sets the index back to 0 and shows the off-device panel.
        /// </summary>
        [Fact]
        public void RoomMadeInTheHallItsBenchUsedAndTheRoomLeft()
        {
            AmusementUI_Control room = CreateRoom();
            Assert.True(AmusementData.m_IsHost);
            // Scene 1 is the park row that CreateRoom picks.
            Assert.Equal(1, AmusementData.m_SceneId);
            Job.Click(CSceneBehaviour.Current, "OnClickItem", Bench());
            // Index 1 here is the same as Bench's scene object index 1.
            Assert.True(Job.RunUntil(() => AmusementData.m_MeItemIndex == 1), "the bench was not used");
            Assert.True(((GameObject)Job.Field(room, "m_OnDeviceUI")).activeSelf);
            Assert.Equal(Bench().GetComponent<PlayerExpressLoveOnDeviceBehaviour>().GetPlayerMoveToTrans(), CommonLogicData.MainPlayer.transform.parent);

            Job.Click(room, "OnClickStopBtn");
            Assert.True(Job.RunUntil(() => AmusementData.m_MeItemIndex == 0), "the bench was not left");
            Assert.True(((GameObject)Job.Field(room, "m_OffDeviceUI")).activeSelf);
            Leave(room);
        }

        /// <summary>
        /// The room's pose button shows the poses of the role's sex; a free pose's row poses the
        /// role, as the room is told.
        /// </summary>
        [Fact]
        public void AFreePoseOfThePoseListPosesTheRole()
        {
            AmusementUI_Control room = CreateRoom();
            Job.Click(room, "OnClickActionBtn");
            SingleActionItem row = null;
            // The rows fill in after the click, so the search runs again each time until a row has
            // a PoseInfo whose UnlockType is None. The assignment inside the lambda keeps that row
            // for the steps below.
            Assert.True(Job.RunUntil(() => (row = Array.Find(room.GetComponentsInChildren<SingleActionItem>(),
                r => Job.Field(r, "m_PoseInfo") != null && ((PoseInfo)Job.Field(r, "m_PoseInfo")).UnlockType == PoseUnlockType.None)) != null), "no free pose listed");
            // The pose ID is read before the click so the test can compare it with m_MePoseID
            // afterwards.
            byte pose = ((PoseInfo)Job.Field(row, "m_PoseInfo")).PoseId;
            // The row gets its own OnClick handler, as a UI click would send it.
            row.gameObject.SendMessage("OnClick");
            Assert.True(Job.RunUntil(() => AmusementData.m_MePoseID == pose), "the role did not pose");
            Leave(room);
        }

        /// <summary>
        /// A second role's room is on the hall's list; a click on its row enters it.
        /// </summary>
        [Fact]
        public void SecondRolesRoomEnteredFromTheHallList()
        {
            // Disposing the client at the end of the using block also happens when an assert
            // throws.
            using (SecondClient host = Second())
            {
                host.Send(new GameMsg_C2S_RequestCreateAmusementRoom() { m_SceneID = 1, m_RoomName = "Listed park" });
                // The room ID from the host's success reply is what identifies the room's row in
                // the hall and the room that is entered.
                uint roomID = host.WaitFor<GameMsg_S2C_RequestCreateAmusementRoomSuc>(GameMsgType.MSG_S2C_CreateAmuseRoomSuc).m_RoomInfo.m_RoomID;
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not in the world");
                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnAmusementClick");
                AmusementHall_Control hall = Job.Shown<AmusementHall_Control>(UIFlag.ui_amusementhall);
                AmusementHall_RoomItem row = null;
                // Rows can arrive after the hall opens, so the search runs again until it finds a
                // row with the host's room ID.
                Assert.True(Job.RunUntil(() => (row = Array.Find(hall.GetComponentsInChildren<AmusementHall_RoomItem>(), r => r.m_nRoomID == roomID)) != null), "the room is not listed");
                Assert.Equal("Listed park", ((UILabel)Job.Field(row, "m_RoomName")).text);
                Job.Click(hall, "OnClickRoom", row.gameObject);
                AmusementUI_Control room = Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 1500);
                Assert.Equal(roomID, AmusementData.m_RoomId);
                // Entering another role's room sets m_RoomId to that room and leaves m_IsHost
                // false.
                Assert.False(AmusementData.m_IsHost);
                Leave(room);
            }
        }

        /// <summary>
        /// The host invites the role by role ID. The invitation arrives as a message box entry.
        /// Confirming it enters the room, and the guest list then holds the host and the role. The
        /// host then sits on item 1 and invites the role onto it. Confirming the request screen
        /// puts the role on item 1 as well.
        /// </summary>
        [Fact]
        public void SecondRolesInvitationsIntoItsRoomAndOntoItsBench()
        {
            using (SecondClient host = Second())
            {
                host.Send(new GameMsg_C2S_RequestCreateAmusementRoom() { m_SceneID = 1, m_RoomName = "Second's park" });
                uint roomID = host.WaitFor<GameMsg_S2C_RequestCreateAmusementRoomSuc>(GameMsgType.MSG_S2C_CreateAmuseRoomSuc).m_RoomInfo.m_RoomID;
                host.Send(new GameMsg_C2S_InviteAmusementPlayer() { mInviteList = { CommonLogicData.MainPlayerID } });
                // The match also requires this room's ID, so other invitation entries in the list
                // do not match.
                Predicate<MsgBoxInfo> invited = m => m.m_UIFlag == UIFlag.ui_amusementinvite && ((AmusementInviteData)m.m_WndData).m_RoomID == roomID;
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(invited)), "no invitation came");
                MsgBoxInfo entry = MsgBoxData.ListMsg.Find(invited);
                // Opens the entry's window with its own data, as opening it from the message box
                // does.
                UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData, UIFlag.ui_msgbox);
                Job.Click(Job.Shown<AmusementInvite_Control>(UIFlag.ui_amusementinvite), "OnConfirmClick");
                AmusementUI_Control room = Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 1500);
                Assert.Equal(roomID, AmusementData.m_RoomId);
                Assert.Equal(2, AmusementData.m_GuestList.Count);

                // The host sits on the item first; the invite that follows is for that item.
                host.Send(new GameMsg_C2S_DoAmusementAction() { m_ActionType = (byte)ACTION_TYPE.USE_ITEM, m_Param = new AmusementActionParam_UseItem() { m_ItemIndex = 1 } });
                host.Send(new GameMsg_C2S_DoAmusementAction() { m_ActionType = (byte)ACTION_TYPE.INVITE, m_Param = new AmusementActionParam_Invite() { m_RoleID = CommonLogicData.MainPlayerID } });
                Job.Click(Job.Shown<AmusementUI_GetRequest>(UIFlag.ui_amusementinvitedevice), "OnClickConfirmBtn");
                Assert.True(Job.RunUntil(() => AmusementData.m_MeItemIndex == 1), "the role did not sit on the bench");
                Assert.Equal(1, AmusementData.GetAmusementGuestById(host.Role.RoleID).m_ItemIndex);
                Leave(room);
            }
        }

        /// <summary>
        /// The room's time egg button opens the egg screen. Once IsRewardLoaded is true, the reward
        /// is expected to hold two entries, 100 money and 200 extra money. The room panel shows its
        /// no-egg object.
        /// </summary>
        [Fact]
        public void TimeEggScreenFromTheRoomShowsWhatAnEggGives()
        {
            AmusementUI_Control room = CreateRoom();
            // Passing true also finds the button on an inactive child.
            Job.Click(room.GetComponentInChildren<TimeEggBtn_Ctrl>(true), "OnClickBtnTimeEgg");
            TimeEggState_Ctrl eggs = Job.Shown<TimeEggState_Ctrl>(UIFlag.ui_timeeggstate);
            Assert.True(Job.RunUntil(() => TimeEggData.IsRewardLoaded), "no time egg reward came");
            Assert.Equal(2, TimeEggData.GetRewardList().Count);
            Assert.Equal(100, TimeEggData.Money);
            Assert.Equal(200, TimeEggData.ExtraMoney);
            TimeEggStateRoom_Ctrl eggRoom = (TimeEggStateRoom_Ctrl)Job.Field(eggs, "m_RoomPanel");
            Assert.True(((GameObject)Job.Field(eggRoom, "m_NoneEgg")).activeSelf);
            Job.Click(eggs, "OnClickBtnClose");
            Leave(room);
        }

        /// <summary>
        /// The bench's state graph (an editor asset: its part is built here, a state whose actions
        /// turn the bench's collider off and play its particles on the broadcast event): the second
        /// role's graph event comes through the server and enters that state; the role's own graph
        /// event goes to the second role.
        /// </summary>
        [Fact]
        public void BenchGraphFollowsTheSecondRolesGraphEvents()
        {
            AmusementUI_Control room = CreateRoom();
            GameObject bench = Bench();
            // The collider and particles give the graph's two actions something to act on.
            BoxCollider collider = bench.AddComponent<BoxCollider>();
            ParticleSystem particles = bench.AddComponent<ParticleSystem>();
            PlayMakerNetWorkInstance instance = bench.GetComponent<PlayMakerNetWorkInstance>();
            Fsm graph = bench.GetComponent<PlayMakerFSM>().Fsm;
            // No StartState is set, so Start enters nothing and ActiveState stays null. When the
            // bench's main event arrives, Event finds no state transition and falls back to the
            // global one, which switches to Open and runs each action's OnEnter in order.
            FsmState open = new FsmState("Open");
            // A new FsmOwnerDefault uses the owner, so GetOwnerDefaultTarget resolves to the bench
            // itself. Enable is false, so the collider is turned off.
            open.Actions.Add(new EnableCollider() { gameObject = new FsmOwnerDefault(), Enable = new FsmBool() { Value = false } });
            open.Actions.Add(new ParticalPlayControl() { m_PS = particles });
            graph.States.Add(open);
            graph.GlobalTransitions.Add(new FsmTransition(instance.m_MainEvent, "Open"));
            Assert.True(Job.RunUntil(() => GameObject.Find("PlayMakerSenceManger") != null));

            using (SecondClient guest = Second())
            {
                guest.Send(new GameMsg_C2S_TryEnterAmusementRoom() { m_RoomId = AmusementData.m_RoomId });
                // The guest's entry reply is awaited under this message type.
                guest.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_CreateAmuseRoomSuc);
                Assert.True(Job.RunUntil(() => AmusementData.m_GuestList.Count == 2));

                PlayMakerNetWorkData guestGraph = new GameObject("GuestBench").AddComponent<PlayMakerNetWorkData>();
                guestGraph.LocationType = SenceLocationType.eSenceLocationType_AmuseRoom;
                // The guest's data names the bench's FSM ID and main event, with the amusement
                // room as the location. The server passes the sync on to the role, and the role's
                // graph then takes the event.
                guestGraph.m_PlayMakerData = new PlayMakerFSMInfo(instance.m_PlayMakerData.m_FSM_ID, instance.m_MainEvent);
                guest.Send(new GameMsg_C2S_PlayMakerSync() { m_PlayMakerData = guestGraph });
                Assert.True(Job.RunUntil(() => graph.ActiveStateName == "Open"), "the graph did not take the event");
                Assert.False(collider.enabled);
                Assert.True(particles.isPlaying);

                // The role's own graph event goes out through the bench. The guest hears it with
                // the bench's FSM ID and event name.
                bench.SendMessage("OnSeverBroadcast");
                GameMsg_S2C_PlayMakerBroadcast heard = guest.WaitFor<GameMsg_S2C_PlayMakerBroadcast>(GameMsgType.MSG_S2C_PlayMakerBroadcast);
                Assert.Equal(instance.m_PlayMakerData.m_FSM_ID, heard.m_FSM_ID);
                Assert.Equal(instance.m_MainEvent, heard.m_FSM_EventName);
            }
            Leave(room);
        }

        /// <summary>
        /// With a second role in the room: the role walks with the room's joystick and the second
        /// role hears the move; the second role's move puts its player where it went.
        /// </summary>
        [Fact]
        public void MovesInTheRoomReachTheOtherRole()
        {
            AmusementUI_Control room = CreateRoom();
            using (SecondClient guest = Second())
            {
                guest.Send(new GameMsg_C2S_TryEnterAmusementRoom() { m_RoomId = AmusementData.m_RoomId });
                guest.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_CreateAmuseRoomSuc);
                Assert.True(Job.RunUntil(() => AmusementData.GetAmusementPlayerById(guest.Role.RoleID) != null), "the second role's player did not come");

                // The flag becomes true once any PlayerMoveTo request reaches the server; |= keeps
                // it true after later messages.
                bool moved = false;
                Action<global::GameServer.Session, GameMsgBase> heard = (session, msg) => moved |= msg is GameMsg_C2S_PlayerMoveTo;
                m_World.Server.RequestReceived += heard;
                JoystickControl stick = JoystickControl.Singletion;
                // The press reads this touch position as where the stick was pushed.
                UICamera.lastTouchPosition = new Vector2(400, 0);
                stick.gameObject.SendMessage("OnPress", true);
                Assert.True(Job.RunUntil(() => moved), "the walk was not sent");
                // The handler is removed before the release so that it does not stay on the shared
                // server after the test.
                m_World.Server.RequestReceived -= heard;
                stick.gameObject.SendMessage("OnPress", false);
                GameMsg_S2C_PlayerMoveTo walk = guest.WaitFor<GameMsg_S2C_PlayerMoveTo>(GameMsgType.MSG_S2C_PlayerMoveTo);
                Assert.Equal(CommonLogicData.MainPlayerID, walk.m_nRoleID);
                Assert.Equal((byte)SceneMove.Amusement, walk.m_nSceneID);
                // Nonzero squared length means the direction is not zero; for example, (1, 0)
                // gives 1.
                Assert.NotEqual(0f, walk.m_fDirectionX * walk.m_fDirectionX + walk.m_fDirectionZ * walk.m_fDirectionZ);

                guest.Send(new GameMsg_C2S_PlayerMoveTo() { m_SceneId = (byte)SceneMove.Amusement, m_fPosX = 2, m_fPosZ = 3 });
                PlayerBase player = AmusementData.GetAmusementPlayerById(guest.Role.RoleID);
                // A move to x 2 and z 3 is expected to place the player at (2, 0, 3), and the
                // guest entry keeps m_fPosX as 2.
                Assert.True(Job.RunUntil(() => player.transform.position == new Vector3(2, 0, 3)), "the second role's player did not move");
                Assert.Equal(2f, AmusementData.GetAmusementGuestById(guest.Role.RoleID).m_fPosX);
            }
            Leave(room);
        }

        private SecondClient Second()
        {
            // Tick count plus a counter gives names such as "a123456_1" and nick "Nicka123456_1".
            // The counter keeps two clients made within the same tick apart.
            string name = "a" + Environment.TickCount + "_" + (++s_Count);
            return new SecondClient(name, "Nick" + name, m_World.Server.Port);
        }

        /// <summary>
        /// Static, because xUnit makes a new instance for each test and the count must keep rising
        /// across them.
        /// </summary>
        private static int s_Count;

        private static GameObject Bench()
        {
            return CSceneBehaviour.Current.GetSceneObjByIndex(1).Go;
        }

        /// <summary>
        /// From the world: the hall's create panel, the park's row picked, confirmed.
        /// </summary>
        internal static AmusementUI_Control CreateRoom()
        {
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not in the world");
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnAmusementClick");
            AmusementHall_Control hall = Job.Shown<AmusementHall_Control>(UIFlag.ui_amusementhall);
            Job.Click(hall, "OnClickCreateBtn");
            AmusementHall_Create create = (AmusementHall_Create)Job.Field(hall, "m_RoomCreate");
            // Takes the park row for scene 1 that has scene info and is not cross-line. If no row
            // matches, Array.Find returns null and the next line throws.
            AmusementHall_TypeItem park = Array.Find(create.GetComponentsInChildren<AmusementHall_TypeItem>(), t => t.m_SceneInfo != null && t.m_SceneID == 1 && !t.m_SceneInfo.m_bCrossLine);
            Job.Click(create, "OnClickRoomType", park.gameObject);
            Job.Click(create, "OnClickConfirmBtn");
            return Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 1500);
        }

        /// <summary>
        /// The room's back button and its yes: back to the world.
        /// </summary>
        internal static void Leave(AmusementUI_Control room)
        {
            // The back button asks through a yes/no tip box message. The listener keeps the yes
            // callback so the test can answer it without the box.
            CallBKNoData yes = null;
            Callback<string, CallBKNoData, CallBKNoData> ask = (tip, y, n) => yes = y;
            Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            Job.Click(room, "OnClickBackBtn");
            // Removed right after the click, so later yes/no boxes are not captured. If no such
            // message came, yes stays null and calling it throws.
            Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            yes();
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_amusementroom), 1500), "did not get back to the world");
            Assert.Equal(0u, AmusementData.m_RoomId);
            // A few more frames run before the next test starts.
            Job.Frames(5);
        }
    }
}
