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
            server.Start(global::GameServer.GameServer.DefaultPort);
            try
            {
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
