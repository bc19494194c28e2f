// Stand-in for the game server's dance rooms: create, enter, leave, start a match, marks and the end of the match.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// The server's rooms. Attach registers the room requests on a GameServer. A room holds up
    /// to 4 dancers and 4 audience; the creator hosts it. Starting sends every player the
    /// match (music and the stage file of its mode, from StreamingAssets/Stage), their loading
    /// progress and the start; the dancers' round marks are passed on to the room, and when every
    /// dancer has ended, the room gets the places and marks.
    /// </summary>
    public class RoomAnswers
    {
        public const int MaxPos = 4;

        public class ServerRoom
        {
            public uint m_nRoomID;
            public RoomWholeInfo m_Info = new RoomWholeInfo();
            public Dictionary<Session, RoomPlayerInfo> m_Players = new Dictionary<Session, RoomPlayerInfo>();
            public Dictionary<Session, uint> m_Marks = new Dictionary<Session, uint>();
            /// <summary>
            /// Each dancer's count of the beats reported at each BeatResultRank (Miss 1 to Perfect 5).
            /// </summary>
            public Dictionary<Session, int[]> m_Ranks = new Dictionary<Session, int[]>();
            public HashSet<Session> m_Ended = new HashSet<Session>();
        }

        private readonly GameServer m_Server;
        private readonly object m_Lock = new object();
        private readonly Dictionary<uint, ServerRoom> m_Rooms = new Dictionary<uint, ServerRoom>();
        private uint m_nNextRoomID = 1;

        /// <summary>
        /// The folder holding Stage/; by default the working folder's StreamingAssets.
        /// </summary>
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public RoomAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static RoomAnswers Attach(GameServer server)
        {
            RoomAnswers rooms = new RoomAnswers(server);
            server.Register(GameMsgType.MSG_C2S_NewCreateRoom, rooms.OnCreateRoom);
            server.Register(GameMsgType.MSG_C2S_NewTryEnterRoom, rooms.OnEnterRoom);
            server.Register(GameMsgType.MSG_C2S_NewQuitRoom, rooms.OnQuitRoom);
            server.Register(GameMsgType.MSG_C2S_QuitRoom, rooms.OnQuitRoom);
            server.Register(GameMsgType.MSG_C2S_StartRoom, rooms.OnStartRoom);
            server.Register(GameMsgType.MSG_C2S_ReportRoundMark, rooms.OnReportRoundMark);
            server.Register(GameMsgType.MSG_C2S_EndRoom, rooms.OnEndRoom);
            server.Register(GameMsgType.MSG_C2S_GetRoomList, rooms.OnGetRoomList);
            server.Register(GameMsgType.MSG_C2S_CreateRoom, rooms.OnLobbyCreateRoom);
            server.Register(GameMsgType.MSG_C2S_ChangeMusicInfo, rooms.OnChangeMusicInfo);
            server.Register(GameMsgType.MSG_C2S_LoadingStartRoomProgress, rooms.OnLoadingProgress);
            return rooms;
        }

        public List<ServerRoom> Rooms
        {
            get
            {
                lock (m_Lock)
                {
                    return new List<ServerRoom>(m_Rooms.Values);
                }
            }
        }

        #region requests

        private void OnCreateRoom(Session session, GameMsgType msgType, byte[] body)
        {
            CreateRoomIn req = m_Server.Read<CreateRoomIn>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = NewRoom(session, req.m_StrRoomName, req.m_StrRoomPwd, req.m_nRoomType);
                session.Send(new RoomSucOut(room.m_Info.m_nRoomType, Snapshot(room)));
            }
        }

        /// <summary>
        /// The lobby's page of rooms (6 to a page) of the asked mode (None: all); with m_bAll
        /// false only the rooms not playing.
        /// </summary>
        private void OnGetRoomList(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_GetRoomList req = m_Server.Read<GameMsg_C2S_GetRoomList>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<ServerRoom> found = new List<ServerRoom>();
                foreach (ServerRoom room in m_Rooms.Values)
                {
                    if ((req.m_nMode == (byte)SongMode.None || req.m_nMode == room.m_Info.m_nMode) && (req.m_bAll || !Started(room)))
                    {
                        found.Add(room);
                    }
                }
                RoomListOut res = new RoomListOut();
                res.m_nCurPage = req.m_nPage;
                res.m_nTotalCount = (ushort)found.Count;
                for (int i = req.m_nPage * PageSize; i < found.Count && i < (req.m_nPage + 1) * PageSize; ++i)
                {
                    res.m_RoomInfoList.Add(Brief(found[i]));
                }
                session.Send(res);
            }
        }

        private void OnLobbyCreateRoom(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_CreateRoom req = m_Server.Read<GameMsg_C2S_CreateRoom>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = NewRoom(session, req.m_strRoomName, req.m_strRoomPwd, req.m_nRoomType);
                session.Send(new GameMsg_S2C_CreateRoomSuc() { m_RoomInfo = Snapshot(room) });
            }
        }

        /// <summary>
        /// The host's choice of scene, music, mode and level, passed to everyone in the room.
        /// </summary>
        private void OnChangeMusicInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ChangeMusicInfo req = m_Server.Read<GameMsg_C2S_ChangeMusicInfo>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null || !room.m_Players[session].m_bIsHost)
                {
                    return;
                }
                room.m_Info.m_nScene = req.m_nScene;
                room.m_Info.m_nMusic = req.m_nMusic;
                room.m_Info.m_nMode = req.m_nMode;
                room.m_Info.m_nLevel = req.m_nLevel;
                MusicInfoOut res = new MusicInfoOut(room.m_Info);
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(res);
                }
            }
        }

        private void OnEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            EnterRoomIn req = m_Server.Read<EnterRoomIn>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room;
                if (!m_Rooms.TryGetValue(req.m_nRoomID, out room))
                {
                    return;
                }
                RoleRoomType type = req.m_nRoleRoomType == (byte)RoleRoomType.Audience ? RoleRoomType.Audience : RoleRoomType.Dancer;
                RoomPlayerInfo info = AddPlayer(room, session, type, false);
                if (info == null)
                {
                    return;
                }
                session.Send(new RoomSucOut(room.m_Info.m_nRoomType, Snapshot(room)));
                foreach (Session other in room.m_Players.Keys)
                {
                    if (other != session)
                    {
                        other.Send(new EnterPlayerOut(info));
                    }
                }
            }
        }

        private void OnQuitRoom(Session session, GameMsgType msgType, byte[] body)
        {
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null)
                {
                    return;
                }
                byte quitTo = body != null && body.Length > 0 ? body[0] : (byte)RoomQuitTo.Lobby;
                LeaveRoom(session, RoomQuitType.Active);
                session.Send(new QuitRoomSucOut((byte)RoomQuitType.Active, quitTo, 0));
            }
        }

        private void OnStartRoom(Session session, GameMsgType msgType, byte[] body)
        {
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null || !room.m_Players[session].m_bIsHost)
                {
                    return;
                }
                room.m_Marks.Clear();
                room.m_Ranks.Clear();
                room.m_Ended.Clear();
                byte[] stage = StageOf((SongMode)room.m_Info.m_nMode);
                string checkKey = "room" + room.m_nRoomID;
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(new PrepareRoomOut(room.m_Info, checkKey, stage));
                }
                foreach (RoomPlayerInfo info in room.m_Players.Values)
                {
                    info.m_nRoleState = (byte)RoleRoomState.Start;
                    foreach (Session player in room.m_Players.Keys)
                    {
                        player.Send(new GameMsg_S2C_PlayerDownloading() { m_nRoleID = info.m_nRoleID, m_nProgress = 100 });
                    }
                }
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(new GameMsg_S2C_StartRoomSuc());
                }
            }
        }

        /// <summary>
        /// A player's loading progress of the match goes to everyone in the room, with its role.
        /// </summary>
        private void OnLoadingProgress(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_LoadingStartRoomProgress req = m_Server.Read<GameMsg_C2S_LoadingStartRoomProgress>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null)
                {
                    return;
                }
                GameMsg_S2C_LoadingStartRoomProgress res = new GameMsg_S2C_LoadingStartRoomProgress();
                res.m_nRoleID = room.m_Players[session].m_nRoleID;
                res.m_nRate = req.m_nRate;
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(res);
                }
            }
        }

        private void OnReportRoundMark(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ReportRoundMark req = m_Server.Read<GameMsg_C2S_ReportRoundMark>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null)
                {
                    return;
                }
                uint mark = 0;
                room.m_Marks.TryGetValue(session, out mark);
                mark += req.m_nMark;
                room.m_Marks[session] = mark;
                int[] ranks = RanksOf(room, session);
                foreach (byte rank in req.m_lstRoundRank)
                {
                    if (rank >= (byte)BeatResultRank.Miss && rank <= (byte)BeatResultRank.Perfect)
                    {
                        ranks[rank]++;
                    }
                }
                room.m_Ranks[session] = ranks;
                RoomPlayerInfo me = room.m_Players[session];
                GameMsg_S2C_SyncRoundMark sync = new GameMsg_S2C_SyncRoundMark();
                sync.m_nDancerPos = me.m_nRolePos;
                sync.m_nRound = req.m_nRound;
                sync.m_nMark = req.m_nMark;
                sync.m_nRank = req.m_nKeyRank;
                foreach (Session other in room.m_Players.Keys)
                {
                    if (other != session)
                    {
                        other.Send(sync);
                    }
                }
            }
        }

        private void OnEndRoom(Session session, GameMsgType msgType, byte[] body)
        {
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null)
                {
                    return;
                }
                room.m_Ended.Add(session);
                foreach (KeyValuePair<Session, RoomPlayerInfo> pair in room.m_Players)
                {
                    if (pair.Value.m_nRoleType == (byte)RoleRoomType.Dancer && !room.m_Ended.Contains(pair.Key))
                    {
                        return;
                    }
                }
                GameMsg_S2C_EndRoomSuc end = Results(room);
                PartnersOut partners = new PartnersOut(room);
                foreach (KeyValuePair<Session, RoomPlayerInfo> pair in room.m_Players)
                {
                    if (room.m_Info.m_nMode == (byte)SongMode.HeartBeat)
                    {
                        pair.Key.Send(partners);
                    }
                    pair.Value.m_nRoleState = pair.Value.m_bIsHost ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.Wait;
                    pair.Key.Send(end);
                }
                room.m_Ended.Clear();
            }
        }

        #endregion

        #region rooms

        public const int PageSize = 6;

        /// <summary>
        /// Opens a room hosted by the player (who leaves any room first): rhythm, easy, scene and
        /// music 1.
        /// </summary>
        private ServerRoom NewRoom(Session session, string name, string pwd, byte roomType)
        {
            LeaveRoom(session, RoomQuitType.Active);
            ServerRoom room = new ServerRoom();
            room.m_nRoomID = m_nNextRoomID++;
            room.m_Info.m_nRoomID = room.m_nRoomID;
            room.m_Info.m_strRoomName = name ?? string.Empty;
            room.m_Info.m_strRoomPwd = pwd ?? string.Empty;
            room.m_Info.m_bHasPwd = room.m_Info.m_strRoomPwd.Length > 0;
            room.m_Info.m_nRoomType = roomType != 0 ? roomType : (byte)CreateRoomType.Normal;
            room.m_Info.m_nScene = 1;
            room.m_Info.m_nMusic = 1;
            room.m_Info.m_nMode = (byte)SongMode.Rhythm;
            room.m_Info.m_nLevel = (byte)SongLevel.Easy;
            m_Rooms[room.m_nRoomID] = room;
            AddPlayer(room, session, RoleRoomType.Dancer, true);
            return room;
        }

        private static bool Started(ServerRoom room)
        {
            foreach (RoomPlayerInfo info in room.m_Players.Values)
            {
                if (info.m_nRoleState == (byte)RoleRoomState.Start)
                {
                    return true;
                }
            }
            return false;
        }

        private static RoomBriefInfo Brief(ServerRoom room)
        {
            RoomBriefInfo brief = new RoomBriefInfo();
            brief.m_nRoomID = room.m_nRoomID;
            brief.m_strRoomName = room.m_Info.m_strRoomName;
            brief.m_bHasPwd = room.m_Info.m_bHasPwd;
            brief.m_bHasStart = Started(room);
            brief.m_nModeID = room.m_Info.m_nMode;
            foreach (RoomPlayerInfo info in room.m_Players.Values)
            {
                if (info.m_nRoleType == (byte)RoleRoomType.Dancer && info.m_nRolePos < MaxPos)
                {
                    brief.m_szPlayerSex[info.m_nRolePos] = (byte)(info.m_bIsBoy ? Sex_Type.Male : Sex_Type.Female);
                }
            }
            return brief;
        }

        /// <summary>
        /// Places ranked by mark (highest first). The grade follows the beats' ranks the dancer
        /// reported: from D when all missed (or none reported) up to SS when all were perfect, a grade
        /// for each fifth of the way from Miss to Perfect on average.
        /// </summary>
        public GameMsg_S2C_EndRoomSuc Results(ServerRoom room)
        {
            GameMsg_S2C_EndRoomSuc end = new GameMsg_S2C_EndRoomSuc();
            List<KeyValuePair<Session, RoomPlayerInfo>> dancers = new List<KeyValuePair<Session, RoomPlayerInfo>>();
            foreach (KeyValuePair<Session, RoomPlayerInfo> pair in room.m_Players)
            {
                if (pair.Value.m_nRoleType == (byte)RoleRoomType.Dancer)
                {
                    dancers.Add(pair);
                }
            }
            dancers.Sort((a, b) => MarkOf(room, b.Key).CompareTo(MarkOf(room, a.Key)));
            for (int i = 0; i < dancers.Count; ++i)
            {
                int pos = dancers[i].Value.m_nRolePos;
                if (pos < 0 || pos >= MaxPos)
                {
                    continue;
                }
                uint mark = MarkOf(room, dancers[i].Key);
                int[] ranks = RanksOf(room, dancers[i].Key);
                int count = 0;
                int sum = 0;
                for (int rank = (int)BeatResultRank.Miss; rank <= (int)BeatResultRank.Perfect; ++rank)
                {
                    count += ranks[rank];
                    sum += ranks[rank] * rank;
                }
                end.m_szDancerPlace[pos] = (byte)(i + 1);
                end.m_szDancerGrade[pos] = (byte)((int)RoomDanceGrade.D + (count > 0 ? (sum - count) * 5 / (4 * count) : 0));
                end.m_szDancerMark[pos] = mark;
                end.m_szDancerExp[pos] = mark / 100;
                end.m_szDancerPerfect[pos] = ranks[(int)BeatResultRank.Perfect];
                end.m_szDancerCool[pos] = ranks[(int)BeatResultRank.Cool];
                end.m_szDancerGood[pos] = ranks[(int)BeatResultRank.Good];
                end.m_szDancerBad[pos] = ranks[(int)BeatResultRank.Bad];
                end.m_szDancerMiss[pos] = ranks[(int)BeatResultRank.Miss];
                if (room.m_Info.m_nMode == (byte)SongMode.HeartBeat)
                {
                    HeartBeatMarkInfo team = end.m_HeartBeatMarkInfo.Find(t => t.m_HeartBeatTeam == PartnersOut.TeamOf(pos));
                    if (team == null)
                    {
                        team = new HeartBeatMarkInfo() { m_HeartBeatTeam = PartnersOut.TeamOf(pos) };
                        end.m_HeartBeatMarkInfo.Add(team);
                    }
                    team.m_HeartBeatTeamMark += mark;
                }
            }
            return end;
        }

        private static uint MarkOf(ServerRoom room, Session session)
        {
            uint mark = 0;
            room.m_Marks.TryGetValue(session, out mark);
            return mark;
        }

        private static int[] RanksOf(ServerRoom room, Session session)
        {
            int[] ranks;
            return room.m_Ranks.TryGetValue(session, out ranks) ? ranks : new int[(int)BeatResultRank.Max];
        }

        private byte[] StageOf(SongMode mode)
        {
            string path = Path.Combine(Path.Combine(DataFolder, "Stage"), mode.ToString() + ".txt");
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        private ServerRoom RoomOf(Session session)
        {
            foreach (ServerRoom room in m_Rooms.Values)
            {
                if (room.m_Players.ContainsKey(session))
                {
                    return room;
                }
            }
            return null;
        }

        /// <summary>
        /// Seats the player at the first free position of the type; null when the type is full.
        /// </summary>
        private RoomPlayerInfo AddPlayer(ServerRoom room, Session session, RoleRoomType type, bool host)
        {
            bool[] taken = new bool[MaxPos];
            foreach (RoomPlayerInfo other in room.m_Players.Values)
            {
                if (other.m_nRoleType == (byte)type && other.m_nRolePos < MaxPos)
                {
                    taken[other.m_nRolePos] = true;
                }
            }
            byte[] posStates = type == RoleRoomType.Dancer ? room.m_Info.m_szPosDancer : room.m_Info.m_szPosAudience;
            int pos = -1;
            for (int i = 0; i < MaxPos; ++i)
            {
                if (!taken[i] && posStates[i] == (byte)RoomPosState.Open)
                {
                    pos = i;
                    break;
                }
            }
            if (pos < 0)
            {
                return null;
            }
            RoomPlayerInfo info = new RoomPlayerInfo();
            Role role = session.m_Account != null ? session.m_Account.m_Role : null;
            if (role != null)
            {
                info.m_nRoleID = role.m_nRoleID;
                info.m_strRoleName = role.m_strName;
                info.m_bIsBoy = role.m_nSex == (byte)Sex_Type.Male;
            }
            info.m_nRoleType = (byte)type;
            info.m_nRolePos = (byte)pos;
            info.m_nRoleState = host ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.Wait;
            info.m_bIsHost = host;
            room.m_Players[session] = info;
            return info;
        }

        /// <summary>
        /// Takes the player out of their room; the others hear who left and who hosts now. An
        /// empty room closes.
        /// </summary>
        private void LeaveRoom(Session session, RoomQuitType quitType)
        {
            ServerRoom room = RoomOf(session);
            if (room == null)
            {
                return;
            }
            RoomPlayerInfo left = room.m_Players[session];
            room.m_Players.Remove(session);
            room.m_Marks.Remove(session);
            room.m_Ended.Remove(session);
            if (room.m_Players.Count == 0)
            {
                m_Rooms.Remove(room.m_nRoomID);
                return;
            }
            RoomPlayerInfo host = null;
            foreach (RoomPlayerInfo other in room.m_Players.Values)
            {
                if (other.m_bIsHost)
                {
                    host = other;
                }
            }
            bool newHost = host == null;
            if (newHost)
            {
                foreach (RoomPlayerInfo other in room.m_Players.Values)
                {
                    if (host == null || (other.m_nRoleType < host.m_nRoleType) ||
                        (other.m_nRoleType == host.m_nRoleType && other.m_nRolePos < host.m_nRolePos))
                    {
                        host = other;
                    }
                }
                host.m_bIsHost = true;
                host.m_nRoleState = (byte)RoleRoomState.Ready;
            }
            QuitPlayerOut quit = new QuitPlayerOut();
            quit.m_nQuitType = (byte)quitType;
            quit.m_nRoleRoomType = left.m_nRoleType;
            quit.m_nRoleRoomPos = left.m_nRolePos;
            quit.m_nHostRoomType = newHost ? host.m_nRoleType : (byte)0;
            quit.m_nHostRoomPos = host.m_nRolePos;
            quit.m_nHostRoomState = host.m_nRoleState;
            quit.m_strRoomPwd = room.m_Info.m_strRoomPwd;
            foreach (Session other in room.m_Players.Keys)
            {
                other.Send(quit);
            }
        }

        private static RoomWholeInfo Snapshot(ServerRoom room)
        {
            RoomWholeInfo info = room.m_Info;
            info.m_lstDancer.Clear();
            info.m_lstAudience.Clear();
            foreach (RoomPlayerInfo player in room.m_Players.Values)
            {
                if (player.m_nRoleType == (byte)RoleRoomType.Audience)
                {
                    info.m_lstAudience.Add(player);
                }
                else
                {
                    info.m_lstDancer.Add(player);
                }
            }
            return info;
        }

        #endregion

        #region the room messages as the server reads and writes them

        public class CreateRoomIn : GameMsg_C2S_NewCreateRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_StrRoomName = DataIn.GetPerfixString();
                m_StrRoomPwd = DataIn.GetPerfixString();
                m_nRoomType = DataIn.GetByte();
                m_nPhoneOS = DataIn.GetByte();
                return true;
            }
        }

        public class RoomListOut : GameMsg_S2C_GetRoomListRes
        {
            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutUShort(m_nCurPage);
                DataOut.PutUShort(m_nTotalCount);
                DataOut.PutUShort((ushort)m_RoomInfoList.Count);
                foreach (RoomBriefInfo info in m_RoomInfoList)
                {
                    DataOut.PutUInt(info.m_nRoomID);
                    DataOut.PutString(info.m_strRoomName);
                    DataOut.PutBool(info.m_bHasPwd);
                    DataOut.PutBool(info.m_bHasStart);
                    DataOut.PutBool(info.m_bTop);
                    DataOut.PutByte(info.m_nModeID);
                    DataOut.PutByte(info.m_nRoomColor);
                    DataOut.PutByte(info.m_nRoomCapacity);
                    for (int i = 0; i < info.m_szPlayerSex.Length; ++i)
                    {
                        DataOut.PutByte(info.m_szPlayerSex[i]);
                    }
                }
                return true;
            }
        }

        public class MusicInfoOut : GameMsg_S2C_ChangeMusicInfoSuc
        {
            public MusicInfoOut(RoomWholeInfo room)
            {
                m_nScene = room.m_nScene;
                m_nMusic = room.m_nMusic;
                m_nMode = room.m_nMode;
                m_nLevel = room.m_nLevel;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutByte(m_nScene);
                DataOut.PutShort(m_nMusic);
                DataOut.PutByte(m_nMode);
                DataOut.PutByte(m_nLevel);
                return true;
            }
        }

        public class EnterRoomIn : GameMsg_C2S_NewTryEnterRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleRoomType = DataIn.GetByte();
                m_nPhoneOS = DataIn.GetByte();
                m_nRoomID = DataIn.GetUInt();
                m_nRoomType = DataIn.GetByte();
                return true;
            }
        }

        public class RoomSucOut : GameMsg_S2C_NewCreateRoomSuc
        {
            public RoomSucOut(byte roomType, RoomWholeInfo info)
            {
                m_RoomType = roomType;
                m_RoomInfo = info;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutByte(m_RoomType);
                m_RoomInfo.doEncode(DataOut);
                return true;
            }
        }

        public class EnterPlayerOut : GameMsg_S2C_EnterPlayer
        {
            public EnterPlayerOut(RoomPlayerInfo info)
            {
                m_PlayerInfo = info;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                m_PlayerInfo.doEncode(DataOut);
                return true;
            }
        }

        public class QuitPlayerOut : GameMsg_S2C_QuitPlayer
        {
            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutByte(m_nQuitType);
                DataOut.PutByte(m_nRoleRoomType);
                DataOut.PutByte(m_nRoleRoomPos);
                DataOut.PutByte(m_nHostRoomType);
                DataOut.PutByte(m_nHostRoomPos);
                DataOut.PutByte(m_nHostRoomState);
                DataOut.PutString(m_strRoomPwd);
                return true;
            }
        }

        public class QuitRoomSucOut : GameMsg_S2C_QuitRoomSuc
        {
            private byte m_nQuitType;
            private byte m_nQuitTo;
            private uint m_nKicked;

            public QuitRoomSucOut(byte quitType, byte quitTo, uint kicked)
            {
                m_nQuitType = quitType;
                m_nQuitTo = quitTo;
                m_nKicked = kicked;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutByte(m_nQuitType);
                DataOut.PutByte(m_nQuitTo);
                DataOut.PutUInt(m_nKicked);
                return true;
            }
        }

        /// <summary>
        /// The end of a heart-beat match's partner choice: the dancers of seats 0 and 1 make one
        /// team, those of seats 2 and 3 the other.
        /// </summary>
        public class PartnersOut : GameMsg_S2C_EndToSelectPartner
        {
            public PartnersOut(ServerRoom room)
            {
                foreach (RoomPlayerInfo info in room.m_Players.Values)
                {
                    if (info.m_nRoleType == (byte)RoleRoomType.Dancer)
                    {
                        m_RoleTeams[info.m_nRoleID] = TeamOf(info.m_nRolePos);
                    }
                }
            }

            public static byte TeamOf(int pos)
            {
                return (byte)((int)PrideLor.Client.Logic.Room.HeartBeatTeam.LEFT + pos / 2);
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutUShort((ushort)m_RoleTeams.Count);
                foreach (KeyValuePair<uint, byte> pair in m_RoleTeams)
                {
                    DataOut.PutUInt(pair.Key);
                    DataOut.PutByte(pair.Value);
                }
                return true;
            }
        }

        public class PrepareRoomOut : GameMsg_S2C_PrepareRoom
        {
            public PrepareRoomOut(RoomWholeInfo room, string checkKey, byte[] stage)
            {
                m_nScene = room.m_nScene;
                m_nMusic = room.m_nMusic;
                m_nMode = room.m_nMode;
                m_nLevel = room.m_nLevel;
                m_strCheckKey = checkKey;
                m_szStage = stage;
                m_CountDownTime = 3;
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                DataOut.PutByte(m_nScene);
                DataOut.PutShort(m_nMusic);
                DataOut.PutByte(m_nMode);
                DataOut.PutByte(m_nLevel);
                DataOut.PutString(m_strCheckKey);
                DataOut.PutFixLenBytes(m_szStage ?? new byte[0]);
                DataOut.PutUShort(m_CountDownTime);
                return true;
            }
        }

        #endregion
    }
}
