// Stand-in for the game server's dance rooms: create, enter, leave, start a match, marks and the end of the match.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using BodyOut = GameServer.GameServer.BodyOut;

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
            public Timer m_SwitchTimer;
        }

        private readonly GameServer m_Server;
        private readonly object m_Lock = new object();
        private readonly Dictionary<uint, ServerRoom> m_Rooms = new Dictionary<uint, ServerRoom>();
        private uint m_nNextRoomID = 1;

        /// <summary>
        /// The round marks and the end of a match played outside these rooms (a dance group
        /// activity's), for a player in none of them; null: none.
        /// </summary>
        public RequestHandler OutsideMatch;

        /// <summary>
        /// Ends a room's match in place of the results when it is an activity's room (true: ended);
        /// null: none.
        /// </summary>
        public Func<ServerRoom, bool> EndsElsewhere;

        /// <summary>
        /// The theme a role's theme room takes (0: none), and the switch of a theme room to an
        /// amusement room of its theme (its players, its host, its name, the theme); null: none.
        /// </summary>
        public Func<Session, uint> ThemeOf;
        public Action<List<Session>, Session, string, uint> ToThemeAmusementRoom;

        /// <summary>
        /// The folder holding Stage/; by default the working folder's StreamingAssets.
        /// </summary>
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        /// <summary>
        /// A match of the room ended: its results, before they are sent.
        /// </summary>
        public event Action<ServerRoom, GameMsg_S2C_EndRoomSuc> Ended;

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
            server.Register(GameMsgType.MSG_C2S_GetLanternRoomList, rooms.OnGetLanternRoomList);
            server.Register(GameMsgType.MSG_C2S_ReportEffectChange, rooms.OnReportEffectChange);
            server.Register(GameMsgType.MSG_C2S_CreateRoom, rooms.OnLobbyCreateRoom);
            server.Register(GameMsgType.MSG_C2S_ChangeMusicInfo, rooms.OnChangeMusicInfo);
            server.Register(GameMsgType.MSG_C2S_LoadingStartRoomProgress, rooms.OnLoadingProgress);
            server.Register(GameMsgType.MSG_C2S_TryEnterRoom, rooms.OnTryEnterRoom);
            server.Register(GameMsgType.MSG_C2S_EnterRoom, rooms.OnEnterRoomWithPwd);
            server.Register(GameMsgType.MSG_C2S_ApplyMatch, rooms.OnApplyMatch);
            server.Register(GameMsgType.MSG_C2S_CancelMatch, rooms.OnCancelMatch);
            server.Register(GameMsgType.MSG_C2S_CreateLanternRoom, rooms.OnCreateLanternRoom);
            server.Register(GameMsgType.MSG_C2S_QuitLanternRoom, rooms.OnQuitLanternRoom);
            server.Register(GameMsgType.MSG_C2S_ChangeRoleRoomType, rooms.OnChangeRoleRoomType);
            server.Register(GameMsgType.MSG_C2S_ChangeRoleRoomState, rooms.OnChangeRoleRoomState);
            server.Register(GameMsgType.MSG_C2S_ChangeRoomPosState, rooms.OnChangeRoomPosState);
            server.Register(GameMsgType.MSG_C2S_SwitchRoomTeamMode, rooms.OnSwitchRoomTeamMode);
            server.Register(GameMsgType.MSG_C2S_GetInviteeList, rooms.OnGetInviteeList);
            server.Register(GameMsgType.MSG_C2S_InvitePlayer, rooms.OnInvitePlayer);
            server.Register(GameMsgType.MSG_C2S_InviteeResponse, rooms.OnInviteeResponse);
            server.Register(GameMsgType.MSG_C2S_KickPlayer, rooms.OnKickPlayer);
            server.Register(GameMsgType.MSG_C2S_SwitchToOtherRoom, rooms.OnSwitchToOtherRoom);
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
                    if (room.m_Info.m_nRoomType != (byte)CreateRoomType.Lantern && (req.m_nMode == (byte)SongMode.None || req.m_nMode == room.m_Info.m_nMode) && (req.m_bAll || !Started(room)))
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

        /// <summary>
        /// The lobby's page of lantern rooms (6 to a page) of the asked zone (0: all); with m_bAll
        /// false only the rooms not playing. Each tells zone 1, stage 1 and its dancers, as its room
        /// data does (WriteLanternRoom).
        /// </summary>
        private void OnGetLanternRoomList(Session session, GameMsgType msgType, byte[] body)
        {
            LanternRoomListIn req = m_Server.Read<LanternRoomListIn>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<ServerRoom> found = new List<ServerRoom>();
                foreach (ServerRoom room in m_Rooms.Values)
                {
                    if (room.m_Info.m_nRoomType == (byte)CreateRoomType.Lantern && (req.m_nZoneID == 0 || req.m_nZoneID == 1) && (req.m_bAll || !Started(room)))
                    {
                        found.Add(room);
                    }
                }
                int first = req.m_nPage * PageSize;
                int count = Math.Max(0, Math.Min(PageSize, found.Count - first));
                session.Send(new BodyOut(GameMsgType.MSG_S2C_GetLanternRoomListRes, w =>
                {
                    w.PutUShort(req.m_nPage);
                    w.PutUShort((ushort)found.Count);
                    w.PutUShort((ushort)count);
                    for (int i = first; i < first + count; ++i)
                    {
                        ServerRoom room = found[i];
                        w.PutUInt(room.m_nRoomID);
                        w.PutString(room.m_Info.m_strRoomName);
                        w.PutBool(room.m_Info.m_bHasPwd);
                        w.PutBool(Started(room));
                        w.PutByte(1);
                        w.PutByte(1);
                        w.PutByte(MaxPos);
                        w.PutBool(false);
                        w.PutBool(false);
                        w.PutBool(false);
                        foreach (byte sex in Brief(room).m_szPlayerSex)
                        {
                            w.PutByte(sex);
                        }
                    }
                }));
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
                if (req.m_ThemeRoom && ThemeOf != null)
                {
                    room.m_Info.m_nClothEffectTransformID = ThemeOf(session);
                }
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
                    OutsideMatch?.Invoke(session, msgType, body);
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

        /// <summary>
        /// A dancer's combo level changed: the room's others see its effect, with its mark so far in
        /// the round (its total less the rounds' marks it reported).
        /// </summary>
        private void OnReportEffectChange(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ReportEffectChange req = m_Server.Read<GameMsg_C2S_ReportEffectChange>(session, body);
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
                uint reported = 0;
                room.m_Marks.TryGetValue(session, out reported);
                GameMsg_S2C_SyncEffectState sync = new GameMsg_S2C_SyncEffectState();
                sync.m_nDancerPos = room.m_Players[session].m_nRolePos;
                sync.m_nRound = req.m_nRound;
                sync.m_nMark = req.m_nMark > reported ? req.m_nMark - reported : 0;
                sync.m_nSpecial = req.m_nSpecial;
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
                    OutsideMatch?.Invoke(session, msgType, body);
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
                if (EndsElsewhere != null && EndsElsewhere(room))
                {
                    room.m_Ended.Clear();
                    return;
                }
                GameMsg_S2C_EndRoomSuc end = Results(room);
                if (Ended != null)
                {
                    Ended(room, end);
                }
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

        #region lobby and room requests

        /// <summary>
        /// Entering a room of the list or found by id: an unknown id, a full room or a locked one
        /// (the password is asked) get their answer; otherwise the player enters.
        /// </summary>
        private void OnTryEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_TryEnterRoom req = m_Server.Read<GameMsg_C2S_TryEnterRoom>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = LobbyRoom(session, req.m_nRoomID);
                if (room == null)
                {
                    return;
                }
                if (room.m_Info.m_bHasPwd)
                {
                    session.Send(new BodyOut(GameMsgType.MSG_S2C_RoomRequirePwd, w => w.PutUInt(room.m_nRoomID)));
                    return;
                }
                JoinRoom(room, session, req.m_bAudience);
            }
        }

        private void OnEnterRoomWithPwd(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_EnterRoom req = m_Server.Read<GameMsg_C2S_EnterRoom>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = LobbyRoom(session, req.m_nRoomID);
                if (room == null)
                {
                    return;
                }
                if (room.m_Info.m_strRoomPwd != req.m_strRoomPwd)
                {
                    session.Send(new GameMsg_S2C_EnterRoomFail() { m_strError = "Room_WrongPwd" });
                    return;
                }
                JoinRoom(room, session, req.m_bAudience);
            }
        }

        /// <summary>
        /// The normal room of the id, or null with the reason sent (no such room, or it is playing).
        /// </summary>
        private ServerRoom LobbyRoom(Session session, uint roomID)
        {
            ServerRoom room;
            if (!m_Rooms.TryGetValue(roomID, out room) || room.m_Info.m_nRoomType == (byte)CreateRoomType.Lantern)
            {
                session.Send(new GameMsg_S2C_EnterRoomFail() { m_strError = "Room_NotExist" });
                return null;
            }
            if (Started(room))
            {
                session.Send(new GameMsg_S2C_EnterRoomFail() { m_strError = "Room_HasStart" });
                return null;
            }
            return room;
        }

        /// <summary>
        /// Seats the player (dancer, or audience when asked or when no dancer seat is free) and
        /// sends the whole room; the others hear who entered.
        /// </summary>
        private void JoinRoom(ServerRoom room, Session session, bool audience)
        {
            LeaveRoom(session, RoomQuitType.Active);
            StopMatch(session);
            RoomPlayerInfo info = audience ? null : AddPlayer(room, session, RoleRoomType.Dancer, false);
            if (info == null)
            {
                info = AddPlayer(room, session, RoleRoomType.Audience, false);
            }
            if (info == null)
            {
                session.Send(new GameMsg_S2C_EnterRoomFail() { m_strError = "Room_Full" });
                return;
            }
            session.Send(new GameMsg_S2C_CreateRoomSuc() { m_RoomInfo = Snapshot(room) });
            foreach (Session other in room.m_Players.Keys)
            {
                if (other != session)
                {
                    other.Send(new EnterPlayerOut(info));
                }
            }
        }

        /// <summary>
        /// Quick join: players waiting for the same mode (or for any mode) are matched two at a
        /// time into a new room, whose match starts at once; a player with no one to match waits
        /// until another applies or they cancel.
        /// </summary>
        private void OnApplyMatch(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ApplyMatch req = m_Server.Read<GameMsg_C2S_ApplyMatch>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                StopMatch(session);
                KeyValuePair<Session, byte> partner = m_Waiting.Find(w => w.Value == (byte)SongMode.None || req.m_nMode == (byte)SongMode.None || w.Value == req.m_nMode);
                if (partner.Key == null)
                {
                    m_Waiting.Add(new KeyValuePair<Session, byte>(session, req.m_nMode));
                    return;
                }
                m_Waiting.Remove(partner);
                ServerRoom room = NewRoom(partner.Key, string.Empty, string.Empty, (byte)CreateRoomType.Normal);
                LeaveRoom(session, RoomQuitType.Active);
                AddPlayer(room, session, RoleRoomType.Dancer, false);
                byte mode = req.m_nMode != (byte)SongMode.None ? req.m_nMode : partner.Value;
                if (mode != (byte)SongMode.None)
                {
                    room.m_Info.m_nMode = mode;
                }
                GameMsg_S2C_PrepareMatch match = new GameMsg_S2C_PrepareMatch();
                match.m_RoomInfo = Snapshot(room);
                match.m_nPlayScene = room.m_Info.m_nScene;
                match.m_nPlayMusic = room.m_Info.m_nMusic;
                match.m_nPlayMode = room.m_Info.m_nMode;
                match.m_nPlayLevel = room.m_Info.m_nLevel;
                match.m_strCheckKey = "room" + room.m_nRoomID;
                match.m_szStage = StageOf((SongMode)room.m_Info.m_nMode);
                foreach (RoomPlayerInfo info in room.m_Players.Values)
                {
                    info.m_nRoleState = (byte)RoleRoomState.Start;
                }
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(match);
                }
            }
        }

        private void OnCancelMatch(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_CancelMatch>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                StopMatch(session);
            }
        }

        private void StopMatch(Session session)
        {
            m_Waiting.RemoveAll(w => w.Key == session);
        }

        /// <summary>
        /// A lantern room hosted by the player, at zone 1, stage 1.
        /// </summary>
        private void OnCreateLanternRoom(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_CreateLanternRoom req = m_Server.Read<GameMsg_C2S_CreateLanternRoom>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                StopMatch(session);
                ServerRoom room = NewRoom(session, req.m_strRoomName, req.m_strRoomPwd, (byte)CreateRoomType.Lantern);
                session.Send(new BodyOut(GameMsgType.MSG_S2C_CreateLanternRoomSuc, w => WriteLanternRoom(w, room, session)));
            }
        }

        private void OnQuitLanternRoom(Session session, GameMsgType msgType, byte[] body)
        {
            lock (m_Lock)
            {
                if (RoomOf(session) == null)
                {
                    return;
                }
                byte quitTo = body != null && body.Length > 0 ? body[0] : (byte)RoomQuitTo.Lobby;
                LeaveRoom(session, RoomQuitType.Active);
                session.Send(new BodyOut(GameMsgType.MSG_S2C_QuitLanternRoomSuc, w => new QuitRoomSucOut((byte)RoomQuitType.Active, quitTo, 0).doEncode(w)));
            }
        }

        /// <summary>
        /// Watch or dance: the player moves to the first free seat of the other kind; everyone hears
        /// the move. The host stays a dancer.
        /// </summary>
        private void OnChangeRoleRoomType(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ChangeRoleRoomType req = m_Server.Read<GameMsg_C2S_ChangeRoleRoomType>(session, body);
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
                RoomPlayerInfo me = room.m_Players[session];
                RoleRoomType type = req.m_nRoleRoomType == (byte)RoleRoomType.Audience ? RoleRoomType.Audience : RoleRoomType.Dancer;
                if (me.m_bIsHost || me.m_nRoleType == (byte)type)
                {
                    session.Send(new GameMsg_S2C_ChangeRoleRoomTypeFail() { m_strError = "Room_ChangeTypeFail" });
                    return;
                }
                int pos = FreePos(room, type);
                if (pos < 0)
                {
                    session.Send(new GameMsg_S2C_ChangeRoleRoomTypeFail() { m_strError = "Room_Full" });
                    return;
                }
                byte srcType = me.m_nRoleType;
                byte srcPos = me.m_nRolePos;
                me.m_nRoleType = (byte)type;
                me.m_nRolePos = (byte)pos;
                me.m_nRoleState = (byte)RoleRoomState.Wait;
                me.m_nRoleTeamColor = type == RoleRoomType.Dancer ? TeamFor(room, me) : (byte)RoomTeamColor.NONE;
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, w =>
                {
                    w.PutByte(srcType);
                    w.PutByte(srcPos);
                    w.PutByte(me.m_nRoleType);
                    w.PutByte(me.m_nRolePos);
                    w.PutByte(me.m_nRoleState);
                    w.PutByte(me.m_nRoleTeamColor);
                }));
            }
        }

        /// <summary>
        /// Ready or not: a dancer who is not the host sets their state; everyone hears it.
        /// </summary>
        private void OnChangeRoleRoomState(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ChangeRoleRoomState req = m_Server.Read<GameMsg_C2S_ChangeRoleRoomState>(session, body);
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
                RoomPlayerInfo me = room.m_Players[session];
                if (me.m_bIsHost || me.m_nRoleType != (byte)RoleRoomType.Dancer || Started(room)
                    || (req.m_nRoleRoomState != (byte)RoleRoomState.Ready && req.m_nRoleRoomState != (byte)RoleRoomState.Wait))
                {
                    session.Send(new GameMsg_S2C_ChangeRoleRoomStateFail() { m_strError = "Room_ChangeStateFail" });
                    return;
                }
                me.m_nRoleState = req.m_nRoleRoomState;
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, w =>
                {
                    w.PutByte(me.m_nRoleType);
                    w.PutByte(me.m_nRolePos);
                    w.PutByte(me.m_nRoleState);
                }));
            }
        }

        /// <summary>
        /// The host opens or closes an empty seat; everyone hears it.
        /// </summary>
        private void OnChangeRoomPosState(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ChangeRoomPosState req = m_Server.Read<GameMsg_C2S_ChangeRoomPosState>(session, body);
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
                byte[] posStates = req.m_nRoleRoomType == (byte)RoleRoomType.Dancer ? room.m_Info.m_szPosDancer
                    : req.m_nRoleRoomType == (byte)RoleRoomType.Audience ? room.m_Info.m_szPosAudience : null;
                if (posStates == null || req.m_nRoleRoomPos >= MaxPos || req.m_nRoomPosState > (byte)RoomPosState.Close
                    || PlayerAt(room, req.m_nRoleRoomType, req.m_nRoleRoomPos) != null)
                {
                    session.Send(new GameMsg_S2C_ChangeRoomPosStateFail() { m_strError = "Room_ChangePosStateFail" });
                    return;
                }
                posStates[req.m_nRoleRoomPos] = req.m_nRoomPosState;
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, w =>
                {
                    w.PutByte(req.m_nRoleRoomType);
                    w.PutByte(req.m_nRoleRoomPos);
                    w.PutByte(req.m_nRoomPosState);
                }));
            }
        }

        /// <summary>
        /// The host chooses free dancing or teams. Turning teams on gives the host the chosen
        /// colour and the other dancers the smaller team; turning them off clears the colours
        /// (both heard by everyone); in team mode a new colour is the host's own.
        /// </summary>
        private void OnSwitchRoomTeamMode(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_SwitchRoomTeamMode req = m_Server.Read<GameMsg_C2S_SwitchRoomTeamMode>(session, body);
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
                RoomPlayerInfo me = room.m_Players[session];
                bool team = req.m_TeamMode == (byte)RoomDanceMode.TEAM;
                ESwitchDanceRoomTeamModeRes res = !me.m_bIsHost ? ESwitchDanceRoomTeamModeRes.NotRoomHost
                    : req.m_TeamMode > (byte)RoomDanceMode.TEAM ? ESwitchDanceRoomTeamModeRes.InvalidTeamMode
                    : team && req.m_TeamType != (byte)RoomTeamColor.RED && req.m_TeamType != (byte)RoomTeamColor.BLUE ? ESwitchDanceRoomTeamModeRes.InvalidTeamColor
                    : !team && room.m_Info.m_nDanceMode == req.m_TeamMode ? ESwitchDanceRoomTeamModeRes.TeamModeNotChange
                    : ESwitchDanceRoomTeamModeRes.Suc;
                if (res != ESwitchDanceRoomTeamModeRes.Suc)
                {
                    session.Send(new BodyOut(GameMsgType.MSG_S2C_SwitchRoomTeamModeFail, w => w.PutByte((byte)res)));
                    return;
                }
                if (team && room.m_Info.m_nDanceMode == (byte)RoomDanceMode.TEAM)
                {
                    me.m_nRoleTeamColor = req.m_TeamType;
                    session.Send(new BodyOut(GameMsgType.MSG_S2C_JoinRoomTeamSuc, w => w.PutByte(me.m_nRoleTeamColor)));
                    foreach (Session other in room.m_Players.Keys)
                    {
                        if (other != session)
                        {
                            other.Send(new BodyOut(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, w => { w.PutUInt(me.m_nRoleID); w.PutByte(me.m_nRoleTeamColor); }));
                        }
                    }
                    return;
                }
                room.m_Info.m_nDanceMode = req.m_TeamMode;
                foreach (RoomPlayerInfo info in room.m_Players.Values)
                {
                    info.m_nRoleTeamColor = (byte)RoomTeamColor.NONE;
                }
                if (team)
                {
                    me.m_nRoleTeamColor = req.m_TeamType;
                    foreach (RoomPlayerInfo info in room.m_Players.Values)
                    {
                        if (info != me && info.m_nRoleType == (byte)RoleRoomType.Dancer)
                        {
                            info.m_nRoleTeamColor = TeamFor(room, info);
                        }
                    }
                }
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, w => w.PutByte(room.m_Info.m_nDanceMode)));
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, w =>
                {
                    w.PutByte(room.m_Info.m_nDanceMode);
                    w.PutUShort((ushort)room.m_Players.Count);
                    foreach (RoomPlayerInfo info in room.m_Players.Values)
                    {
                        w.PutUInt(info.m_nRoleID);
                        w.PutByte(info.m_nRoleTeamColor);
                    }
                }));
            }
        }

        /// <summary>
        /// The roles online and in no room, for the host to invite.
        /// </summary>
        private void OnGetInviteeList(Session session, GameMsgType msgType, byte[] body)
        {
            lock (m_Lock)
            {
                List<Role> roles = new List<Role>();
                foreach (Session other in m_Server.Sessions)
                {
                    Role role = other.Role;
                    if (other != session && role != null && RoomOf(other) == null && roles.Count < MaxInvitees)
                    {
                        roles.Add(role);
                    }
                }
                session.Send(new BodyOut(GameMsgType.MSG_S2C_GetInviteeListSuc, w =>
                {
                    w.PutUShort((ushort)roles.Count);
                    foreach (Role role in roles)
                    {
                        w.PutUInt(role.m_nRoleID);
                        w.PutString(role.m_strName);
                        w.PutUShort(1);
                        w.PutByte(role.m_nSex);
                        w.PutBool(false);
                        w.PutUShort(0);
                    }
                }));
            }
        }

        public const int MaxInvitees = 10;

        /// <summary>
        /// The host's invitation goes to each named role that is online and in no room.
        /// </summary>
        private void OnInvitePlayer(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_InvitePlayer req = m_Server.Read<GameMsg_C2S_InvitePlayer>(session, body);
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
                RoomPlayerInfo me = room.m_Players[session];
                int sent = 0;
                foreach (Session other in m_Server.Sessions)
                {
                    Role role = other.Role;
                    if (role != null && req.mInviteList.Contains(role.m_nRoleID) && RoomOf(other) == null)
                    {
                        other.Send(new BodyOut(GameMsgType.MSG_S2C_InviteeNotice, w =>
                        {
                            w.PutByte(InviteRoomNormal);
                            w.PutUInt(room.m_nRoomID);
                            w.PutByte(room.m_Info.m_nMode);
                            w.PutUInt(me.m_nRoleID);
                            w.PutString(me.m_strRoleName);
                            w.PutBool(me.m_bIsVIP);
                            w.PutUShort(me.m_nVIPLevel);
                        }));
                        sent++;
                    }
                }
                if (sent > 0)
                {
                    session.Send(new BodyOut(GameMsgType.MSG_S2C_InvitePlayerSuc, w => { }));
                }
                else
                {
                    session.Send(new GameMsg_S2C_InvitePlayerFail() { m_strError = "Room_InviteeNotOnline" });
                }
            }
        }

        /// <summary>
        /// The room type of an invitation into a normal room (the invitee window shows its mode).
        /// </summary>
        public const byte InviteRoomNormal = 1;

        /// <summary>
        /// An accepted invitation enters the room, password or not; a declined one is dropped.
        /// </summary>
        private void OnInviteeResponse(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_InviteeResponse req = m_Server.Read<GameMsg_C2S_InviteeResponse>(session, body);
            if (req == null || !req.m_bAccept)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room;
                if (!m_Rooms.TryGetValue(req.m_nRoomID, out room) || Started(room))
                {
                    session.Send(new BodyOut(GameMsgType.MSG_S2C_InviteeFail, w => w.PutString("Room_NotExist")));
                    return;
                }
                JoinRoom(room, session, false);
            }
        }

        /// <summary>
        /// The host puts a player out: they go back to the lobby told who did it; the others hear
        /// them leave.
        /// </summary>
        private void OnKickPlayer(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_KickPlayer req = m_Server.Read<GameMsg_C2S_KickPlayer>(session, body);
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
                RoomPlayerInfo host = room.m_Players[session];
                Session kicked = PlayerAt(room, req.m_nRoleRoomType, req.m_nRoleRoomPos);
                if (!host.m_bIsHost || kicked == null || kicked == session)
                {
                    session.Send(new GameMsg_S2C_KickPlayerFail() { m_strError = "Room_KickFail" });
                    return;
                }
                LeaveRoom(kicked, RoomQuitType.HostKick);
                kicked.Send(new QuitRoomSucOut((byte)RoomQuitType.HostKick, (byte)RoomQuitTo.Lobby, host.m_nRoleID));
            }
        }

        public const byte SwitchToAmusement = 3;
        public const byte SwitchToLantern = 4;
        public const int SwitchSeconds = 3;

        /// <summary>
        /// The host moves the room to a lantern room, or a theme room to an amusement room of its
        /// theme (code 1 for a room without): everyone sees the countdown, then is in a lantern room
        /// of the same number, or in the amusement room.
        /// </summary>
        private void OnSwitchToOtherRoom(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_SwitchToOtherRoom req = m_Server.Read<GameMsg_C2S_SwitchToOtherRoom>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                ServerRoom room = RoomOf(session);
                if (room == null || !room.m_Players[session].m_bIsHost || Started(room) || room.m_SwitchTimer != null)
                {
                    return;
                }
                bool theme = req.m_nOtherRoomType == SwitchToAmusement && room.m_Info.m_nClothEffectTransformID != 0 && ToThemeAmusementRoom != null;
                byte error = theme || req.m_nOtherRoomType == SwitchToLantern && room.m_Info.m_nRoomType == (byte)CreateRoomType.Normal ? (byte)0 : (byte)1;
                session.Send(new BodyOut(GameMsgType.MSG_S2C_SwitchToOtherRoomResult, w => w.PutByte(error)));
                if (error != 0)
                {
                    return;
                }
                SendAll(room, new BodyOut(GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin, w => w.PutUInt(SwitchSeconds)));
                room.m_SwitchTimer = new Timer(state => { if (theme) SwitchToAmusementRoom(room); else SwitchToLanternRoom(room); }, null, SwitchSeconds * 1000, Timeout.Infinite);
            }
        }

        private void SwitchToAmusementRoom(ServerRoom room)
        {
            lock (m_Lock)
            {
                room.m_SwitchTimer.Dispose();
                room.m_SwitchTimer = null;
                if (!m_Rooms.ContainsKey(room.m_nRoomID) || Started(room))
                {
                    return;
                }
                m_Rooms.Remove(room.m_nRoomID);
                Session host = null;
                foreach (KeyValuePair<Session, RoomPlayerInfo> player in room.m_Players)
                {
                    host = player.Value.m_bIsHost ? player.Key : host;
                }
                ToThemeAmusementRoom(new List<Session>(room.m_Players.Keys), host, room.m_Info.m_strRoomName, room.m_Info.m_nClothEffectTransformID);
            }
        }

        private void SwitchToLanternRoom(ServerRoom room)
        {
            lock (m_Lock)
            {
                room.m_SwitchTimer.Dispose();
                room.m_SwitchTimer = null;
                if (!m_Rooms.ContainsKey(room.m_nRoomID) || Started(room))
                {
                    return;
                }
                room.m_Info.m_nRoomType = (byte)CreateRoomType.Lantern;
                foreach (Session player in room.m_Players.Keys)
                {
                    player.Send(new BodyOut(GameMsgType.MSG_S2C_CreateLanternRoomSuc, w => WriteLanternRoom(w, room, player)));
                }
            }
        }

        #endregion

        #region rooms

        public const int PageSize = 6;

        /// <summary>
        /// Opens a room hosted by the player (who leaves any room first): rhythm, easy, scene 1 and
        /// music 101 (the music table's first song).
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
            room.m_Info.m_nMusic = 101;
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
        /// for each fifth of the way from Miss to Perfect on average. A team room's teams get the sum of
        /// their dancers' marks.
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
                if (room.m_Info.m_nDanceMode == (byte)RoomDanceMode.TEAM)
                {
                    RoleTeamMarkInfo team = end.m_szDanceTeamMark.Find(t => t.m_eRoomTeamColor == dancers[i].Value.m_nRoleTeamColor);
                    if (team == null)
                    {
                        team = new RoleTeamMarkInfo() { m_eRoomTeamColor = dancers[i].Value.m_nRoleTeamColor };
                        end.m_szDanceTeamMark.Add(team);
                    }
                    team.m_TeamMark += mark;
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
            Role role = session.Role;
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
            info.m_nRoleTeamColor = type == RoleRoomType.Dancer ? TeamFor(room, info) : (byte)RoomTeamColor.NONE;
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
            SendAll(room, room.m_Info.m_nRoomType == (byte)CreateRoomType.Lantern ? new BodyOut(GameMsgType.MSG_S2C_QuitLanternPlayer, w => quit.doEncode(w)) : quit);
        }

        private readonly List<KeyValuePair<Session, byte>> m_Waiting = new List<KeyValuePair<Session, byte>>();

        private static void SendAll(ServerRoom room, GameMsgBase msg)
        {
            foreach (Session player in room.m_Players.Keys)
            {
                player.Send(msg);
            }
        }

        private static Session PlayerAt(ServerRoom room, byte type, byte pos)
        {
            foreach (KeyValuePair<Session, RoomPlayerInfo> pair in room.m_Players)
            {
                if (pair.Value.m_nRoleType == type && pair.Value.m_nRolePos == pos)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// The first open seat of the type that no one holds; -1 when there is none.
        /// </summary>
        private static int FreePos(ServerRoom room, RoleRoomType type)
        {
            byte[] posStates = type == RoleRoomType.Dancer ? room.m_Info.m_szPosDancer : room.m_Info.m_szPosAudience;
            for (int i = 0; i < MaxPos; ++i)
            {
                if (posStates[i] == (byte)RoomPosState.Open && PlayerAt(room, (byte)type, (byte)i) == null)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A dancer's colour in a team room: the team with fewer other dancers (red on a tie);
        /// none in a free room.
        /// </summary>
        private static byte TeamFor(ServerRoom room, RoomPlayerInfo dancer)
        {
            if (room.m_Info.m_nDanceMode != (byte)RoomDanceMode.TEAM)
            {
                return (byte)RoomTeamColor.NONE;
            }
            int red = 0;
            int blue = 0;
            foreach (RoomPlayerInfo info in room.m_Players.Values)
            {
                if (info != dancer && info.m_nRoleTeamColor == (byte)RoomTeamColor.RED)
                {
                    red++;
                }
                else if (info != dancer && info.m_nRoleTeamColor == (byte)RoomTeamColor.BLUE)
                {
                    blue++;
                }
            }
            return blue < red ? (byte)RoomTeamColor.BLUE : (byte)RoomTeamColor.RED;
        }

        /// <summary>
        /// A lantern room as LanternRoomCompleteInfo.doDecode reads it, seen by the player.
        /// </summary>
        private static void WriteLanternRoom(NetWriteBuffer w, ServerRoom room, Session player)
        {
            RoomWholeInfo info = Snapshot(room);
            w.PutUInt(room.m_nRoomID);
            w.PutString(info.m_strRoomName);
            w.PutString(info.m_strRoomPwd);
            w.PutBool(info.m_bHasPwd);
            w.PutBool(room.m_Players[player].m_bIsHost);
            w.PutBool(room.m_Players.Count == 1);
            w.PutBool(false);
            w.PutUInt(0);
            w.PutUShort(0);
            w.PutByte(1);
            w.PutByte(1);
            w.PutByte(info.m_nScene);
            w.PutShort(info.m_nMusic);
            w.PutByte(info.m_nMode);
            w.PutByte(info.m_nLevel);
            for (int i = 0; i < MaxPos; ++i)
            {
                w.PutByte(info.m_szPosDancer[i]);
            }
            for (int i = 0; i < MaxPos; ++i)
            {
                w.PutByte(info.m_szPosAudience[i]);
            }
            foreach (List<RoomPlayerInfo> list in new List<RoomPlayerInfo>[] { info.m_lstDancer, info.m_lstAudience })
            {
                w.PutUShort((ushort)list.Count);
                foreach (RoomPlayerInfo p in list)
                {
                    w.PutUInt(p.m_nRoleID);
                    w.PutString(p.m_strRoleName);
                    w.PutBool(p.m_bIsBoy);
                    w.PutByte(p.m_nRoleType);
                    w.PutByte(p.m_nRolePos);
                    w.PutByte(p.m_nRoleState);
                    w.PutBool(p.m_bIsHost);
                    w.PutBool(p.m_bIsVIP);
                    w.PutUShort(p.m_nVIPLevel);
                    w.PutBool(p.m_bIsBoss);
                }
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

        public class LanternRoomListIn : GameMsg_C2S_GetLanternRoomList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_bAll = DataIn.GetBool();
                m_nZoneID = DataIn.GetByte();
                m_nPage = DataIn.GetUShort();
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
