using System;
using System.Reflection;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LoginJobTests
    {
        internal static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    return f.GetValue(o);
                }
            }
            return null;
        }

        /// <summary>
        /// From the start scene against the stand-in server with its rooms: the login screen's start button,
        /// a new account, a new role and the world screen with the new role as the main player; then the
        /// world's hall button, a new normal room from the lobby, the rhythm music chosen on the music
        /// screen, the room's start button, and the match played to its end: the result screen shows and
        /// the room holds the server's result. Each step is the click handler the screen's button calls.
        /// (One test: the engine stand-in and the game's statics are one program, started once a run.)
        /// </summary>
        [Fact]
        public void NewAccountEntersTheWorldAndPlaysARhythmMatchToTheResult()
        {
            EngineLoop.Reset();
            global::GameServer.GameServer server = new global::GameServer.GameServer();
            global::GameServer.RoomAnswers.Attach(server);
            try
            {
                server.Start(global::GameServer.GameServer.DefaultPort);
                string account = "job" + Environment.TickCount;
                EnterWorld(account);
                Assert.Equal("Nick" + account, CommonLogicData.MainPlayer.RoleAttr.RoleName);

                int step = 0;
                int wait = 0;
                for (int frame = 1; frame <= 3000 && step < 6; frame++)
                {
                    EngineLoop.RunFrame();
                    Thread.Sleep(10);
                    if (step == 0 && ++wait > 60)
                    {
                        UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnHallClick");
                        step = 1;
                        wait = 0;
                    }
                    else if (step == 1 && UIMgr.IsUIShowing(UIFlag.ui_lobby) && ++wait > 60)
                    {
                        LobbyUI_Ctrl lobby = (LobbyUI_Ctrl)UIMgr.GetUIWnd(UIFlag.ui_lobby);
                        lobby.gameObject.SendMessage("OnCheckNormalRoom", true);
                        lobby.gameObject.SendMessage("OnCreateBtnClick");
                        LobbyUI_DCreateRoom create = (LobbyUI_DCreateRoom)Field(lobby, "m_CreateRoomUI");
                        ((UIInput)Field(create, "m_RoomName")).text = "Job room";
                        create.gameObject.SendMessage("OnConfirmClick");
                        step = 2;
                        wait = 0;
                    }
                    else if (step == 2 && UIMgr.IsUIShowing(UIFlag.ui_room) && ++wait > 60)
                    {
                        Assert.True(RoomData.IsHost);
                        UIMgr.GetUIWnd(UIFlag.ui_room).gameObject.SendMessage("OnClickSetBtn");
                        step = 3;
                        wait = 0;
                    }
                    else if (step == 3 && UIMgr.IsUIShowing(UIFlag.ui_musicchoose) && ++wait > 30)
                    {
                        MusicChooseUI_Control music = (MusicChooseUI_Control)UIMgr.GetUIWnd(UIFlag.ui_musicchoose);
                        music.mTempSong = 102;
                        music.mTempMode = SongMode.Rhythm;
                        music.gameObject.SendMessage("OnChooseNormal", true);
                        music.gameObject.SendMessage("OnClickConfirmBtn");
                        step = 4;
                        wait = 0;
                    }
                    else if (step == 4 && RoomData.ChoosedSongID == 102 && !UIMgr.IsUIShowing(UIFlag.ui_musicchoose) && ++wait > 30)
                    {
                        RoomUI_Control room = (RoomUI_Control)UIMgr.GetUIWnd(UIFlag.ui_room);
                        ((RoomUI_StartAreaControl)Field(room, "m_StartArea")).gameObject.SendMessage("OnClickStartBtn");
                        step = 5;
                    }
                    else if (step == 5 && UIMgr.IsUIShowing(UIFlag.ui_score))
                    {
                        step = 6;
                    }
                }
                Assert.Equal(6, step);
                Assert.Equal(SongMode.Rhythm, RoomData.PlaySongMode);
                Assert.False(RoomData.HasInMatch);
                Assert.Equal(1u, RoomData.Me.MarkInfo.Place);
                // No beat was hit: the server grades the missed beats D.
                Assert.Equal(RoomDanceGrade.D, RoomData.Me.MarkInfo.Grade);
            }
            finally
            {
                // The room scene made the room window the main one; the next scene sets its own.
                UIMgr.SetMainUI(UIFlag.none);
                PrideLor.Client.Network.NetworkMgr.Disconnect();
                server.Stop();
                EngineLoop.Reset();
            }
        }

        /// <summary>
        /// The connection drops in the world: the disconnect box's button brings back the login
        /// screen on a new connection without registering the account again; logging in with the
        /// account enters the world with its role, the teaching done.
        /// </summary>
        [Fact]
        public void ReconnectLogsInAgainWithoutRegistering()
        {
            EngineLoop.Reset();
            global::GameServer.GameServer server = global::GameServer.Program.CreateServer();
            int registrations = 0;
            server.RequestReceived += (session, msg) => { if (msg is PrideLor.Client.Network.Login.GameMsg_C2S_CreateAccount) { registrations++; } };
            try
            {
                server.Start(global::GameServer.GameServer.DefaultPort);
                string account = "rec" + Environment.TickCount;
                EnterWorld(account);
                uint roleId = CommonLogicData.MainPlayer.RoleAttr.RoleID;
                server.Sessions.Find(s => s.m_Account != null && s.m_Account.m_strName == account).Close();

                GameExitControl exit = UnityEngine.Object.FindObjectOfType<GameExitControl>();
                Assert.True(Job.RunUntil(() => ((GameObject)Field(exit, "m_HideObject")).activeSelf));
                Assert.Equal(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Disconnect"), ((UILabel)Field(exit, "m_TipsLabel")).text);
                Job.Click(exit, "OnYesClickEvent");
                OwnLoginControl own = Job.Shown<OwnLoginControl>(UIFlag.ui_ownlogin, 900);
                Job.Frames(30);
                Assert.Equal(1, registrations);

                ((UIInput)Field(own, "m_InputAccount")).text = account;
                ((UIInput)Field(own, "m_InputPwd")).text = "secret1";
                Job.Click(own, "OnLoginBtnClick");
                // Entering with a day due to sign shows the sign-in screen over the world.
                SigninUI_Control signin = Job.Shown<SigninUI_Control>(UIFlag.ui_signin, 900);
                Job.Click(signin, "OnClickCloseBtn");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
                Assert.Equal(roleId, CommonLogicData.MainPlayer.RoleAttr.RoleID);
                Assert.True(CommonLogicData.MainPlayer.RoleAttr.CompleteTeachGuide);
            }
            finally
            {
                UIMgr.SetMainUI(UIFlag.none);
                PrideLor.Client.Network.NetworkMgr.Disconnect();
                server.Stop();
                EngineLoop.Reset();
            }
        }

        /// <summary>
        /// A new role is taught before the world: the welcome's style choice and end, then the
        /// teaching guide; the server keeps the chosen style and both flags.
        /// </summary>
        [Fact]
        public void NewRoleIsTaughtOnTheWayToTheWorld()
        {
            EngineLoop.Reset();
            global::GameServer.GameServer server = global::GameServer.Program.CreateServer();
            try
            {
                server.Start(global::GameServer.GameServer.DefaultPort);
                string account = "teach" + Environment.TickCount;
                EnterWorld(account);
                global::GameServer.Role role = server.AccountOfRole(CommonLogicData.MainPlayer.RoleAttr.RoleID).m_Role;
                Assert.Equal(1, role.m_nFaceStyle);
                Assert.True(role.m_bCompleteDanceAni);
                Assert.True(role.m_bCompleteTeachGuide);
                Assert.True(CommonLogicData.MainPlayer.RoleAttr.CompleteDanceAni);
                Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.CompleteTeachGuide), "the client does not know the guide is done");
            }
            finally
            {
                UIMgr.SetMainUI(UIFlag.none);
                PrideLor.Client.Network.NetworkMgr.Disconnect();
                server.Stop();
                EngineLoop.Reset();
            }
        }

        /// <summary>
        /// Runs the start scene's frames until the world screen shows for a new role of the new account.
        /// </summary>
        internal static void EnterWorld(string account)
        {
            // A program that starts anew keeps no login request of an earlier run to send on connecting.
            typeof(PrideLor.Client.Network.NetworkMgr).GetField("s_LoginMsg", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            MethodInfo build = Assembly.Load("Player").GetType("Program").GetMethod("BuildScene", BindingFlags.Static | BindingFlags.NonPublic);
            Assembly game = typeof(MainLogic).Assembly;
            EngineLoop.SceneBuilder = name => build.Invoke(null, new object[] { game, name });
            Application.LoadLevel("GameStart");
            int step = 0;
            int wait = 0;
            for (int frame = 1; frame <= 900 && step < 5; frame++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(10);
                if (step == 0)
                {
                    GameObject login = GameObject.Find("LoginUI");
                    LoginUI_Control ctrl = login != null ? login.GetComponent<LoginUI_Control>() : null;
                    // Start only once the server list is read and the server chosen from it (127.0.0.1).
                    if (ctrl != null && ((BoxCollider)Field(ctrl, "m_Collider")).enabled && ((GameObject)Field(ctrl, "m_ClickTips")).activeSelf
                        && Field(ctrl, "m_ServerInfo") != null)
                    {
                        Assert.Equal("127.0.0.1", PrideLor.Client.Data.Setting.ServerSetting.ServerIP);
                        login.SendMessage("OnClickStart");
                        step = 1;
                    }
                }
                else if (step == 1 && UIMgr.IsUIShowing(UIFlag.ui_ownlogin) && ++wait > 15)
                {
                    OwnLoginControl own = (OwnLoginControl)UIMgr.GetUIWnd(UIFlag.ui_ownlogin);
                    own.gameObject.SendMessage("OnRegBtnClick");
                    OwnLogin_Reg reg = (OwnLogin_Reg)Field(own, "m_RegisterUI");
                    ((UIInput)Field(reg, "m_InputAccount")).text = account;
                    ((UIInput)Field(reg, "m_InputPwd")).text = "secret1";
                    ((UIInput)Field(reg, "m_InputConfirm")).text = "secret1";
                    reg.gameObject.SendMessage("OnNextBtnClick");
                    step = 2;
                    wait = 0;
                }
                else if (step == 2 && UIMgr.IsUIShowing(UIFlag.ui_createrole) && ++wait > 30)
                {
                    CreateRoleControl create = (CreateRoleControl)UIMgr.GetUIWnd(UIFlag.ui_createrole);
                    ((UIInput)Field(create, "m_InputNickName")).text = "Nick" + account;
                    create.gameObject.SendMessage("OnClickCreateBtn");
                    step = 3;
                }
                else if (step == 3 && UIMgr.IsUIShowing(UIFlag.ui_noviceteaching) && ++wait > 15)
                {
                    // A new role starts with the welcome: a style chosen and the welcome ended (the
                    // welcome scene's editor-made graph calls these), then the teaching guide.
                    UIWnd teach = UIMgr.GetUIWnd(UIFlag.ui_noviceteaching);
                    Job.Click(teach, "OnSelectStyle", 1);
                    Job.Click(teach, "OnWelcomEndEvent");
                    wait = 0;
                }
                else if (step == 3 && UIMgr.IsUIShowing(UIFlag.ui_guide) && ++wait > 15)
                {
                    // The teacher's first line; the demonstration dance ends only on its clip's
                    // animation event (the clips are not in the repository), so the guide's skip
                    // button goes on to the world.
                    UIWnd guide = UIMgr.GetUIWnd(UIFlag.ui_guide);
                    Job.Click(guide, "OnClickNext");
                    Job.Click(guide, "OnClickSkip");
                    wait = 0;
                }
                else if (step == 3 && UIMgr.IsUIShowing(UIFlag.ui_activity))
                {
                    // A new role's first entry shows the activity screen over the world, or the sign-in
                    // screen when a day is due to sign.
                    UIMgr.GetUIWnd(UIFlag.ui_activity).gameObject.SendMessage("OnClickReturn");
                    step = 4;
                }
                else if (step == 3 && UIMgr.IsUIShowing(UIFlag.ui_signin))
                {
                    UIMgr.GetUIWnd(UIFlag.ui_signin).gameObject.SendMessage("OnClickCloseBtn");
                    step = 4;
                }
                if (step >= 3 && UIMgr.IsUIShowing(UIFlag.ui_world))
                {
                    step = 5;
                }
            }
            Assert.Equal(5, step);
        }
    }
}
