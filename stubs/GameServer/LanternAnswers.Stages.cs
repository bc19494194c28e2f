// Stand-in for the game server's lantern stages (entered alone or with a friend who takes the invitation, played
// to their score), the lantern shop, the crystal trade, crystals given by friends, the friends' board and a lantern
// room's stage choice.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// Each role's lantern progress: crystals, the highest open stage of each zone (stage 1 of zone 1
    /// at first), the stars of each stage played and the lantern pieces. A stage costs its crystals to
    /// the role who enters it; its players' round marks add up to the stage's score, and when they have
    /// all ended, a score reaching the stage's target wins it: the next stage opens (after a zone's last
    /// stage, the next zone), with a star for each whole target reached (one for a stage without a
    /// target), up to three, and the role who entered it gets the stage's piece.
    /// </summary>
    public partial class LanternAnswers
    {
        public const ushort CrystalsPerStage = 5;
        public const uint TargetStep = 1000;
        public const byte StageScene = 1;
        public const short StageSong = 102;
        public const SongMode StageMode = SongMode.Rhythm;
        public const SongLevel StageLevel = SongLevel.Easy;
        public const byte FriendRefused = 11;
        public const byte StageNotOpen = 1;
        public const byte NoCrystal = 2;
        public const byte FriendOffline = 3;
        public const byte ExchangeNoMoney = 1;
        public const byte ExchangeNoGood = 2;

        public class Progress
        {
            public ushort m_nCrystals = MaxCrystal;
            /// <summary>
            /// Crystals given by each friend and not taken yet; the friends given to; crystals taken.
            /// </summary>
            public Dictionary<uint, uint> m_VitFrom = new Dictionary<uint, uint>();
            public HashSet<uint> m_VitGivenTo = new HashSet<uint>();
            public uint m_nVitTaken;
            public Dictionary<byte, byte> m_OpenStage = new Dictionary<byte, byte>() { { 1, 1 } };
            public Dictionary<int, byte> m_Stars = new Dictionary<int, byte>();
            public Dictionary<uint, uint> m_Pieces = new Dictionary<uint, uint>();

            public byte OpenStage(byte zone)
            {
                byte stage;
                return m_OpenStage.TryGetValue(zone, out stage) ? stage : (byte)0;
            }

            public byte StarsOf(byte zone, byte stage)
            {
                byte stars;
                return m_Stars.TryGetValue(zone * 256 + stage, out stars) ? stars : (byte)0;
            }

            public ushort TotalStars
            {
                get
                {
                    int total = 0;
                    foreach (byte stars in m_Stars.Values)
                    {
                        total += stars;
                    }
                    return (ushort)total;
                }
            }
        }

        /// <summary>
        /// A stage being played: its owner (who entered it and pays its crystals) first.
        /// </summary>
        public class Stage
        {
            public uint m_nID;
            public bool m_bMain;
            public byte m_nZone;
            public byte m_nStage;
            public List<Session> m_Players = new List<Session>();
            public Dictionary<Session, uint> m_Marks = new Dictionary<Session, uint>();
            public HashSet<Session> m_Ended = new HashSet<Session>();
        }

        /// <summary>
        /// A friend asked to help in a stage, waiting for their answer.
        /// </summary>
        private class Invite
        {
            public Session m_Inviter;
            public Session m_Invitee;
            public bool m_bMain;
            public byte m_nZone;
            public byte m_nStage;
        }

        private readonly GameServer m_Server;
        private readonly RoomAnswers m_Rooms;
        private readonly ItemAnswers m_Items;
        private readonly MallAnswers m_Mall;
        private readonly FriendAnswers m_Friends;
        private readonly Dictionary<uint, Progress> m_Progress = new Dictionary<uint, Progress>();
        private readonly Dictionary<Session, Stage> m_StageOf = new Dictionary<Session, Stage>();
        private readonly Dictionary<uint, Invite> m_Invites = new Dictionary<uint, Invite>();
        private readonly HashSet<Session> m_InSingle = new HashSet<Session>();
        private RequestHandler m_RoomMarks;
        private RequestHandler m_RoomEnd;
        private uint m_nNextStageID = 1;

        public LanternAnswers(GameServer server, RoomAnswers rooms, ItemAnswers items, MallAnswers mall, FriendAnswers friends)
        {
            m_Server = server;
            m_Rooms = rooms;
            m_Items = items;
            m_Mall = mall;
            m_Friends = friends;
        }

        /// <summary>
        /// The round marks and the end of a match are the stage's for a player in a stage; the room
        /// answers take the others.
        /// </summary>
        private void AttachStages()
        {
            m_RoomMarks = m_Server.HandlerOf(GameMsgType.MSG_C2S_ReportRoundMark);
            m_RoomEnd = m_Server.HandlerOf(GameMsgType.MSG_C2S_EndRoom);
            m_Server.Register(GameMsgType.MSG_C2S_ReportRoundMark, OnReportRoundMark);
            m_Server.Register(GameMsgType.MSG_C2S_EndRoom, OnEndRoom);
            m_Server.Register(GameMsgType.MSG_C2S_EnterLanternSingleGame, OnEnterSingleGame);
            m_Server.Register(GameMsgType.MSG_C2S_QuitLanternSingleGame, OnQuitSingleGame);
            m_Server.Register(GameMsgType.MSG_C2S_RequestEnterStage, OnEnterStage);
            m_Server.Register(GameMsgType.MSG_C2S_AnswerLanternRequest, OnAnswerRequest);
            m_Server.Register(GameMsgType.MSG_C2S_ChangeLanternStageInfo, OnChangeStage);
            m_Server.Register(GameMsgType.MSG_C2S_ExchangeLanternItem, OnExchange);
            m_Server.Register(GameMsgType.MSG_C2S_GetVipBuyCrystalInfo, OnCrystalTrades);
            m_Server.Register(GameMsgType.MSG_C2S_RequestBuyCrystal, OnBuyCrystal);
            m_Server.Register(GameMsgType.MSG_C2S_RequestLanternRankList, OnRankList);
            m_Server.Register(GameMsgType.MSG_C2S_GetFriendContactInfo, OnFriendVit);
            m_Server.Register(GameMsgType.MSG_C2S_GiveVitToFriend, OnGiveVit);
            m_Server.Register(GameMsgType.MSG_C2S_GetVitFromFrined, OnAcceptVit);
            m_Server.RoleEntered.Add(SendSimpleInfo);
            m_Server.RoleEntered.Add(SendShop);
        }

        private Progress ProgressOf(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            Progress progress;
            if (!m_Progress.TryGetValue(session.m_Account.m_Role.m_nRoleID, out progress))
            {
                progress = new Progress();
                m_Progress[session.m_Account.m_Role.m_nRoleID] = progress;
            }
            return progress;
        }

        public static uint TargetOf(byte stage)
        {
            return (uint)(stage - 1) * TargetStep;
        }

        private static string TargetText(byte stage)
        {
            return stage == 1 ? "Finish the song" : "Score " + TargetOf(stage);
        }

        #region stages

        private void OnEnterSingleGame(Session session, GameMsgType msgType, byte[] body)
        {
            m_InSingle.Add(session);
        }

        /// <summary>
        /// Back to the lantern room: a stage left unfinished is dropped.
        /// </summary>
        private void OnQuitSingleGame(Session session, GameMsgType msgType, byte[] body)
        {
            m_InSingle.Remove(session);
            Stage stage;
            if (m_StageOf.TryGetValue(session, out stage))
            {
                m_StageOf.Remove(session);
                stage.m_Players.Remove(session);
                EndIfAllEnded(stage);
            }
        }

        /// <summary>
        /// An open stage with crystals enough is entered at once, or, with a friend named, once the
        /// friend takes the invitation.
        /// </summary>
        private void OnEnterStage(Session session, GameMsgType msgType, byte[] body)
        {
            EnterStageIn req = m_Server.Read<EnterStageIn>(session, body);
            Progress progress = ProgressOf(session);
            if (req == null || progress == null)
            {
                return;
            }
            if (req.m_ZoneIndex < 1 || req.m_ZoneIndex > ZoneCount || req.m_StageIndex < 1 || req.m_StageIndex > progress.OpenStage(req.m_ZoneIndex))
            {
                EnterFail(session, StageNotOpen, "LanternZone_NotOpen");
                return;
            }
            if (progress.m_nCrystals < CrystalsPerStage)
            {
                EnterFail(session, NoCrystal, "LanternNoVit");
                return;
            }
            if (req.m_FriendId == 0)
            {
                Start(req.m_IsMainStage, req.m_ZoneIndex, req.m_StageIndex, session);
                return;
            }
            Session friend = m_Server.SessionOfRole(req.m_FriendId);
            if (friend == null)
            {
                EnterFail(session, FriendOffline, "LanternStage_FriendOffline");
                return;
            }
            Role inviter = session.m_Account.m_Role;
            m_Invites[inviter.m_nRoleID] = new Invite() { m_Inviter = session, m_Invitee = friend, m_bMain = req.m_IsMainStage, m_nZone = req.m_ZoneIndex, m_nStage = req.m_StageIndex };
            friend.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLanternRequest, w =>
            {
                w.PutString("Zone " + req.m_ZoneIndex);
                w.PutBool(req.m_IsMainStage);
                w.PutByte(req.m_ZoneIndex);
                w.PutByte(req.m_StageIndex);
                w.PutUInt(inviter.m_nRoleID);
                w.PutString(inviter.m_strName);
                w.PutBool(false);
                w.PutUShort(0);
            }));
        }

        /// <summary>
        /// The invited friend's answer: taken, both enter the stage; refused, the inviter hears it.
        /// </summary>
        private void OnAnswerRequest(Session session, GameMsgType msgType, byte[] body)
        {
            AnswerIn req = m_Server.Read<AnswerIn>(session, body);
            Invite invite;
            if (req == null || !m_Invites.TryGetValue(req.m_InviteID, out invite) || invite.m_Invitee != session)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AnswerLanternRequestFail, w => w.PutString("LanternStage_InviteGone")));
                return;
            }
            m_Invites.Remove(req.m_InviteID);
            if (!req.m_Accept)
            {
                EnterFail(invite.m_Inviter, FriendRefused, "LanternStage_FriendRefuse");
                return;
            }
            Start(invite.m_bMain, invite.m_nZone, invite.m_nStage, invite.m_Inviter, session);
        }

        private static void EnterFail(Session session, byte errorType, string error)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterStageFail, w =>
            {
                w.PutByte(errorType);
                w.PutString(error);
            }));
        }

        /// <summary>
        /// The owner pays the crystals; every player gets the stage's room and its beat chart.
        /// </summary>
        private void Start(bool main, byte zone, byte stageIndex, params Session[] players)
        {
            Stage stage = new Stage() { m_nID = m_nNextStageID++, m_bMain = main, m_nZone = zone, m_nStage = stageIndex };
            foreach (Session player in players)
            {
                Stage old;
                if (m_StageOf.TryGetValue(player, out old))
                {
                    old.m_Players.Remove(player);
                }
                stage.m_Players.Add(player);
                m_StageOf[player] = stage;
            }
            ProgressOf(players[0]).m_nCrystals -= CrystalsPerStage;
            string path = Path.Combine(Path.Combine(m_Rooms.DataFolder, "Stage"), StageMode.ToString() + ".txt");
            byte[] chart = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            foreach (Session player in players)
            {
                ushort crystals = ProgressOf(player).m_nCrystals;
                player.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterStageSuc, w =>
                {
                    WriteStageRoom(w, stage, player);
                    w.PutString("stage" + stage.m_nID);
                    w.PutFixLenBytes(chart);
                    w.PutUShort(crystals);
                    w.PutUShort(0);
                }));
            }
        }

        /// <summary>
        /// The stage as LanternRoomCompleteInfo.doDecode reads it, seen by the player.
        /// </summary>
        private void WriteStageRoom(NetWriteBuffer w, Stage stage, Session player)
        {
            w.PutUInt(stage.m_nID);
            w.PutString("Stage " + stage.m_nZone + "-" + stage.m_nStage);
            w.PutString(string.Empty);
            w.PutBool(false);
            w.PutBool(stage.m_Players[0] == player);
            w.PutBool(stage.m_Players.Count == 1 && m_InSingle.Contains(player));
            w.PutBool(false);
            w.PutUInt(TargetOf(stage.m_nStage));
            w.PutUShort(CrystalsPerStage);
            w.PutByte(stage.m_nZone);
            w.PutByte(stage.m_nStage);
            w.PutByte(StageScene);
            w.PutShort(StageSong);
            w.PutByte((byte)StageMode);
            w.PutByte((byte)StageLevel);
            for (int i = 0; i < 2 * RoomAnswers.MaxPos; ++i)
            {
                w.PutByte((byte)RoomPosState.Open);
            }
            w.PutUShort((ushort)stage.m_Players.Count);
            for (int pos = 0; pos < stage.m_Players.Count; ++pos)
            {
                Role role = stage.m_Players[pos].m_Account.m_Role;
                w.PutUInt(role.m_nRoleID);
                w.PutString(role.m_strName);
                w.PutBool(role.m_nSex == (byte)Sex_Type.Male);
                w.PutByte((byte)RoleRoomType.Dancer);
                w.PutByte((byte)pos);
                w.PutByte((byte)RoleRoomState.Start);
                w.PutBool(pos == 0);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutBool(false);
            }
            w.PutUShort(0);
        }

        private void OnReportRoundMark(Session session, GameMsgType msgType, byte[] body)
        {
            Stage stage;
            if (!m_StageOf.TryGetValue(session, out stage))
            {
                if (m_RoomMarks != null)
                {
                    m_RoomMarks(session, msgType, body);
                }
                return;
            }
            GameMsg_C2S_ReportRoundMark req = m_Server.Read<GameMsg_C2S_ReportRoundMark>(session, body);
            if (req != null)
            {
                uint mark;
                stage.m_Marks.TryGetValue(session, out mark);
                stage.m_Marks[session] = mark + req.m_nMark;
            }
        }

        private void OnEndRoom(Session session, GameMsgType msgType, byte[] body)
        {
            Stage stage;
            if (!m_StageOf.TryGetValue(session, out stage))
            {
                if (m_RoomEnd != null)
                {
                    m_RoomEnd(session, msgType, body);
                }
                return;
            }
            stage.m_Ended.Add(session);
            EndIfAllEnded(stage);
        }

        /// <summary>
        /// When every player has ended: the score against the target, the owner's stars and the
        /// stage it opens, told to every player (the player's own score first).
        /// </summary>
        private void EndIfAllEnded(Stage stage)
        {
            foreach (Session player in stage.m_Players)
            {
                if (!stage.m_Ended.Contains(player))
                {
                    return;
                }
            }
            if (stage.m_Players.Count == 0)
            {
                return;
            }
            uint score = 0;
            foreach (uint mark in stage.m_Marks.Values)
            {
                score += mark;
            }
            uint target = TargetOf(stage.m_nStage);
            bool win = score >= target;
            byte stars = (byte)(!win ? 0 : target == 0 ? 1 : Math.Min(3u, score / target));
            Progress progress = ProgressOf(stage.m_Players[0]);
            int key = stage.m_nZone * 256 + stage.m_nStage;
            if (stars > progress.StarsOf(stage.m_nZone, stage.m_nStage))
            {
                progress.m_Stars[key] = stars;
            }
            byte opened = stage.m_nStage;
            if (win && stage.m_nStage == progress.OpenStage(stage.m_nZone))
            {
                if (stage.m_nStage < StagesPerZone)
                {
                    opened = (byte)(stage.m_nStage + 1);
                    progress.m_OpenStage[stage.m_nZone] = opened;
                }
                else if (stage.m_nZone < ZoneCount && progress.OpenStage((byte)(stage.m_nZone + 1)) == 0)
                {
                    progress.m_OpenStage[(byte)(stage.m_nZone + 1)] = 1;
                }
            }
            if (win)
            {
                uint pieces;
                progress.m_Pieces.TryGetValue(Pieces[0].m_nIndex, out pieces);
                progress.m_Pieces[Pieces[0].m_nIndex] = pieces + 1;
            }
            foreach (Session player in stage.m_Players)
            {
                m_StageOf.Remove(player);
                List<Session> order = new List<Session>(stage.m_Players);
                order.Remove(player);
                order.Insert(0, player);
                player.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_LanternStageEnd, w =>
                {
                    w.PutBool(win);
                    w.PutByte(0);
                    w.PutByte(stars);
                    w.PutByte(stage.m_nZone);
                    w.PutByte(opened);
                    w.PutUShort((ushort)order.Count);
                    for (int pos = 0; pos < order.Count; ++pos)
                    {
                        uint mark;
                        stage.m_Marks.TryGetValue(order[pos], out mark);
                        w.PutInt(pos);
                        w.PutUInt(mark);
                        w.PutString(order[pos].m_Account.m_Role.m_strName);
                    }
                    w.PutUShort(0);
                    w.PutUShort(1);
                    w.PutBool(win);
                    w.PutString(TargetText(stage.m_nStage));
                    w.PutString(score.ToString());
                    w.PutString(target.ToString());
                    w.PutUShort(progress.TotalStars);
                    w.PutUInt(score / 100);
                    w.PutUShort(0);
                    w.PutUShort((ushort)(win && player == stage.m_Players[0] ? 1 : 0));
                    if (win && player == stage.m_Players[0])
                    {
                        PutStagePiece(w);
                    }
                    w.PutBool(false);
                }));
            }
        }

        /// <summary>
        /// The host of a lantern room picks the stage the room plays: everyone in the room hears it.
        /// </summary>
        private void OnChangeStage(Session session, GameMsgType msgType, byte[] body)
        {
            ChangeStageIn req = m_Server.Read<ChangeStageIn>(session, body);
            RoomAnswers.ServerRoom room = m_Rooms.Rooms.Find(r => r.m_Players.ContainsKey(session));
            if (req == null || room == null || room.m_Info.m_nRoomType != (byte)CreateRoomType.Lantern)
            {
                return;
            }
            if (!room.m_Players[session].m_bIsHost || req.m_nStageID < 1 || req.m_nStageID > ProgressOf(session).OpenStage(req.m_nZoneID))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail, w => { w.PutByte(StageNotOpen); w.PutString("LanternZone_NotOpen"); }));
                return;
            }
            room.m_Info.m_nScene = StageScene;
            room.m_Info.m_nMusic = StageSong;
            room.m_Info.m_nMode = (byte)StageMode;
            room.m_Info.m_nLevel = (byte)StageLevel;
            foreach (Session player in room.m_Players.Keys)
            {
                player.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, w =>
                {
                    w.PutByte(req.m_nZoneID);
                    w.PutByte(req.m_nStageID);
                    w.PutByte(StageScene);
                    w.PutShort(StageSong);
                    w.PutByte((byte)StageMode);
                    w.PutByte((byte)StageLevel);
                    w.PutUInt(TargetOf(req.m_nStageID));
                    w.PutUShort(CrystalsPerStage);
                }));
            }
        }

        #endregion

        /// <summary>
        /// The role's lantern on entering the world: its zones and furthest stage, the crystals
        /// friends give. No ten-times play, no sweep; the lantern guide is not kept, so it counts as
        /// done.
        /// </summary>
        private void SendSimpleInfo(Session session, Account account)
        {
            Progress progress = ProgressOf(session);
            byte bestZone = BestZone(progress);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLanternSimpleInfo, w =>
            {
                WriteZones(w, progress);
                w.PutUInt(VitOnce);
                w.PutUInt(VitDailyMax);
                w.PutUInt(progress.m_nVitTaken);
                w.PutUInt(0);
                w.PutByte(0);
                w.PutUInt(0);
                w.PutByte(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutByte(bestZone);
                w.PutByte(progress.OpenStage(bestZone));
                w.PutByte((byte)(LanternGuideStep.Max - 1));
                w.PutBool(false);
                w.PutUInt(0);
                w.PutUShort(0);
            }));
        }

        public const int RanksPerPage = 6;

        /// <summary>
        /// The role's furthest stage: the last zone open and its highest open stage.
        /// </summary>
        private static byte BestZone(Progress progress)
        {
            byte best = 1;
            foreach (byte zone in progress.m_OpenStage.Keys)
            {
                best = Math.Max(best, zone);
            }
            return best;
        }

        /// <summary>
        /// The board: the role and its friends, by their lantern stars (the
        /// page asked for, pages counted from 0, told counted from 1), and the role's own place.
        /// </summary>
        private void OnRankList(Session session, GameMsgType msgType, byte[] body)
        {
            RankListIn req = m_Server.Read<RankListIn>(session, body);
            if (req == null || ProgressOf(session) == null)
            {
                return;
            }
            uint me = session.m_Account.m_Role.m_nRoleID;
            List<uint> board = new List<uint>();
            foreach (uint roleID in m_Progress.Keys)
            {
                if (roleID == me || m_Friends.AreFriends(me, roleID))
                {
                    board.Add(roleID);
                }
            }
            board.Sort((a, b) => m_Progress[b].TotalStars != m_Progress[a].TotalStars ? m_Progress[b].TotalStars.CompareTo(m_Progress[a].TotalStars) : a.CompareTo(b));
            int first = req.m_RequestPage * RanksPerPage;
            int count = Math.Max(0, Math.Min(RanksPerPage, board.Count - first));
            Progress mine = m_Progress[me];
            byte myZone = BestZone(mine);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestLanternRankListRes, w =>
            {
                w.PutUShort((ushort)(req.m_RequestPage + 1));
                w.PutUShort((ushort)board.Count);
                w.PutUShort((ushort)count);
                for (int i = first; i < first + count; i++)
                {
                    Progress progress = m_Progress[board[i]];
                    byte zone = BestZone(progress);
                    w.PutUInt(board[i]);
                    w.PutString(m_Server.AccountOfRole(board[i]).m_Role.m_strName);
                    w.PutUShort((ushort)(i + 1));
                    w.PutUShort(progress.TotalStars);
                    w.PutString("Zone " + zone);
                    w.PutString("Stage " + zone + "-" + progress.OpenStage(zone));
                }
                w.PutUShort((ushort)(board.IndexOf(me) + 1));
                w.PutByte(myZone);
                w.PutString("Zone " + myZone);
                w.PutByte(mine.OpenStage(myZone));
                w.PutString("Stage " + myZone + "-" + mine.OpenStage(myZone));
            }));
        }

        #region crystals from friends

        public const uint VitOnce = 2;
        public const uint VitDailyMax = 10;
        public const ushort VitNoneToTake = 36;
        public const ushort VitTakenMax = 41;

        private List<uint> FriendsOf(uint roleID)
        {
            List<uint> friends = new List<uint>();
            foreach (uint other in m_Progress.Keys)
            {
                if (other != roleID && m_Friends.AreFriends(roleID, other))
                {
                    friends.Add(other);
                }
            }
            return friends;
        }

        /// <summary>
        /// Each friend: whether the role has given them crystals, and the crystals they gave.
        /// </summary>
        private void OnFriendVit(Session session, GameMsgType msgType, byte[] body)
        {
            Progress progress = ProgressOf(session);
            if (progress == null)
            {
                return;
            }
            List<uint> friends = FriendsOf(session.m_Account.m_Role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFriendContactInfoResult, w =>
            {
                w.PutUShort((ushort)friends.Count);
                foreach (uint friend in friends)
                {
                    uint given = progress.m_VitGivenTo.Contains(friend) ? VitOnce : 0;
                    uint from;
                    progress.m_VitFrom.TryGetValue(friend, out from);
                    w.PutUInt(friend);
                    w.PutUInt(given > 0 ? 1u : 0u);
                    w.PutUInt(given);
                    w.PutUInt(0);
                    w.PutUInt(from);
                    w.PutUInt(0);
                }
            }));
        }

        /// <summary>
        /// Crystals given once to each friend named; each friend online hears it.
        /// </summary>
        private void OnGiveVit(Session session, GameMsgType msgType, byte[] body)
        {
            VitIn req = m_Server.Read<VitIn>(session, body);
            Progress progress = ProgressOf(session);
            if (req == null || progress == null)
            {
                return;
            }
            Role me = session.m_Account.m_Role;
            List<uint> given = new List<uint>();
            List<uint> failed = new List<uint>();
            foreach (uint friend in req.m_Roles)
            {
                if (!m_Progress.ContainsKey(friend) || !m_Friends.AreFriends(me.m_nRoleID, friend) || !progress.m_VitGivenTo.Add(friend))
                {
                    failed.Add(friend);
                    continue;
                }
                given.Add(friend);
                Dictionary<uint, uint> from = m_Progress[friend].m_VitFrom;
                uint count;
                from.TryGetValue(me.m_nRoleID, out count);
                from[me.m_nRoleID] = count + VitOnce;
                m_Server.SendToRole(friend, new GameServer.BodyOut(GameMsgType.MSG_S2C_GiveVitToFriendNotice, w => { w.PutUInt(me.m_nRoleID); w.PutString(me.m_strName); w.PutUInt(VitOnce); }));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GiveVitToFriendResult, w => { WriteRoles(w, given); WriteRoles(w, failed); }));
        }

        /// <summary>
        /// The crystals each friend named gave are taken, up to the day's most.
        /// </summary>
        private void OnAcceptVit(Session session, GameMsgType msgType, byte[] body)
        {
            VitIn req = m_Server.Read<VitIn>(session, body);
            Progress progress = ProgressOf(session);
            if (req == null || progress == null)
            {
                return;
            }
            List<uint> taken = new List<uint>();
            Dictionary<uint, ushort> failed = new Dictionary<uint, ushort>();
            foreach (uint friend in req.m_Roles)
            {
                uint count;
                if (!progress.m_VitFrom.TryGetValue(friend, out count) || count == 0)
                {
                    failed[friend] = VitNoneToTake;
                }
                else if (progress.m_nVitTaken + count > VitDailyMax)
                {
                    failed[friend] = VitTakenMax;
                }
                else
                {
                    taken.Add(friend);
                    progress.m_VitFrom.Remove(friend);
                    progress.m_nVitTaken += count;
                    progress.m_nCrystals = (ushort)Math.Min(ushort.MaxValue, progress.m_nCrystals + count);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetVitFromFrinedResult, w =>
            {
                WriteRoles(w, taken);
                w.PutUShort((ushort)failed.Count);
                foreach (KeyValuePair<uint, ushort> fail in failed)
                {
                    w.PutUInt(fail.Key);
                    w.PutUShort(fail.Value);
                }
            }));
        }

        private static void WriteRoles(NetWriteBuffer w, List<uint> roles)
        {
            w.PutUShort((ushort)roles.Count);
            foreach (uint role in roles)
            {
                w.PutUInt(role);
            }
        }

        #endregion

        #region shop and crystals

        /// <summary>
        /// The lantern shop: the mall's goods, each exchanged for its price in gold.
        /// </summary>
        private void SendShop(Session session, Account account)
        {
            List<MallGood> goods = m_Mall.Goods;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLanternShopInfoResult, w =>
            {
                w.PutUShort(0);
                w.PutUShort((ushort)goods.Count);
                for (int i = 0; i < goods.Count; ++i)
                {
                    w.PutUInt((uint)(i + 1));
                    w.PutUInt(goods[i].m_nType);
                    w.PutUShort(1);
                    w.PutInt(goods[i].m_ItemInfo.m_nMatune);
                    w.PutUShort(0);
                    w.PutUInt(0);
                    w.PutUInt(0);
                    w.PutUInt(goods[i].m_nPrice);
                    w.PutByte(1);
                }
            }));
        }

        private void OnExchange(Session session, GameMsgType msgType, byte[] body)
        {
            ExchangeIn req = m_Server.Read<ExchangeIn>(session, body);
            if (req == null || ProgressOf(session) == null)
            {
                return;
            }
            List<MallGood> goods = m_Mall.Goods;
            byte result = req.m_nIndex < 1 || req.m_nIndex > goods.Count ? ExchangeNoGood
                : !m_Mall.Pay(session, (int)goods[(int)req.m_nIndex - 1].m_nPrice) ? ExchangeNoMoney : (byte)ErrorType.Success;
            if (result == (byte)ErrorType.Success)
            {
                PrideLor.Client.Data.Item.CItemInfo info = goods[(int)req.m_nIndex - 1].m_ItemInfo;
                ushort index = m_Items.AddItem(session.m_Account.m_Role, info, 1);
                m_Items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), index);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ExchangeLanternResult, w =>
            {
                w.PutByte(result);
                w.PutUInt(req.m_nIndex);
            }));
        }

        /// <summary>
        /// Crystals for gold: the count and the price of each trade (no VIP trades).
        /// </summary>
        public static readonly ushort[] TradeCrystals = { 10, 30 };
        public static readonly uint[] TradePrices = { 100, 250 };

        private void OnCrystalTrades(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, w =>
            {
                w.PutUShort((ushort)TradeCrystals.Length);
                for (int i = 0; i < TradeCrystals.Length; ++i)
                {
                    w.PutByte((byte)(i + 1));
                    w.PutString(string.Empty);
                    w.PutShort((short)TradeCrystals[i]);
                    w.PutUInt(TradePrices[i]);
                    w.PutUInt(TradePrices[i]);
                }
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutByte((byte)Money_Type.GoldCoin);
            }));
        }

        private void OnBuyCrystal(Session session, GameMsgType msgType, byte[] body)
        {
            BuyCrystalIn req = m_Server.Read<BuyCrystalIn>(session, body);
            Progress progress = ProgressOf(session);
            if (req == null || progress == null || req.m_TradeIndex < 1 || req.m_TradeIndex > TradeCrystals.Length)
            {
                return;
            }
            if (!m_Mall.Pay(session, (int)TradePrices[req.m_TradeIndex - 1]))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BuyCrystalFail, w => w.PutString("LanternNotEnoughMoney")));
                return;
            }
            progress.m_nCrystals = (ushort)Math.Min(ushort.MaxValue, progress.m_nCrystals + TradeCrystals[req.m_TradeIndex - 1]);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BuyCrystalSuc, w =>
            {
                w.PutUShort(progress.m_nCrystals);
                w.PutUInt(0);
            }));
        }

        #endregion

        #region the requests as the server reads them

        /// <summary>
        /// GameMsg_C2S_GiveVitToFriend's and GameMsg_C2S_GetVitFromFrined's layout: the roles.
        /// </summary>
        public class VitIn : GameMsg_C2S_GiveVitToFriend
        {
            public List<uint> m_Roles = new List<uint>();

            public override bool doDecode(NetReadBuffer DataIn)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_Roles.Add(DataIn.GetUInt());
                }
                return true;
            }
        }

        public class RankListIn : GameMsg_C2S_RequestLanternRankList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RequestPage = DataIn.GetUShort();
                return true;
            }
        }

        public class EnterStageIn : GameMsg_C2S_RequestEnterStage
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_IsMainStage = DataIn.GetBool();
                m_ZoneIndex = DataIn.GetByte();
                m_StageIndex = DataIn.GetByte();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_PropItemList.Add(DataIn.GetUInt());
                }
                m_FriendId = DataIn.GetUInt();
                return true;
            }
        }

        public class AnswerIn : GameMsg_C2S_AnswerLanternRequest
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_InviteID = DataIn.GetUInt();
                m_Accept = DataIn.GetBool();
                m_IsMainStage = DataIn.GetBool();
                m_ZoneIndex = DataIn.GetByte();
                m_StageIndex = DataIn.GetByte();
                m_nPhoneOS = DataIn.GetByte();
                return true;
            }
        }

        public class ChangeStageIn : GameMsg_C2S_ChangeLanternStageInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nZoneID = DataIn.GetByte();
                m_nStageID = DataIn.GetByte();
                return true;
            }
        }

        public class ExchangeIn : GameMsg_C2S_ExchangeLanternItem
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nIndex = DataIn.GetUInt();
                return true;
            }
        }

        public class BuyCrystalIn : GameMsg_C2S_RequestBuyCrystal
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_TradeIndex = DataIn.GetByte();
                return true;
            }
        }

        #endregion
    }
}
