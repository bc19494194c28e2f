using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One login for the job tests of an area (a class fixture): the whole stand-in server in-process,
    /// and a new account's new role in the world, entered from the start scene.
    /// </summary>
    public class WorldFixture : IDisposable
    {
        public global::GameServer.GameServer Server;
        public string Account;
        private static int s_nAccount;

        public WorldFixture()
        {
            try
            {
                EngineLoop.Reset();
                Server = global::GameServer.Program.CreateServer();
                Server.Start(global::GameServer.GameServer.DefaultPort);
                EnterWorld();
            }
            catch (Exception)
            {
                // Nothing of a class that could not start stays for the next: the port, the connection, the objects.
                Dispose();
                throw;
            }
        }

        private void EnterWorld()
        {
            Account = "w" + Environment.TickCount + "_" + (++s_nAccount);
            LoginJobTests.EnterWorld(Account);
        }

        /// <summary>
        /// For a test's start (the class's constructor): frames run until the role is where the class's
        /// tests start (inPlace). When it is not in time, as when an earlier test failed halfway and left
        /// it in a match or behind a window, the program starts anew and a new account's role enters the
        /// world on the same server, as at the fixture's start, so that one failure does not fail the
        /// tests after it.
        /// </summary>
        public void EnterAgainUnless(Func<bool> inPlace, int maxFrames = 300)
        {
            if (inPlace() || Job.RunUntil(inPlace, maxFrames))
            {
                return;
            }
            Debug.Log("WorldFixture: the role is not where the test starts; the world is entered anew");
            UIMgr.SetMainUI(UIFlag.none);
            NetworkMgr.Disconnect();
            EngineLoop.Reset();
            EnterWorld();
        }

        /// <summary>
        /// Each step runs even when one before it throws, so that a class's end leaves no connection,
        /// listening port or engine object to the next class.
        /// </summary>
        public void Dispose()
        {
            try
            {
                UIMgr.SetMainUI(UIFlag.none);
                NetworkMgr.Disconnect();
            }
            finally
            {
                try
                {
                    if (Server != null)
                    {
                        Server.Stop();
                    }
                }
                finally
                {
                    EngineLoop.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Steps of a job test: frames run at the loop's pace until a condition holds, and the screens'
    /// own handlers called as their buttons call them.
    /// </summary>
    public static class Job
    {
        /// <summary>
        /// Runs frames until done holds (checked after each frame); false when maxFrames ran first.
        /// </summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int frame = 0; frame < maxFrames; frame++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(5);
                if (done())
                {
                    return true;
                }
            }
            return false;
        }

        public static void Frames(int count)
        {
            RunUntil(() => false, count);
        }

        /// <summary>
        /// The window of the flag once it shows (the test fails when it does not).
        /// </summary>
        public static T Shown<T>(UIFlag flag, int maxFrames = 600) where T : UIWnd
        {
            Assert.True(RunUntil(() => UIMgr.IsUIShowing(flag), maxFrames), flag + " did not show");
            Frames(5);
            return (T)UIMgr.GetUIWnd(flag);
        }

        /// <summary>
        /// Calls the handler as the button wired to it does (SendMessage to the object).
        /// </summary>
        public static void Click(Component target, string handler, object arg = null)
        {
            target.gameObject.SendMessage(handler, arg, SendMessageOptions.RequireReceiver);
        }

        public static object Field(object o, string name)
        {
            return LoginJobTests.Field(o, name);
        }
    }

    /// <summary>
    /// A second role on its own connection to the stand-in server, speaking the game's own message
    /// classes: requests are the game's C2S classes, replies are read by the classes MsgFactory names.
    /// </summary>
    public class SecondClient : IDisposable
    {
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private Thread m_Reader;
        private readonly List<GameMsgBase> m_Received = new List<GameMsgBase>();

        public PlayerAttr Role;

        /// <summary>
        /// Registers the account and creates its role, as the login and create-role screens do.
        /// </summary>
        public SecondClient(string account, string roleName, int port = global::GameServer.GameServer.DefaultPort)
        {
            m_Client = new TcpClient("127.0.0.1", port);
            m_Client.NoDelay = true;
            m_Stream = m_Client.GetStream();
            m_Reader = new Thread(ReadLoop);
            m_Reader.IsBackground = true;
            m_Reader.Start();
            try
            {
                Send(new GameMsg_C2S_CreateAccount() { m_strAccount = account, m_arPwd = "secret1" });
                WaitFor<GameMsg_S2C_RequireCreateRole>(GameMsgType.MSG_S2C_RequireCreateRole);
                Send(new GameMsg_C2S_CreateRole() { m_strName = roleName, m_nSex = Sex_Type.Female });
                GameMsg_S2C_CreateRoleSuc role = WaitFor<GameMsg_S2C_CreateRoleSuc>(GameMsgType.MSG_S2C_CreateRoleSuc);
                Role = new PlayerAttr();
                Role.SerializeAttr(role.GetPacketBuffer("RoleAttr"));
            }
            catch (Exception)
            {
                // A role that could not be made leaves no connection behind (no using disposes it).
                Dispose();
                throw;
            }
        }

        public void Send(GameMsgBase msg)
        {
            byte[] frame = msg.EncodeFrame();
            m_Stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// The first message of the type not taken yet (the test fails when none comes in time).
        /// </summary>
        public T WaitFor<T>(GameMsgType msgType, int timeoutMs = 5000) where T : GameMsgBase
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                lock (m_Received)
                {
                    GameMsgBase msg = m_Received.Find(m => m.MsgType == msgType);
                    if (msg != null)
                    {
                        m_Received.Remove(msg);
                        return (T)msg;
                    }
                }
                Assert.True(DateTime.UtcNow < end, "no " + msgType + " came");
                Thread.Sleep(10);
            }
        }

        private void ReadLoop()
        {
            NetFrameReader reader = new NetFrameReader();
            byte[] buf = new byte[8192];
            try
            {
                int n;
                while ((n = m_Stream.Read(buf, 0, buf.Length)) > 0)
                {
                    reader.Append(buf, n);
                    GameMsgType msgType;
                    byte[] body;
                    while (reader.TryGetFrame(out msgType, out body))
                    {
                        GameMsgBase msg = MsgFactory.CreateMsg(msgType);
                        if (msg != null && msg.Decode(body))
                        {
                            lock (m_Received)
                            {
                                m_Received.Add(msg);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            m_Client.Close();
        }
    }
}
