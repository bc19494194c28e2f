using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.Login;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The connection to the game server. A background thread reads the socket and queues what
    /// arrives; Update, run once a frame on the main thread (by NetworkMgrDriver), builds each
    /// message with MsgFactory, decodes it and hands it to the enabled observers. Connecting raises
    /// MSG_SYSTEM_Connect (m_bSucceed tells the outcome); losing the connection raises
    /// MSG_SYSTEM_Disconnect once.
    /// </summary>
    public class NetworkMgr
    {
        private class NetEvent
        {
            public int m_nConnId;
            public GameMsgType m_MsgType;
            public byte[] m_Body;
            public bool m_bSucceed;
        }

        private static readonly object s_Lock = new object();
        private static Queue<NetEvent> s_Events = new Queue<NetEvent>();
        private static TcpClient s_Client = null;
        private static NetworkStream s_Stream = null;
        private static int s_nConnId = 0;
        private static bool s_bConnecting = false;
        private static bool s_bConnected = false;
        private static bool s_bLostRaised = false;
        private static GameMsgBase s_LoginMsg = null;

        public static bool IsConnected
        {
            get { return s_bConnected; }
        }

        /// <summary>
        /// Opens a connection to ip:port (closing any open one) in the background.
        /// </summary>
        public static void Connect(string ip, int port)
        {
            Close();
            NetworkMgrDriver.Ensure();
            int connId;
            lock (s_Lock)
            {
                connId = ++s_nConnId;
                s_bConnecting = true;
                s_bLostRaised = false;
            }
            TcpClient client = new TcpClient();
            client.NoDelay = true;
            s_Client = client;
            Thread thread = new Thread(() => ConnectAndRead(client, ip, port, connId));
            thread.IsBackground = true;
            thread.Name = "NetworkMgr";
            thread.Start();
        }

        /// <summary>
        /// Closes the connection on purpose; this raises no MSG_SYSTEM_Disconnect.
        /// </summary>
        public static void Disconnect()
        {
            Close();
        }

        /// <summary>
        /// Connects again to the server chosen in the settings when there is no connection.
        /// </summary>
        public static void ReConnectNet()
        {
            if (!s_bConnected && !s_bConnecting)
            {
                Connect(ServerSetting.ServerIP, ServerSetting.ServerPort);
            }
        }

        /// <summary>
        /// Sends the last login request again, e.g. after connecting.
        /// </summary>
        public static void SendLoginMessage()
        {
            if (s_LoginMsg != null)
            {
                SendMsg(s_LoginMsg);
            }
        }

        /// <summary>
        /// Writes the message as one frame. Without a connection a login request is kept, a
        /// connection to the chosen server is opened and the request goes out from the connect
        /// handler (SendLoginMessage); other messages are dropped.
        /// </summary>
        public static void SendMsg(GameMsgBase msg)
        {
            if (msg == null)
            {
                return;
            }
            if (msg is GameMsg_C2S_Login)
            {
                s_LoginMsg = msg;
            }
            NetworkMgrDriver.Ensure();
            if (!s_bConnected)
            {
                if (s_LoginMsg == msg)
                {
                    ReConnectNet();
                }
                return;
            }
            byte[] frame = msg.EncodeFrame();
            if (frame == null)
            {
                return;
            }
            try
            {
                s_Stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                Lost(s_nConnId);
            }
        }

        /// <summary>
        /// Main-thread pump: raises the connect/disconnect messages and dispatches every whole
        /// message read before the call. What arrives meanwhile (the answer to a request that a
        /// handler sends) waits for the next call, so that the objects the handlers made have
        /// started and registered their processors first, as a frame's messages are handled once.
        /// </summary>
        public static void Update()
        {
            int count;
            lock (s_Lock)
            {
                count = s_Events.Count;
            }
            while (count-- > 0)
            {
                NetEvent ev;
                lock (s_Lock)
                {
                    if (s_Events.Count == 0)
                    {
                        return;
                    }
                    ev = s_Events.Dequeue();
                    if (ev.m_nConnId != s_nConnId)
                    {
                        continue;
                    }
                }
                if (ev.m_MsgType == GameMsgType.MSG_SYSTEM_Connect)
                {
                    s_bConnecting = false;
                    s_bConnected = ev.m_bSucceed;
                    GAMEMSG_SYSTEM_connect connectMsg = new GAMEMSG_SYSTEM_connect();
                    connectMsg.m_bSucceed = ev.m_bSucceed;
                    NetMsgObserver.Dispatch(connectMsg);
                }
                else if (ev.m_MsgType == GameMsgType.MSG_SYSTEM_Disconnect)
                {
                    Close();
                    NetMsgObserver.Dispatch(new GAMEMSG_SYSTEM_disconnect());
                }
                else
                {
                    DispatchFrame(ev.m_MsgType, ev.m_Body);
                }
            }
        }

        private static void DispatchFrame(GameMsgType msgType, byte[] body)
        {
            if (!NetMsgObserver.IsObserved(msgType))
            {
                return;
            }
            GameMsgBase msg = MsgFactory.CreateMsg(msgType);
            if (msg == null)
            {
                UnityEngine.Debug.LogWarning("NetworkMgr: no message class for " + msgType);
                return;
            }
            bool bDecoded;
            try
            {
                bDecoded = msg.Decode(body);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("NetworkMgr: " + msgType + " failed to decode: " + e.Message);
                bDecoded = false;
            }
            if (!bDecoded)
            {
                UnityEngine.Debug.LogWarning("NetworkMgr: dropped " + msgType + ", body does not decode");
                return;
            }
            NetMsgObserver.Dispatch(msg);
        }

        private static void Close()
        {
            lock (s_Lock)
            {
                ++s_nConnId;
                s_bConnecting = false;
                s_bConnected = false;
            }
            if (s_Client != null)
            {
                try
                {
                    s_Client.Close();
                }
                catch (Exception)
                {
                }
            }
            s_Client = null;
            s_Stream = null;
        }

        private static void Enqueue(NetEvent ev)
        {
            lock (s_Lock)
            {
                if (ev.m_nConnId == s_nConnId)
                {
                    s_Events.Enqueue(ev);
                }
            }
        }

        private static void Lost(int connId)
        {
            lock (s_Lock)
            {
                if (connId != s_nConnId || s_bLostRaised)
                {
                    return;
                }
                s_bLostRaised = true;
            }
            Enqueue(new NetEvent() { m_nConnId = connId, m_MsgType = GameMsgType.MSG_SYSTEM_Disconnect });
        }

        private static void ConnectAndRead(TcpClient client, string ip, int port, int connId)
        {
            NetworkStream stream;
            try
            {
                client.Connect(ip, port);
                stream = client.GetStream();
            }
            catch (Exception)
            {
                Enqueue(new NetEvent() { m_nConnId = connId, m_MsgType = GameMsgType.MSG_SYSTEM_Connect, m_bSucceed = false });
                return;
            }
            lock (s_Lock)
            {
                if (connId != s_nConnId)
                {
                    client.Close();
                    return;
                }
                s_Stream = stream;
                s_bConnected = true;
                s_Events.Enqueue(new NetEvent() { m_nConnId = connId, m_MsgType = GameMsgType.MSG_SYSTEM_Connect, m_bSucceed = true });
            }

            NetFrameReader reader = new NetFrameReader();
            byte[] buf = new byte[8192];
            try
            {
                while (true)
                {
                    int n = stream.Read(buf, 0, buf.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    reader.Append(buf, n);
                    GameMsgType msgType;
                    byte[] body;
                    while (reader.TryGetFrame(out msgType, out body))
                    {
                        if (msgType == GameMsgType.MSG_SYSTEM_Connect || msgType == GameMsgType.MSG_SYSTEM_Disconnect)
                        {
                            continue;
                        }
                        Enqueue(new NetEvent() { m_nConnId = connId, m_MsgType = msgType, m_Body = body });
                    }
                }
            }
            catch (Exception)
            {
            }
            Lost(connId);
        }
    }
}
