// Stand-in for the game server: answers the client's messages on 127.0.0.1 from a small in-memory state.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.HeartBeat;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SwitchLine;

namespace GameServer
{
    public class Role
    {
        public uint m_nRoleID;
        public string m_strName = string.Empty;
        public byte m_nSex;
        public byte m_nSkin;
        public int m_nLineID = 1;
        public ushort m_nLevel = 1;
        public uint m_nExp;
        public uint m_nPtBind;
        /// <summary>
        /// yyyyMMdd, empty when the role gave none; the constellation is the client's sign index.
        /// </summary>
        public string m_strBirthday = string.Empty;
        public byte m_nConstellation;
        public bool m_bCompleteDanceAni;
        public bool m_bCompleteTeachGuide;
        /// <summary>
        /// The function guides the role finished, as the client told them (RequestGuideFinish).
        /// </summary>
        public HashSet<GuideType> m_FinishedGuides = new HashSet<GuideType>();
        public byte m_nFaceStyle;
        /// <summary>
        /// The role's server-kept options (GameSettingType), each 0 or 1.
        /// </summary>
        public Dictionary<byte, int> m_Settings = new Dictionary<byte, int>() { { (byte)GameSettingType.AcceptInviteRoom, 1 }, { (byte)GameSettingType.LBS, 0 } };

        /// <summary>
        /// Sets the birthday from its parts and the sign from the month and day, as the client's
        /// birthday window reckons it (signs start on 1.20, 2.19, ... 12.22); false when the date
        /// is no date.
        /// </summary>
        public bool SetBirthday(string year, string month, string day)
        {
            DateTime date;
            if (!DateTime.TryParseExact(year + "-" + month.PadLeft(2, '0') + "-" + day.PadLeft(2, '0'), "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date))
            {
                return false;
            }
            int[] starts = { 120, 219, 321, 420, 521, 622, 723, 823, 923, 1024, 1123, 1222, 1320 };
            int number = date.Month == 1 && date.Day < 20 ? 1300 + date.Day : date.Month * 100 + date.Day;
            for (int i = 0; i < starts.Length - 1; i++)
            {
                if (number >= starts[i] && number < starts[i + 1])
                {
                    m_nConstellation = (byte)i;
                }
            }
            m_strBirthday = date.ToString("yyyyMMdd");
            return true;
        }
    }

    public class Account
    {
        public uint m_nAccountID;
        public string m_strName = string.Empty;
        public string m_strPwd = string.Empty;
        public Role m_Role;
    }

    /// <summary>
    /// One client connection: reads its frames on a thread of its own and answers through Send.
    /// </summary>
    public class Session
    {
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private readonly object m_SendLock = new object();

        public Account m_Account;
        public DateTime m_LastHeartBeat = DateTime.MinValue;

        /// <summary>
        /// The role played on this connection; null before login and before the role is created.
        /// </summary>
        public Role Role
        {
            get { return m_Account != null ? m_Account.m_Role : null; }
        }

        public Session(TcpClient client)
        {
            m_Client = client;
            m_Stream = client.GetStream();
        }

        public NetworkStream Stream
        {
            get { return m_Stream; }
        }

        public void Send(GameMsgBase msg)
        {
            byte[] frame = msg.EncodeFrame();
            lock (m_SendLock)
            {
                try
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    Close();
                }
            }
        }

        public void Close()
        {
            try
            {
                m_Client.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    public delegate void RequestHandler(Session session, GameMsgType msgType, byte[] body);

    /// <summary>
    /// Listens on 127.0.0.1 and answers each request with the messages the client waits for, in
    /// the order its doDecode reads them. Feature answers are added with Register.
    /// </summary>
    public class GameServer
    {
        public const int DefaultPort = 7750;
        public const string LineNameFormat = "Line {0}";

        private TcpListener m_Listener;
        private Thread m_AcceptThread;
        private Timer m_HeartBeatTimer;
        private volatile bool m_bRunning;
        private readonly object m_Lock = new object();
        private List<Session> m_Sessions = new List<Session>();
        private Dictionary<GameMsgType, RequestHandler> m_Handlers = new Dictionary<GameMsgType, RequestHandler>();
        private Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private uint m_nNextAccountID = 1000;
        private uint m_nNextRoleID = 10000;
        private int m_nLineCount = 2;

        /// <summary>
        /// Every handled request, as the game's own class read it.
        /// </summary>
        public event Action<Session, GameMsgBase> RequestReceived;

        /// <summary>
        /// The server started listening, or stopped: for what serves beside it.
        /// </summary>
        public event Action Started;
        public event Action Stopped;

        public GameServer()
        {
            Register(GameMsgType.MSG_C2S_Login, OnLogin);
            Register(GameMsgType.MSG_ACCOUNT_CreateAccount, OnCreateAccount);
            Register(GameMsgType.MSG_C2S_CreateRole, OnCreateRole);
            Register(GameMsgType.MSG_ACCOUNT_HeartBeatResponse, OnHeartBeatResponse);
            Register(GameMsgType.MSG_Account_C2S_GetGameServersInfo, OnGetGameServersInfo);
            Register(GameMsgType.MSG_C2S_SwitchLine, OnSwitchLine);
            Register(GameMsgType.MSG_C2S_PlayerLogout, OnLogout);
            Register(GameMsgType.MSG_C2S_CompleteDanceAni, OnCompleteDanceAni);
            Register(GameMsgType.MSG_C2S_SelectFace, OnSelectFace);
            Register(GameMsgType.MSG_C2S_CompleteTeachGuide, OnCompleteTeachGuide);
            Register(GameMsgType.MSG_C2S_RequestGuideFinish, OnRequestGuideFinish);
            Register(GameMsgType.MSG_C2S_OptionSetting, OnOptionSetting);
            Register(GameMsgType.MSG_C2S_PlayerMoveTo, OnPlayerMoveTo);
            RolePacketWriters.Add(WriteRoleAttr);
            RolePacketWriters.Add(WriteSystemSetting);
        }

        public int Port { get; private set; }

        /// <summary>
        /// Seconds between heartbeat requests to logged-in clients; 0 sends none.
        /// </summary>
        public int HeartBeatSeconds = 30;

        public void Register(GameMsgType msgType, RequestHandler handler)
        {
            m_Handlers[msgType] = handler;
        }

        /// <summary>
        /// The handler registered for the type so far; null when none (an answer that takes a
        /// request over hands the rest on to it).
        /// </summary>
        public RequestHandler HandlerOf(GameMsgType msgType)
        {
            RequestHandler handler;
            return m_Handlers.TryGetValue(msgType, out handler) ? handler : null;
        }

        /// <summary>
        /// Starts listening; port 0 takes a free one (see Port).
        /// </summary>
        public void Start(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            m_bRunning = true;
            m_AcceptThread = new Thread(AcceptLoop);
            m_AcceptThread.IsBackground = true;
            m_AcceptThread.Start();
            if (HeartBeatSeconds > 0)
            {
                m_HeartBeatTimer = new Timer(state => SendHeartBeatRequest(), null, HeartBeatSeconds * 1000, HeartBeatSeconds * 1000);
            }
            if (Started != null)
            {
                Started();
            }
        }

        public void Stop()
        {
            m_bRunning = false;
            if (m_HeartBeatTimer != null)
            {
                m_HeartBeatTimer.Dispose();
                m_HeartBeatTimer = null;
            }
            if (m_Listener != null)
            {
                m_Listener.Stop();
            }
            foreach (Session session in Sessions)
            {
                session.Close();
            }
            if (Stopped != null)
            {
                Stopped();
            }
        }

        public List<Session> Sessions
        {
            get
            {
                lock (m_Lock)
                {
                    return new List<Session>(m_Sessions);
                }
            }
        }

        public void SendHeartBeatRequest()
        {
            foreach (Session session in Sessions)
            {
                if (session.m_Account != null)
                {
                    session.Send(new GameMsg_HeartBeatRequest());
                }
            }
        }

        private void AcceptLoop()
        {
            while (m_bRunning)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Session session = new Session(client);
                lock (m_Lock)
                {
                    m_Sessions.Add(session);
                }
                Thread thread = new Thread(() => ReadLoop(session));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void ReadLoop(Session session)
        {
            NetFrameReader reader = new NetFrameReader();
            byte[] buf = new byte[8192];
            try
            {
                while (true)
                {
                    int n = session.Stream.Read(buf, 0, buf.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    reader.Append(buf, n);
                    GameMsgType msgType;
                    byte[] body;
                    while (reader.TryGetFrame(out msgType, out body))
                    {
                        Handle(session, msgType, body);
                    }
                }
            }
            catch (Exception)
            {
            }
            session.Close();
            lock (m_Lock)
            {
                m_Sessions.Remove(session);
            }
        }

        private void Handle(Session session, GameMsgType msgType, byte[] body)
        {
            RequestHandler handler;
            lock (m_Lock)
            {
                if (!m_Handlers.TryGetValue(msgType, out handler))
                {
                    handler = null;
                }
                if (handler != null)
                {
                    handler(session, msgType, body);
                }
            }
        }

        /// <summary>
        /// Reads a request with the game's class for it; null when the body does not decode.
        /// </summary>
        public T Read<T>(Session session, byte[] body) where T : GameMsgBase, new()
        {
            T msg = new T();
            if (!msg.Decode(body))
            {
                return null;
            }
            if (RequestReceived != null)
            {
                RequestReceived(session, msg);
            }
            return msg;
        }

        private void OnLogin(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_Login req = Read<GameMsg_C2S_Login>(session, body);
            if (req == null)
            {
                return;
            }
            // Platform logins (no account name) sign in by their platform user id.
            string name = req.m_strAccountName.Length > 0 ? req.m_strAccountName : "pid" + req.m_nPID + "_" + req.m_nPUID;
            Account account;
            if (!m_Accounts.TryGetValue(name, out account))
            {
                if (req.m_strAccountName.Length > 0)
                {
                    session.Send(new GameMsg_LoginResult() { nResult = (byte)LoginResult.Result_Failed, m_strError = "Login_AccountNotExist" });
                    return;
                }
                account = AddAccount(name, req.m_arPwd);
            }
            else if (account.m_strPwd != req.m_arPwd)
            {
                session.Send(new GameMsg_LoginResult() { nResult = (byte)LoginResult.Result_Failed, m_strError = "Login_WrongPassword" });
                return;
            }
            EnterAccount(session, account);
        }

        private void OnCreateAccount(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_CreateAccount req = Read<GameMsg_C2S_CreateAccount>(session, body);
            if (req == null)
            {
                return;
            }
            if (req.m_strAccount.Length == 0 || req.m_arPwd.Length == 0)
            {
                session.Send(new GameMsg_S2C_CreateAccountRes() { m_nRes = (byte)CreateAccountRes.INVALID_NAME_OR_PASSWORD, m_strError = "Login_RegInvalidAccount" });
                return;
            }
            if (m_Accounts.ContainsKey(req.m_strAccount))
            {
                session.Send(new GameMsg_S2C_CreateAccountRes() { m_nRes = (byte)CreateAccountRes.DUPLICATED_ACCOUNT_NAME, m_strError = "Login_RegDuplicatedAccount" });
                return;
            }
            Account account = AddAccount(req.m_strAccount, req.m_arPwd);
            session.Send(new GameMsg_S2C_CreateAccountRes() { m_nRes = (byte)CreateAccountRes.CREATE_SUCCESS });
            EnterAccount(session, account);
        }

        private Account AddAccount(string name, string pwd)
        {
            Account account = new Account() { m_nAccountID = ++m_nNextAccountID, m_strName = name, m_strPwd = pwd };
            m_Accounts[name] = account;
            return account;
        }

        /// <summary>
        /// A logged-in account gets the login result, then either the role-creation request or its
        /// role.
        /// </summary>
        private void EnterAccount(Session session, Account account)
        {
            session.m_Account = account;
            session.Send(new GameMsg_LoginResult() { nResult = (byte)LoginResult.Result_Succeed });
            if (account.m_Role == null)
            {
                session.Send(new GameMsg_S2C_RequireCreateRole());
            }
            else
            {
                SendRole(session, account);
            }
        }

        private void OnCreateRole(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_CreateRole req = Read<GameMsg_C2S_CreateRole>(session, body);
            if (req == null || session.m_Account == null)
            {
                return;
            }
            string name = req.m_strName.Trim();
            if (session.m_Account.m_Role != null)
            {
                session.Send(new GameMsg_S2C_CreateRoleFail() { m_strError = "CreateRole_HasRole" });
                return;
            }
            if (name.Length == 0)
            {
                session.Send(new GameMsg_S2C_CreateRoleFail() { m_strError = "CreateRole_EmptyNick" });
                return;
            }
            foreach (Account other in m_Accounts.Values)
            {
                if (other.m_Role != null && other.m_Role.m_strName == name)
                {
                    session.Send(new GameMsg_S2C_CreateRoleFail() { m_strError = "CreateRole_DuplicatedNick" });
                    return;
                }
            }
            Role role = new Role() { m_nRoleID = ++m_nNextRoleID, m_strName = name, m_nSex = (byte)req.m_nSex, m_nSkin = req.m_nSkin };
            role.SetBirthday(req.m_strYear, req.m_strMon, req.m_strDay);
            session.m_Account.m_Role = role;
            SendRole(session, session.m_Account);
        }

        /// <summary>
        /// Writers of the named role data blocks the client's modules read on entering the world.
        /// </summary>
        public List<Action<Account, GameMsg_S2C_CreateRoleSuc>> RolePacketWriters = new List<Action<Account, GameMsg_S2C_CreateRoleSuc>>();

        /// <summary>
        /// Writes the role's item packet (PlayerItem.SerializeItem's layout); null: an empty bag.
        /// </summary>
        public Func<Account, byte[]> ItemPacketWriter;

        /// <summary>
        /// The role's item packet (see ItemPacketWriter); an empty bag without a writer or an account.
        /// </summary>
        public byte[] ItemPacketOf(Account account)
        {
            return ItemPacketWriter != null && account != null ? ItemPacketWriter(account) : new byte[2];
        }

        /// <summary>
        /// Writes the role's dance group sent on entering the world (MSG_S2C_DanceGroupInfo); null: none.
        /// </summary>
        public Action<Account, NetWriteBuffer> DanceGroupWriter;

        /// <summary>
        /// Sends a system mail (receiver role id, title, content, attached items); null: no mail.
        /// </summary>
        public Action<uint, string, string, List<PrideLor.Client.Network.Mail.MailItem>> SystemMail;

        /// <summary>
        /// Publishes news to the info centre (title, text); null: no info centre.
        /// </summary>
        public Action<string, string> PublishNews;

        /// <summary>
        /// Writes the role's black list sent on entering the world (MSG_S2C_BlackList); null: empty.
        /// </summary>
        public Action<Account, NetWriteBuffer> BlackListWriter;

        /// <summary>
        /// Writes the mall goods sent on entering the world (MSG_S2C_MALL_AllGoodsInfo); null: one part, no goods.
        /// </summary>
        public Action<Account, NetWriteBuffer> MallGoodsWriter;

        /// <summary>
        /// The goods a role (role id) wishes for, kept by the mall; null: none.
        /// </summary>
        public Func<uint, List<uint>> Wishes;

        private GameMsg_S2C_CreateRoleSuc MakeRoleMsg(Account account)
        {
            GameMsg_S2C_CreateRoleSuc msg = new GameMsg_S2C_CreateRoleSuc();
            msg.m_strPayment = account.m_nAccountID + "_" + account.m_Role.m_nLineID;
            foreach (Action<Account, GameMsg_S2C_CreateRoleSuc> writer in RolePacketWriters)
            {
                writer(account, msg);
            }
            return msg;
        }

        private void WriteRoleAttr(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            Role role = account.m_Role;
            PlayerAttr attr = new PlayerAttr() { RoleID = role.m_nRoleID, RoleName = role.m_strName, IsBoy = role.m_nSex != (byte)Sex_Type.Female, SkinColor = role.m_nSkin, Level = role.m_nLevel, Exp = role.m_nExp, PtBind = role.m_nPtBind };
            attr.CurLineID = role.m_nLineID;
            attr.CurLineName = string.Format(LineNameFormat, role.m_nLineID);
            attr.EnableAudition = role.m_nLineID == 1;
            attr.Birthday = role.m_strBirthday;
            attr.Constellation = role.m_nConstellation;
            attr.IsCanChangeXingzuo = true;
            // A new role has seen neither the welcome clip nor the teaching.
            attr.CompleteDanceAni = role.m_bCompleteDanceAni;
            attr.CompleteTeachGuide = role.m_bCompleteTeachGuide;
            foreach (GuideType guide in role.m_FinishedGuides)
            {
                attr.SetFinishGuide(guide, true);
            }
            NetWriteBuffer buf = new NetWriteBuffer();
            attr.WriteAttr(buf);
            msg.m_Packets["RoleAttr"] = buf.ToArray();
        }

        /// <summary>
        /// The "SystemSetting" block (SystemManager.LoadSystemSetInfo's layout): recharge and first
        /// recharge open, walking as the default move, a red envelope's worth, no limits, the guides'
        /// music file, and every function switch at the client's default (on, except the hiding switches).
        /// </summary>
        private void WriteSystemSetting(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutBool(true);
            w.PutBool(true);
            w.PutByte((byte)PlayerMoveType.Walk);
            w.PutString(string.Empty);
            w.PutUInt(0);
            w.PutUInt(RedEnvelopeAnswers.RedEnvelopeValue);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutUShort(0);
            w.PutUInt(0);
            w.PutString("guide");
            Array switches = Enum.GetValues(typeof(FunctionSwitch));
            w.PutUShort((ushort)switches.Length);
            foreach (FunctionSwitch func in switches)
            {
                w.PutInt((int)func);
                w.PutBool(func != FunctionSwitch.HideForIos && func != FunctionSwitch.Destory);
            }
            msg.m_Packets["SystemSetting"] = w.ToArray();
        }

        /// <summary>
        /// The role, then what the client waits for before it enters the world: the role's item
        /// packet (see ItemPacketWriter), its black list (BlackListWriter), its dance group (none) and the
        /// mall goods (MallGoodsWriter).
        /// </summary>
        private void SendRole(Session session, Account account)
        {
            session.Send(MakeRoleMsg(account));
            byte[] items = ItemPacketOf(account);
            session.Send(new BodyOut(GameMsgType.MSG_S2C_SerializeItemInfo, w => { w.PutBool(true); w.PutUShort((ushort)items.Length); foreach (byte b in items) { w.PutByte(b); } }));
            session.Send(new BodyOut(GameMsgType.MSG_S2C_BlackList, w => { if (BlackListWriter != null) { BlackListWriter(account, w); } else { w.PutUShort(0); } }));
            session.Send(new BodyOut(GameMsgType.MSG_S2C_DanceGroupInfo, w => { if (DanceGroupWriter != null) { DanceGroupWriter(account, w); } else { w.PutUInt(0); w.PutBool(false); w.PutUShort(0); w.PutBool(false); } }));
            session.Send(new BodyOut(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, w => { if (MallGoodsWriter != null) { MallGoodsWriter(account, w); } else { w.PutUShort(1); w.PutUShort(1); w.PutUShort(0); } }));
            Dictionary<byte, int> settings = account.m_Role.m_Settings;
            session.Send(new BodyOut(GameMsgType.MSG_S2C_SendPlayerSetting, w => { w.PutUShort((ushort)settings.Count); foreach (KeyValuePair<byte, int> setting in settings) { w.PutByte(setting.Key); w.PutInt(setting.Value); } }));
            foreach (Action<Session, Account> entered in RoleEntered)
            {
                entered(session, account);
            }
        }

        /// <summary>
        /// What a role hears after its role data (which clears the client's earlier data), each
        /// time it enters the world.
        /// </summary>
        public List<Action<Session, Account>> RoleEntered = new List<Action<Session, Account>>();

        /// <summary>
        /// An answer whose body the given writer puts, in the order the client's doDecode reads it.
        /// </summary>
        public class BodyOut : GameMsgBase
        {
            private Action<NetWriteBuffer> m_Write;

            public BodyOut(GameMsgType msgType, Action<NetWriteBuffer> write)
                : base(msgType)
            {
                m_Write = write;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                m_Write(DataOut);
                return true;
            }
        }

        private void OnHeartBeatResponse(Session session, GameMsgType msgType, byte[] body)
        {
            if (Read<GameMsg_HeartBeatResponse>(session, body) != null)
            {
                session.m_LastHeartBeat = DateTime.UtcNow;
            }
        }

        private void OnGetGameServersInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_Account_S2C_GetGameServersInfoRes res = new GameMsg_Account_S2C_GetGameServersInfoRes();
            for (int line = 1; line <= m_nLineCount; line++)
            {
                int online = 0;
                foreach (Session other in m_Sessions)
                {
                    if (other.Role != null && other.Role.m_nLineID == line)
                    {
                        online++;
                    }
                }
                res.m_ServerList.Add(new CGameServerInfo() { m_nServerType = (byte)ServerType.All, m_nLineId = line, m_strServerName = string.Format(LineNameFormat, line), m_nOnlinePlayersNum = online, m_nLimitNum = 1000, m_bIsAuditionLine = line == 1 });
            }
            session.Send(res);
        }

        private void OnSwitchLine(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_SwitchLine req = Read<GameMsg_C2S_SwitchLine>(session, body);
            if (req == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            if (req.m_LineId < 1 || req.m_LineId > m_nLineCount)
            {
                session.Send(new GameMsg_S2C_SwitchLineRes() { m_Res = (byte)SwitchLineErrorType.NO_EXIST });
                return;
            }
            session.m_Account.m_Role.m_nLineID = req.m_LineId;
            session.Send(new GameMsg_S2C_SwitchLineRes() { m_Res = (byte)SwitchLineErrorType.SWITCH_SUCC });
            SendRole(session, session.m_Account);
        }

        /// <summary>
        /// The account whose role has the id; null when there is none.
        /// </summary>
        public Account AccountOfRole(uint roleId)
        {
            foreach (Account account in m_Accounts.Values)
            {
                if (account.m_Role != null && account.m_Role.m_nRoleID == roleId)
                {
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// The connection the role is in the world on; null when it is offline.
        /// </summary>
        public Session SessionOfRole(uint roleId)
        {
            foreach (Session session in Sessions)
            {
                if (session.Role != null && session.Role.m_nRoleID == roleId)
                {
                    return session;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the message to the role when it is in the world.
        /// </summary>
        public void SendToRole(uint roleId, GameMsgBase msg)
        {
            Session session = SessionOfRole(roleId);
            if (session != null)
            {
                session.Send(msg);
            }
        }

        /// <summary>
        /// Sends the message to each of the roles that is in the world, but the one excepted (0: none).
        /// </summary>
        public void SendToRoles(IEnumerable<uint> roleIds, uint except, GameMsgBase msg)
        {
            foreach (uint roleId in roleIds)
            {
                if (roleId != except)
                {
                    SendToRole(roleId, msg);
                }
            }
        }

        private void OnCompleteDanceAni(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (Read<GameMsg_C2S_CompleteDanceAni>(session, body) == null || role == null)
            {
                return;
            }
            role.m_bCompleteDanceAni = true;
            session.Send(new GameMsg_S2C_CompleteDanceAniSuc());
        }

        private void OnSelectFace(Session session, GameMsgType msgType, byte[] body)
        {
            SelectFaceIn req = Read<SelectFaceIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            role.m_nFaceStyle = req.m_style;
            session.Send(new GameMsg_S2C_SelectFaceRes());
        }

        private void OnCompleteTeachGuide(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (Read<GameMsg_C2S_CompleteTeachGuide>(session, body) == null || role == null)
            {
                return;
            }
            role.m_bCompleteTeachGuide = true;
            session.Send(new GameMsg_S2C_CompleteTeachGuideSec());
        }

        /// <summary>
        /// A function guide the client shows for the first time is kept as finished (the client
        /// waits for no answer).
        /// </summary>
        private void OnRequestGuideFinish(Session session, GameMsgType msgType, byte[] body)
        {
            RequestGuideFinishIn req = Read<RequestGuideFinishIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            role.m_FinishedGuides.Add((GuideType)req.mGuideType);
        }

        public class RequestGuideFinishIn : GameMsg_C2S_RequestGuideFinish
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                mGuideType = DataIn.GetUInt();
                return true;
            }
        }

        private void OnOptionSetting(Session session, GameMsgType msgType, byte[] body)
        {
            OptionSettingIn req = Read<OptionSettingIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            if (!role.m_Settings.ContainsKey(req.m_nOption))
            {
                session.Send(new BodyOut(GameMsgType.MSG_S2C_OptionSettingFail, w => w.PutString("Unknown option")));
                return;
            }
            role.m_Settings[req.m_nOption] = req.m_bState != 0 ? 1 : 0;
            session.Send(new BodyOut(GameMsgType.MSG_S2C_OptionSettingSuc, w => { w.PutByte(req.m_nOption); w.PutByte(req.m_bState != 0 ? (byte)1 : (byte)0); }));
        }

        public class SelectFaceIn : GameMsg_C2S_SelectFace
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_style = DataIn.GetByte();
                return true;
            }
        }

        public class OptionSettingIn : GameMSG_C2S_OptionSetting
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nOption = DataIn.GetByte();
                m_bState = DataIn.GetByte();
                return true;
            }
        }

        /// <summary>
        /// The rooms roles walk in, one entry per area: the roles in the room that holds the
        /// session's role in the scene (SceneMove) it walks in; null when none of the area's rooms does.
        /// </summary>
        public List<Func<Session, SceneMove, IEnumerable<uint>>> RoomMates = new List<Func<Session, SceneMove, IEnumerable<uint>>>();

        /// <summary>
        /// A role's move goes to the other roles in its room, with the role and in the request's layout.
        /// </summary>
        private void OnPlayerMoveTo(Session session, GameMsgType msgType, byte[] body)
        {
            PlayerMoveToIn req = Read<PlayerMoveToIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            foreach (Func<Session, SceneMove, IEnumerable<uint>> mates in RoomMates)
            {
                IEnumerable<uint> roles = mates(session, (SceneMove)req.m_SceneId);
                if (roles != null)
                {
                    SendToRoles(roles, role.m_nRoleID, new BodyOut(GameMsgType.MSG_S2C_PlayerMoveTo, w =>
                    {
                        w.PutUInt(role.m_nRoleID);
                        w.PutByte(req.m_SceneId);
                        w.PutFloat(req.m_fOrient);
                        w.PutFloat(req.m_fDirectionX);
                        w.PutFloat(req.m_fDirectionZ);
                        w.PutFloat(req.m_fPosX);
                        w.PutFloat(req.m_fPosY);
                        w.PutFloat(req.m_fPosZ);
                    }));
                    return;
                }
            }
        }

        public class PlayerMoveToIn : GameMsg_C2S_PlayerMoveTo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_SceneId = DataIn.GetByte();
                m_fOrient = DataIn.GetFloat();
                m_fDirectionX = DataIn.GetFloat();
                m_fDirectionZ = DataIn.GetFloat();
                m_fPosX = DataIn.GetFloat();
                m_fPosY = DataIn.GetFloat();
                m_fPosZ = DataIn.GetFloat();
                return true;
            }
        }

        private void OnLogout(Session session, GameMsgType msgType, byte[] body)
        {
            Read<GameMsg_C2S_PlayerLogout>(session, body);
            session.m_Account = null;
            session.Close();
        }
    }
}
