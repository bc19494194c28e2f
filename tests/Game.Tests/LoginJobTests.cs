using System;
using System.Reflection;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LoginJobTests
    {
        private static object Field(object o, string name)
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
        /// From the start scene against the stand-in server: the login screen's start button, a new
        /// account on the own-account screen, a new role on the create-role screen, and the world screen
        /// with the new role as the main player. Each step is the click handler the screen's button calls.
        /// </summary>
        [Fact]
        public void NewAccountCreatesARoleAndEntersTheWorld()
        {
            EngineLoop.Reset();
            global::GameServer.GameServer server = new global::GameServer.GameServer();
            server.Start(global::GameServer.GameServer.DefaultPort);
            try
            {
                MethodInfo build = Assembly.Load("Player").GetType("Program").GetMethod("BuildScene", BindingFlags.Static | BindingFlags.NonPublic);
                Assembly game = typeof(MainLogic).Assembly;
                EngineLoop.SceneBuilder = name => build.Invoke(null, new object[] { game, name });
                Application.LoadLevel("GameStart");
                string account = "job" + Environment.TickCount;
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
                        // A new role's first entry shows the activity screen over the world.
                        UIMgr.GetUIWnd(UIFlag.ui_activity).gameObject.SendMessage("OnClickReturn");
                        step = 4;
                    }
                    if (step >= 3 && UIMgr.IsUIShowing(UIFlag.ui_world))
                    {
                        step = 5;
                    }
                }
                Assert.Equal(5, step);
                Assert.Equal("Nick" + account, CommonLogicData.MainPlayer.RoleAttr.RoleName);
            }
            finally
            {
                PrideLor.Client.Network.NetworkMgr.Disconnect();
                server.Stop();
                EngineLoop.Reset();
            }
        }
    }
}
