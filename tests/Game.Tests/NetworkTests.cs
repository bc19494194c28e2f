/*
 * Tests the client network layer end to end. NetworkMgr connects either to a real GameServer or to
 * a bare loopback TcpListener, and the frames written to the socket are decoded and passed to
 * processors registered on NetMsgObserver instances. Messages are only handled when
 * NetworkMgr.Update is called, so every test drives the client through Pump until a condition
 * holds or a deadline passes. Dispose disconnects, detaches every observer a test created, and
 * closes any raw socket, so handlers and sockets do not carry over into the next test.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.SwitchLine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// Every observer a test creates through Observer, so that Dispose can disable and clear
        /// each one after the test.
        /// </summary>
        private List<NetMsgObserver> m_Observers = new List<NetMsgObserver>();
        /// <summary>
        /// Set only by ConnectRaw, which is why Dispose checks this field for null.
        /// </summary>
        private TcpListener m_RawListener;
        /// <summary>
        /// The accepted server-side end of a raw connection, written to by hand or closed to
        /// simulate a lost link.
        /// </summary>
        private TcpClient m_RawPeer;

        public NetworkTests()
        {
            // Runs for each test instance, so both server message types can be decoded from
            // incoming frames. In MessageWithoutProcessorIsDropped the switch-line result decodes
            // but has no processor.
            MsgFactory.AddProductLine(GameMsg_LoginResult.CreateMsg, GameMsgType.MSG_ACCOUNT_LoginResult);
            MsgFactory.AddProductLine(GameMsg_S2C_SwitchLineRes.CreateMsg, GameMsgType.MSG_S2C_SwitchLineRes);
        }

        public void Dispose()
        {
            // The client is disconnected before its observers are detached.
            NetworkMgr.Disconnect();
            foreach (NetMsgObserver observer in m_Observers)
            {
                observer.Disable();
                observer.ClearNetMsgProcessor();
            }
            if (m_RawPeer != null)
            {
                m_RawPeer.Close();
            }
            if (m_RawListener != null)
            {
                m_RawListener.Stop();
            }
        }

        /// <summary>
        /// The observer is recorded whether or not it is enabled, so disabled ones are cleaned up
        /// too.
        /// </summary>
        private NetMsgObserver Observer(bool enabled)
        {
            NetMsgObserver observer = new NetMsgObserver();
            if (enabled)
            {
                observer.Enable();
            }
            m_Observers.Add(observer);
            return observer;
        }

        /// <summary>
        /// Calls NetworkMgr.Update about every 5 ms until the condition returns true or the time
        /// runs out. For example, ms = 150 allows at most about 30 polls. It returns silently on
        /// timeout, so callers assert afterwards. With a null condition it always runs the full
        /// time, which gives late or duplicate messages a chance to arrive.
        /// </summary>
        private static void Pump(Func<bool> until, int ms = 5000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
            while (DateTime.UtcNow < end)
            {
                NetworkMgr.Update();
                if (until != null && until())
                {
                    return;
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Connects the client and pumps until the connect message reports success. The assert
        /// fails the test if that does not happen within Pump's default 5 seconds.
        /// </summary>
        private void ConnectTo(int port)
        {
            bool connected = false;
            // The processor is registered before Connect so the connect result cannot be missed.
            Observer(true).AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connected = ((GAMEMSG_SYSTEM_connect)msg).m_bSucceed);
            NetworkMgr.Connect("127.0.0.1", port);
            Pump(() => connected);
            Assert.True(connected);
        }

        /// <summary>
        /// A plain socket on the other side, to cut and close the stream by hand.
        /// </summary>
        private NetworkStream ConnectRaw()
        {
            // Port 0 lets the operating system choose a free port, which is read back from
            // LocalEndpoint.
            m_RawListener = new TcpListener(IPAddress.Loopback, 0);
            m_RawListener.Start();
            int port = ((IPEndPoint)m_RawListener.LocalEndpoint).Port;
            ConnectTo(port);
            // ConnectTo has already completed the client connection, so the listener has a pending
            // connection to accept here.
            m_RawPeer = m_RawListener.AcceptTcpClient();
            return m_RawPeer.GetStream();
        }

        [Fact]
        public void ServerReadsTheFieldsTheClientWrote()
        {
            global::GameServer.GameServer server = new global::GameServer.GameServer();
            server.HeartBeatSeconds = 0;
            GameMsg_C2S_Login received = null;
            server.RequestReceived += (session, msg) => received = msg as GameMsg_C2S_Login;
            // Started on port 0, so the real port is read from server.Port.
            server.Start(0);
            try
            {
                ConnectTo(server.Port);
                GameMsg_LoginResult result = null;
                Observer(true).AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, msg => result = (GameMsg_LoginResult)msg);

                NetworkMgr.SendMsg(new GameMsg_C2S_Login() { m_nPID = 1, m_nPUID = "p-7", m_strToken = "tok", m_strAccountName = "dancer", m_arPwd = "0123abcd", m_PackageType = 2, m_nVID = 3, m_phoneNumber = "555" });
                // Waiting for the reply also means the server has handled the request before the
                // received fields are checked.
                Pump(() => result != null);

                Assert.NotNull(received);
                Assert.Equal(1, received.m_nPID);
                Assert.Equal("p-7", received.m_nPUID);
                Assert.Equal("tok", received.m_strToken);
                Assert.Equal("dancer", received.m_strAccountName);
                Assert.Equal("0123abcd", received.m_arPwd);
                Assert.Equal(2, received.m_PackageType);
                Assert.Equal(3, received.m_nVID);
                Assert.Equal("555", received.m_phoneNumber);
                // No such account yet, so the answer is a failure.
                Assert.NotNull(result);
                Assert.NotEqual((byte)LoginResult.Result_Succeed, result.nResult);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void FrameSplitAcrossTwoReadsIsDecodedOnce()
        {
            NetworkStream stream = ConnectRaw();
            List<GameMsg_LoginResult> got = new List<GameMsg_LoginResult>();
            Observer(true).AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, msg => got.Add((GameMsg_LoginResult)msg));

            byte[] frame = new GameMsg_LoginResult() { nResult = 1, m_strError = "Login_WrongPassword" }.EncodeFrame();
            // Only the first 5 bytes are sent, so the frame is incomplete after the first read.
            stream.Write(frame, 0, 5);
            stream.Flush();
            Pump(null, 150);
            // A partial frame must not produce a message, even after 150 ms of pumping.
            Assert.Empty(got);
            stream.Write(frame, 5, frame.Length - 5);
            Pump(() => got.Count > 0);
            // An extra wait so that a second decode of the same frame would show up in the count.
            Pump(null, 150);

            Assert.Single(got);
            Assert.Equal(1, got[0].nResult);
            Assert.Equal("Login_WrongPassword", got[0].m_strError);
        }

        [Fact]
        public void MessageWithoutProcessorIsDropped()
        {
            NetworkStream stream = ConnectRaw();
            int results = 0;
            Observer(true).AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, msg => results++);

            // This frame has no processor. It is sent ahead of the observed login result on the
            // same stream, so the count shows the reader moved past it, and IsConnected shows the
            // connection survived it.
            byte[] unobserved = new GameMsg_S2C_SwitchLineRes() { m_Res = 1 }.EncodeFrame();
            byte[] observed = new GameMsg_LoginResult().EncodeFrame();
            stream.Write(unobserved, 0, unobserved.Length);
            stream.Write(observed, 0, observed.Length);
            Pump(() => results > 0);

            Assert.Equal(1, results);
            Assert.True(NetworkMgr.IsConnected);
        }

        [Fact]
        public void DisabledObserverGetsNothing()
        {
            NetworkStream stream = ConnectRaw();
            int enabledCount = 0;
            int disabledCount = 0;
            Observer(true).AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, msg => enabledCount++);
            NetMsgObserver disabled = Observer(true);
            disabled.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, msg => disabledCount++);
            // This observer was enabled and its processor is still attached, so being disabled is
            // the only difference from the first observer.
            disabled.Disable();

            byte[] frame = new GameMsg_LoginResult().EncodeFrame();
            stream.Write(frame, 0, frame.Length);
            Pump(() => enabledCount > 0);
            // Keeps pumping after the first delivery so that a late call on the disabled observer
            // would be counted.
            Pump(null, 100);

            Assert.Equal(1, enabledCount);
            Assert.Equal(0, disabledCount);
        }

        [Fact]
        public void LosingTheConnectionRaisesDisconnectOnce()
        {
            ConnectRaw();
            int disconnects = 0;
            Observer(true).AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, msg => disconnects++);

            // Closing the server-side socket is what ends the client's connection.
            m_RawPeer.Close();
            Pump(() => disconnects > 0);
            // A send after the disconnect, followed by more pumping, checks that no second
            // disconnect message is raised.
            NetworkMgr.SendMsg(new GameMsg_C2S_SwitchLine() { m_LineId = 2 });
            Pump(null, 200);

            Assert.Equal(1, disconnects);
            Assert.False(NetworkMgr.IsConnected);
        }
    }
}
