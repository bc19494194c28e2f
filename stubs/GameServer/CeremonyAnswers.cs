// Stand-in for the game server's dance group ceremony: applying for it, its room (guests, the applicant, the newcomers made rookies and their introductions), the ceremony itself with its praises, and its records.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace GameServer
{
    /// <summary>
    /// A group's leader (or vice leader) applies for the group's ceremony from the ceremony square
    /// (the client's own square until then): FreeCeremonies a group's first, then ApplyPrice gold
    /// each. The ceremony opens on the applicant's line (CeremonyState_Open, told to every member)
    /// and its room holds the applicant (the host), the members who enter and, among the newcomers
    /// (members who joined and have had no ceremony yet), up to MaxRookies rookies the host
    /// seats, each with an introduction of its own. The host starts the ceremony: every guest
    /// goes in, and each may praise the rookies, FreePraises times free, then PraisePrice gold a
    /// praise. The ceremony ends as its last guest leaves: the rookies are newcomers no more, the
    /// ceremony is kept as a record of the praises each rookie gained and from whom, and the
    /// group's ceremony is closed again (CeremonyState_NoOpen). The host leaving the square
    /// before the start closes the room.
    /// </summary>
    public class CeremonyAnswers
    {
        public const byte FreeCeremonies = 1;
        /// <summary>The money type the ceremony windows read as gold.</summary>
        public const byte MoneyGold = (byte)Money_Type.GoldCoin;
        public const uint ApplyPrice = 100;
        public const byte FreePraises = 1;
        public const uint PraisePrice = 10;
        public const float PraiseSeconds = 60f;
        /// <summary>The seconds the square counts down from its opening.</summary>
        public const float SquareSeconds = 600f;
        public const int MaxRookies = 8;

        // CeremonyErrorTypr; the tips table gives each its text ("Ceremony_<request>Res_<code>").
        public const byte ResultOK = 0;
        public const byte ResultNoRight = 1;
        public const byte ResultNoMoney = 2;
        public const byte ResultNotMember = 3;
        public const byte ResultRunning = 4;
        public const byte ResultNotOpen = 6;
        public const byte ResultNotNewcomer = 8;
        public const byte ResultSeatTaken = 9;
        public const byte ResultSeatWrong = 10;
        public const byte ResultNotRookie = 11;
        public const byte ResultNoRookie = 12;
        public const byte ResultNotInRoom = 13;

        public class Rookie
        {
            public uint m_nRoleID;
            public int m_nIndex;
            public string m_strIntroduction = string.Empty;
            /// <summary>The praises gained, by praiser.</summary>
            public Dictionary<uint, int> m_Praises = new Dictionary<uint, int>();
        }

        public class Ceremony
        {
            public DanceGroupAnswers.Group m_Group;
            public int m_nLineID;
            public uint m_nApplicantID;
            public DateTime m_OpenTime = DateTime.UtcNow;
            public bool m_bStarted;
            /// <summary>The roles in the room, in the order they came.</summary>
            public List<uint> m_Guests = new List<uint>();
            public List<Rookie> m_Rookies = new List<Rookie>();
            /// <summary>The praises each guest gave, for the free ones.</summary>
            public Dictionary<uint, int> m_Given = new Dictionary<uint, int>();

            public Rookie RookieOf(uint roleID)
            {
                return m_Rookies.Find(r => r.m_nRoleID == roleID);
            }
        }

        public class Record
        {
            public uint m_nLogID;
            public uint m_nApplicantID;
            public string m_strApplicantName = string.Empty;
            public uint m_nDate;
            public List<Rookie> m_Rookies = new List<Rookie>();
        }

        private readonly GameServer m_Server;
        private readonly DanceGroupAnswers m_Groups;
        private readonly Dictionary<uint, Ceremony> m_Ceremonies = new Dictionary<uint, Ceremony>();
        private readonly Dictionary<uint, List<Record>> m_Records = new Dictionary<uint, List<Record>>();
        private readonly Dictionary<uint, string> m_Names = new Dictionary<uint, string>();
        private uint m_nNextLogID = 1;

        public CeremonyAnswers(GameServer server, DanceGroupAnswers groups)
        {
            m_Server = server;
            m_Groups = groups;
        }

        public static CeremonyAnswers Attach(GameServer server, DanceGroupAnswers groups)
        {
            CeremonyAnswers a = new CeremonyAnswers(server, groups);
            server.Register(GameMsgType.MSG_C2S_RequestApplyCeremony, a.OnApply);
            server.Register(GameMsgType.MSG_C2S_RequestEnterCeremony, a.OnEnter);
            server.Register(GameMsgType.MSG_C2S_RequestRefreshCeremony, a.OnRefresh);
            server.Register(GameMsgType.MSG_C2S_RequestQuitCeremony, a.OnQuit);
            server.Register(GameMsgType.MSG_C2S_KickCeremonyPlayer, a.OnKick);
            server.Register(GameMsgType.MSG_C2S_SetCeremonyRookie, a.OnSetRookie);
            server.Register(GameMsgType.MSG_C2S_CancelCeremonyRookie, a.OnCancelRookie);
            server.Register(GameMsgType.MSG_C2S_SaveCeremonyIntruduction, a.OnSaveIntroduction);
            server.Register(GameMsgType.MSG_C2S_RequestStartCeremony, a.OnStart);
            server.Register(GameMsgType.MSG_C2S_RequestPraiseRookie, a.OnPraise);
            server.Register(GameMsgType.MSG_C2S_RequestCeremonyRecord, a.OnRecord);
            server.Register(GameMsgType.MSG_C2S_RequestCeremonyPraise, a.OnPraiseList);
            server.RoleEntered.Add((session, account) =>
            {
                a.SendConfig(session);
                DanceGroupAnswers.Group group = groups.GroupOfRole(account.m_Role.m_nRoleID);
                if (group != null)
                {
                    a.SendState(session, group);
                }
            });
            groups.Joined += a.SendState;
            groups.Left += a.OnLeftGroup;
            server.RoomMates.Add(a.MatesOf);
            return a;
        }

        #region state

        private Ceremony CeremonyOf(DanceGroupAnswers.Group group)
        {
            Ceremony ceremony;
            return group != null && m_Ceremonies.TryGetValue(group.m_nGroupID, out ceremony) ? ceremony : null;
        }

        /// <summary>
        /// The ceremony whose room holds the role; null: none.
        /// </summary>
        private Ceremony RoomOf(Role role, out DanceGroupAnswers.Group group)
        {
            group = role != null ? m_Groups.GroupOfRole(role.m_nRoleID) : null;
            Ceremony ceremony = CeremonyOf(group);
            return ceremony != null && ceremony.m_Guests.Contains(role.m_nRoleID) ? ceremony : null;
        }

        /// <summary>
        /// The guests of the ceremony square the role walks in; null when it is in none.
        /// </summary>
        private IEnumerable<uint> MatesOf(Session session, SceneMove scene)
        {
            DanceGroupAnswers.Group group;
            Ceremony ceremony = scene == SceneMove.CeremonyOut ? RoomOf(session.Role, out group) : null;
            return ceremony != null ? new List<uint>(ceremony.m_Guests) : null;
        }

        private void SendConfig(Session session)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncCeremonyConfig, w =>
            {
                w.PutByte(FreeCeremonies);
                w.PutByte(MoneyGold);
                w.PutUInt(ApplyPrice);
                w.PutByte(FreePraises);
                w.PutByte(MoneyGold);
                w.PutUInt(PraisePrice);
                w.PutFloat(PraiseSeconds);
            }));
        }

        private void SendState(Session session, DanceGroupAnswers.Group group)
        {
            session.Send(StateOf(group));
        }

        /// <summary>
        /// SyncCeremonyState: the group's ceremony open (CeremonyState_Open) on its line, or not.
        /// </summary>
        private GameMsgBase StateOf(DanceGroupAnswers.Group group)
        {
            Ceremony ceremony = CeremonyOf(group);
            return new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncCeremonyState, w =>
            {
                w.PutByte(ceremony != null ? CeremonyState.CeremonyState_Open : CeremonyState.CeremonyState_NoOpen);
                w.PutInt(ceremony != null ? ceremony.m_nLineID : 0);
                w.PutString(ceremony != null ? string.Format(GameServer.LineNameFormat, ceremony.m_nLineID) : string.Empty);
            });
        }

        private void SendToRoom(Ceremony ceremony, GameMsgBase msg, uint except)
        {
            m_Server.SendToRoles(ceremony.m_Guests, except, msg);
        }

        #endregion

        #region writers (in the order the client's DoDecode reads)

        /// <summary>
        /// CeremonyPlayerShowInfo: a guest's base info; the host's and the rookies' with their
        /// looks (at the square's origin).
        /// </summary>
        private void PutPlayer(NetWriteBuffer w, Ceremony ceremony, uint roleID)
        {
            Session session = m_Server.SessionOfRole(roleID);
            Account account = session != null ? session.m_Account : m_Server.AccountOfRole(roleID);
            Role role = account.m_Role;
            DanceGroupAnswers.Group group = ceremony.m_Group;
            DanceGroupAnswers.Member member = group.MemberOf(roleID);
            Rookie rookie = ceremony.RookieOf(roleID);
            byte type = roleID == ceremony.m_nApplicantID ? (byte)ECeremonyPlayerType.Host : rookie != null ? (byte)ECeremonyPlayerType.Rookie : (byte)ECeremonyPlayerType.Type_Guest;
            w.PutUInt(roleID);
            w.PutString(role.m_strName);
            w.PutByte(role.m_nSex);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte(member != null ? (byte)member.m_Position : (byte)0);
            w.PutByte(group.m_Newcomers.Contains(roleID) ? (byte)EClanTitleType.CREW_JOINER : (byte)EClanTitleType.CREW_NONE);
            w.PutByte(type);
            w.PutInt(rookie != null ? rookie.m_nIndex : 0);
            if (type == 0)
            {
                return;
            }
            w.PutUShort(group.m_nBadge);
            w.PutUShort(group.m_nEffect);
            w.PutString(group.m_strName);
            w.PutByte(0);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutByte(role.m_nSkin);
            w.PutUShort(0);
            RoleOut.PutLooks(w, m_Server, account);
            w.PutUShort(0);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(0);
        }

        /// <summary>
        /// CeremonyRoomInfo: the square calling its guests (EDanceGroupCeremonyState.Summon), the
        /// seconds left, the guests.
        /// </summary>
        private void PutRoom(NetWriteBuffer w, Ceremony ceremony)
        {
            w.PutByte((byte)EDanceGroupCeremonyState.Summon);
            w.PutFloat(Math.Max(0f, SquareSeconds - (float)(DateTime.UtcNow - ceremony.m_OpenTime).TotalSeconds));
            w.PutUShort((ushort)ceremony.m_Guests.Count);
            foreach (uint roleID in ceremony.m_Guests)
            {
                PutPlayer(w, ceremony, roleID);
            }
        }

        private static void PutQuit(NetWriteBuffer w, byte result, ECeremonyRoomQuitType type, uint kicker, byte quitTo)
        {
            w.PutByte(result);
            w.PutByte((byte)type);
            w.PutUInt(kicker);
            w.PutByte(quitTo);
        }

        #endregion

        #region the square

        /// <summary>
        /// The applicant's square becomes the group's ceremony room, the members hear it open.
        /// </summary>
        private void OnApply(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_RequestApplyCeremony>(session, body) == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            DanceGroupAnswers.Member member = group != null ? group.MemberOf(role.m_nRoleID) : null;
            byte result = member == null ? ResultNotMember
                : member.m_Position < PositionLev.ViceLeader ? ResultNoRight
                : CeremonyOf(group) != null ? ResultRunning
                : group.m_nCeremonyCount >= FreeCeremonies && !m_Groups.Mall.Pay(session, (int)ApplyPrice) ? ResultNoMoney
                : ResultOK;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestApplyCeremonyRes, w => w.PutByte(result)));
            if (result != ResultOK)
            {
                return;
            }
            group.m_nCeremonyCount++;
            Ceremony ceremony = new Ceremony() { m_Group = group, m_nLineID = role.m_nLineID, m_nApplicantID = role.m_nRoleID };
            ceremony.m_Guests.Add(role.m_nRoleID);
            m_Ceremonies[group.m_nGroupID] = ceremony;
            m_Groups.SendToMembers(group, StateOf(group));
            m_Groups.SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncCermonyApplyTimes, w => w.PutByte((byte)group.m_nCeremonyCount)));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshCeremonyRes, w =>
            {
                w.PutByte(ResultOK);
                PutRoom(w, ceremony);
            }));
        }

        private void OnEnter(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_RequestEnterCeremony>(session, body) == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            Ceremony ceremony = CeremonyOf(group);
            byte result = group == null ? ResultNotMember : ceremony == null ? ResultNotOpen : ceremony.m_bStarted ? ResultRunning : ResultOK;
            if (result == ResultOK && !ceremony.m_Guests.Contains(role.m_nRoleID))
            {
                ceremony.m_Guests.Add(role.m_nRoleID);
                SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, w => PutPlayer(w, ceremony, role.m_nRoleID)), role.m_nRoleID);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterCeremonyRes, w =>
            {
                w.PutByte(result);
                if (result == ResultOK)
                {
                    PutRoom(w, ceremony);
                }
                else
                {
                    w.PutByte(0);
                    w.PutFloat(0f);
                    w.PutUShort(0);
                }
            }));
        }

        private void OnRefresh(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_RequestRefreshCeremony>(session, body) == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group;
            Ceremony ceremony = RoomOf(role, out group);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshCeremonyRes, w =>
            {
                w.PutByte(ceremony != null ? ResultOK : ResultNotInRoom);
                if (ceremony != null)
                {
                    PutRoom(w, ceremony);
                }
                else
                {
                    w.PutByte(0);
                    w.PutFloat(0f);
                    w.PutUShort(0);
                }
            }));
        }

        /// <summary>
        /// The guest leaves the square or the ceremony; the host leaving the square closes the room.
        /// </summary>
        private void OnQuit(Session session, GameMsgType msgType, byte[] body)
        {
            QuitIn req = m_Server.Read<QuitIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group;
            Ceremony ceremony = RoomOf(role, out group);
            if (ceremony == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, ResultNotInRoom, ECeremonyRoomQuitType.Left, 0, (byte)req.m_QuitTo)));
                return;
            }
            Remove(ceremony, role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, ResultOK, ECeremonyRoomQuitType.Left, 0, (byte)req.m_QuitTo)));
            if (!ceremony.m_bStarted && role.m_nRoleID == ceremony.m_nApplicantID)
            {
                Close(ceremony, ECeremonyRoomQuitType.DestroyRom);
            }
        }

        /// <summary>
        /// The role leaves the room (its rookie seat with it before the start); the others hear it
        /// gone; the last guest leaving a started ceremony ends it.
        /// </summary>
        private void Remove(Ceremony ceremony, uint roleID)
        {
            ceremony.m_Guests.Remove(roleID);
            if (!ceremony.m_bStarted)
            {
                ceremony.m_Rookies.RemoveAll(r => r.m_nRoleID == roleID);
            }
            SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, w => w.PutUInt(roleID)), 0);
            if (ceremony.m_bStarted && ceremony.m_Guests.Count == 0)
            {
                Finish(ceremony);
            }
        }

        /// <summary>
        /// The room closes before the start: each guest is sent out, the group's ceremony is closed.
        /// </summary>
        private void Close(Ceremony ceremony, ECeremonyRoomQuitType type)
        {
            SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, ResultOK, type, 0, (byte)ECeremonyRoomQuitTo.Default)), 0);
            ceremony.m_Guests.Clear();
            m_Ceremonies.Remove(ceremony.m_Group.m_nGroupID);
            m_Groups.SendToMembers(ceremony.m_Group, StateOf(ceremony.m_Group));
        }

        /// <summary>
        /// The ceremony ends: its rookies are newcomers no more, it is recorded, the group's ceremony
        /// is closed.
        /// </summary>
        private void Finish(Ceremony ceremony)
        {
            DanceGroupAnswers.Group group = ceremony.m_Group;
            Record record = new Record()
            {
                m_nLogID = m_nNextLogID++,
                m_nApplicantID = ceremony.m_nApplicantID,
                m_strApplicantName = NameOf(ceremony.m_nApplicantID),
                m_nDate = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            };
            foreach (Rookie rookie in ceremony.m_Rookies)
            {
                group.m_Newcomers.Remove(rookie.m_nRoleID);
                record.m_Rookies.Add(rookie);
            }
            List<Record> records;
            if (!m_Records.TryGetValue(group.m_nGroupID, out records))
            {
                records = m_Records[group.m_nGroupID] = new List<Record>();
            }
            records.Insert(0, record);
            m_Ceremonies.Remove(group.m_nGroupID);
            m_Groups.SendToMembers(group, StateOf(group));
        }

        private string NameOf(uint roleID)
        {
            Account account = m_Server.AccountOfRole(roleID);
            if (account != null)
            {
                m_Names[roleID] = account.m_Role.m_strName;
            }
            string name;
            return m_Names.TryGetValue(roleID, out name) ? name : string.Empty;
        }

        /// <summary>
        /// A member leaving the group leaves its ceremony room too, told why.
        /// </summary>
        private void OnLeftGroup(DanceGroupAnswers.Group group, Role role, bool kicked)
        {
            Ceremony ceremony = CeremonyOf(group);
            if (ceremony == null || !ceremony.m_Guests.Contains(role.m_nRoleID))
            {
                return;
            }
            Remove(ceremony, role.m_nRoleID);
            ECeremonyRoomQuitType type = kicked ? ECeremonyRoomQuitType.KickedOutDanceGroup : ECeremonyRoomQuitType.SlfeQuitDanceGroup;
            m_Server.SendToRole(role.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, ResultOK, type, 0, (byte)ECeremonyRoomQuitTo.Default)));
            if (!ceremony.m_bStarted && role.m_nRoleID == ceremony.m_nApplicantID)
            {
                Close(ceremony, ECeremonyRoomQuitType.DestroyRom);
            }
        }

        /// <summary>
        /// The host of a room not started yet; null (and the refusal) otherwise.
        /// </summary>
        private Ceremony HostOf(Session session, out byte result)
        {
            Role role = session.Role;
            DanceGroupAnswers.Group group;
            Ceremony ceremony = RoomOf(role, out group);
            result = ceremony == null ? ResultNotInRoom : ceremony.m_nApplicantID != role.m_nRoleID ? ResultNoRight : ceremony.m_bStarted ? ResultRunning : ResultOK;
            return result == ResultOK ? ceremony : null;
        }

        private void OnKick(Session session, GameMsgType msgType, byte[] body)
        {
            KickIn req = m_Server.Read<KickIn>(session, body);
            if (req == null)
            {
                return;
            }
            byte result;
            Ceremony ceremony = HostOf(session, out result);
            if (ceremony != null && (req.m_nRoleId == ceremony.m_nApplicantID || !ceremony.m_Guests.Contains(req.m_nRoleId)))
            {
                result = ResultNotInRoom;
            }
            if (result == ResultOK)
            {
                Remove(ceremony, req.m_nRoleId);
                m_Server.SendToRole(req.m_nRoleId, new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, ResultOK, ECeremonyRoomQuitType.KickedOutRoom, ceremony.m_nApplicantID, (byte)ECeremonyRoomQuitTo.Default)));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_KickCeremonyPlayerRes, w => { w.PutByte(result); w.PutUInt(req.m_nRoleId); }));
        }

        /// <summary>
        /// A newcomer in the room takes a free seat (1 to MaxRookies) as a rookie; the room sees it.
        /// </summary>
        private void OnSetRookie(Session session, GameMsgType msgType, byte[] body)
        {
            SetRookieIn req = m_Server.Read<SetRookieIn>(session, body);
            if (req == null)
            {
                return;
            }
            byte result;
            Ceremony ceremony = HostOf(session, out result);
            if (ceremony != null)
            {
                result = !ceremony.m_Guests.Contains(req.m_nRoleId) ? ResultNotInRoom
                    : !ceremony.m_Group.m_Newcomers.Contains(req.m_nRoleId) || ceremony.RookieOf(req.m_nRoleId) != null ? ResultNotNewcomer
                    : req.m_nRookieIndex < 1 || req.m_nRookieIndex > MaxRookies ? ResultSeatWrong
                    : ceremony.m_Rookies.Exists(r => r.m_nIndex == req.m_nRookieIndex) ? ResultSeatTaken
                    : ResultOK;
            }
            if (result == ResultOK)
            {
                ceremony.m_Rookies.Add(new Rookie() { m_nRoleID = req.m_nRoleId, m_nIndex = req.m_nRookieIndex });
                SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncCeremonyRookie, w =>
                {
                    w.PutUInt(req.m_nRoleId);
                    w.PutBool(true);
                    PutPlayer(w, ceremony, req.m_nRoleId);
                }), 0);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SetCeremonyRookieRes, w => w.PutByte(result)));
        }

        private void OnCancelRookie(Session session, GameMsgType msgType, byte[] body)
        {
            CancelRookieIn req = m_Server.Read<CancelRookieIn>(session, body);
            if (req == null)
            {
                return;
            }
            byte result;
            Ceremony ceremony = HostOf(session, out result);
            if (ceremony != null && ceremony.RookieOf(req.m_nRoleId) == null)
            {
                result = ResultNotRookie;
            }
            if (result == ResultOK)
            {
                ceremony.m_Rookies.RemoveAll(r => r.m_nRoleID == req.m_nRoleId);
                SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncCeremonyRookie, w =>
                {
                    w.PutUInt(req.m_nRoleId);
                    w.PutBool(false);
                }), 0);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CancelCeremonyRookieRes, w => w.PutByte(result)));
        }

        private void OnSaveIntroduction(Session session, GameMsgType msgType, byte[] body)
        {
            IntroductionIn req = m_Server.Read<IntroductionIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group;
            Ceremony ceremony = RoomOf(role, out group);
            Rookie rookie = ceremony != null ? ceremony.RookieOf(role.m_nRoleID) : null;
            byte result = ceremony == null ? ResultNotInRoom : rookie == null ? ResultNotRookie : ceremony.m_bStarted ? ResultRunning : ResultOK;
            if (result == ResultOK)
            {
                rookie.m_strIntroduction = req.m_strIntruduction ?? string.Empty;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes, w => w.PutByte(result)));
        }

        /// <summary>
        /// The host starts the ceremony: every guest goes in with the rookies' seats and introductions.
        /// </summary>
        private void OnStart(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestStartCeremony>(session, body) == null)
            {
                return;
            }
            byte result;
            Ceremony ceremony = HostOf(session, out result);
            if (ceremony != null && ceremony.m_Rookies.Count == 0)
            {
                result = ResultNoRookie;
            }
            if (result != ResultOK)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StartCeremonyRes, w => { w.PutByte(result); w.PutUShort(0); }));
                return;
            }
            ceremony.m_bStarted = true;
            SendToRoom(ceremony, new GameServer.BodyOut(GameMsgType.MSG_S2C_StartCeremonyRes, w =>
            {
                w.PutByte(ResultOK);
                w.PutUShort((ushort)ceremony.m_Rookies.Count);
                foreach (Rookie rookie in ceremony.m_Rookies)
                {
                    w.PutUInt(rookie.m_nRoleID);
                    w.PutInt(rookie.m_nIndex);
                    w.PutString(rookie.m_strIntroduction);
                }
            }), 0);
        }

        #endregion

        #region praises and records

        /// <summary>
        /// A guest of the started ceremony praises a rookie: FreePraises praises free, then
        /// PraisePrice gold each.
        /// </summary>
        private void OnPraise(Session session, GameMsgType msgType, byte[] body)
        {
            PraiseIn req = m_Server.Read<PraiseIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group;
            Ceremony ceremony = RoomOf(role, out group);
            Rookie rookie = ceremony != null ? ceremony.RookieOf(req.m_nRoleID) : null;
            int given;
            if (ceremony == null || !ceremony.m_Given.TryGetValue(role.m_nRoleID, out given))
            {
                given = 0;
            }
            int count = Math.Max(1, req.m_nCount);
            int free = Math.Max(0, Math.Min(count, FreePraises - given));
            byte result = ceremony == null ? ResultNotInRoom
                : !ceremony.m_bStarted ? ResultNotOpen
                : rookie == null || rookie.m_nIndex != req.m_nRookieIndex ? ResultNotRookie
                : count > free && !m_Groups.Mall.Pay(session, (int)PraisePrice * (count - free)) ? ResultNoMoney
                : ResultOK;
            if (result == ResultOK)
            {
                ceremony.m_Given[role.m_nRoleID] = given + count;
                int gained;
                rookie.m_Praises.TryGetValue(role.m_nRoleID, out gained);
                rookie.m_Praises[role.m_nRoleID] = gained + count;
                NameOf(role.m_nRoleID);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestPraiseRookieRes, w => w.PutByte(result)));
        }

        /// <summary>
        /// One ceremony of the group's records a page, the latest first: its applicant, date and
        /// the praises each rookie gained.
        /// </summary>
        private void OnRecord(Session session, GameMsgType msgType, byte[] body)
        {
            RecordIn req = m_Server.Read<RecordIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            List<Record> records;
            if (group == null || !m_Records.TryGetValue(group.m_nGroupID, out records))
            {
                records = new List<Record>();
            }
            int index = Math.Max(0, Math.Min(req.m_nRecordIndex, records.Count - 1));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCeremonyRecordRes, w =>
            {
                w.PutInt(index);
                w.PutInt(records.Count);
                if (records.Count == 0)
                {
                    return;
                }
                Record record = records[index];
                w.PutUInt(record.m_nLogID);
                w.PutUInt(record.m_nApplicantID);
                w.PutString(record.m_strApplicantName);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutUInt(record.m_nDate);
                w.PutUShort((ushort)record.m_Rookies.Count);
                foreach (Rookie rookie in record.m_Rookies)
                {
                    int total = 0;
                    foreach (int count in rookie.m_Praises.Values)
                    {
                        total += count;
                    }
                    w.PutUInt(rookie.m_nRoleID);
                    w.PutString(NameOf(rookie.m_nRoleID));
                    w.PutBool(false);
                    w.PutUShort(0);
                    w.PutInt(total);
                }
            }));
        }

        /// <summary>
        /// A page of who praised a rookie of a recorded ceremony, and how much.
        /// </summary>
        private void OnPraiseList(Session session, GameMsgType msgType, byte[] body)
        {
            PraiseListIn req = m_Server.Read<PraiseListIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            List<Record> records;
            Record record = group != null && m_Records.TryGetValue(group.m_nGroupID, out records) ? records.Find(r => r.m_nLogID == req.m_nLogID) : null;
            Rookie rookie = record != null ? record.m_Rookies.Find(r => r.m_nRoleID == req.m_nRoleID) : null;
            List<KeyValuePair<uint, int>> praises = rookie != null ? new List<KeyValuePair<uint, int>>(rookie.m_Praises) : new List<KeyValuePair<uint, int>>();
            int perPage = Math.Max(1, req.m_nCount);
            int page = Math.Max(0, Math.Min(req.m_nPage, (praises.Count - 1) / perPage));
            List<KeyValuePair<uint, int>> shown = praises.GetRange(Math.Min(praises.Count, page * perPage), Math.Max(0, Math.Min(perPage, praises.Count - page * perPage)));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCeremonyPraiseRes, w =>
            {
                w.PutUInt(req.m_nLogID);
                w.PutUInt(req.m_nRoleID);
                w.PutInt(page);
                w.PutInt(praises.Count);
                w.PutUShort((ushort)shown.Count);
                foreach (KeyValuePair<uint, int> praise in shown)
                {
                    w.PutUInt(praise.Key);
                    w.PutString(NameOf(praise.Key));
                    w.PutBool(false);
                    w.PutUShort(0);
                    w.PutInt(praise.Value);
                }
            }));
        }

        #endregion

        #region requests (the client's classes, read back)

        public class QuitIn : GameMsg_C2S_RequestQuitCeremony
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_QuitTo = (ECeremonyRoomQuitTo)DataIn.GetByte();
                return true;
            }
        }

        public class KickIn : GameMsg_C2S_KickCeremonyPlayer
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleId = DataIn.GetUInt();
                return true;
            }
        }

        public class CancelRookieIn : GameMsg_C2S_CancelCeremonyRookie
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleId = DataIn.GetUInt();
                return true;
            }
        }

        public class SetRookieIn : GameMsg_C2S_SetCeremonyRookie
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleId = DataIn.GetUInt();
                m_nRookieIndex = DataIn.GetInt();
                return true;
            }
        }

        public class IntroductionIn : GameMsg_C2S_SaveCeremonyIntruduction
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strIntruduction = DataIn.GetPerfixString();
                return true;
            }
        }

        public class PraiseIn : GameMsg_C2S_RequestPraiseRookie
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRookieIndex = DataIn.GetInt();
                m_nRoleID = DataIn.GetUInt();
                m_nCount = DataIn.GetInt();
                return true;
            }
        }

        public class RecordIn : GameMsg_C2S_RequestCeremonyRecord
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRecordIndex = DataIn.GetInt();
                return true;
            }
        }

        public class PraiseListIn : GameMsg_C2S_RequestCeremonyPraise
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nLogID = DataIn.GetUInt();
                m_nRoleID = DataIn.GetUInt();
                m_nPage = DataIn.GetInt();
                m_nCount = DataIn.GetInt();
                return true;
            }
        }

        #endregion
    }
}
