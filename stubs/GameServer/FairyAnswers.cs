// Stand-in for the game server's fairy land of the dance groups: its state, levels, the group's fairy rooms and their matches' scores and drops, ranks, storage boxes and challenges.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// Each group's fairy land is open (FairyState.Start) at its current level, of LevelScore
    /// times the level to reach. Members dance a level in fairy rooms (the rooms' own, of
    /// CreateRoomType.Fairy): each match's marks add to the level's score (the next level opens
    /// at its target), count a challenge of the dancers' (Challenges a day, more bought for gold)
    /// and fill their storage boxes, and each dancer draws Drop.
    /// </summary>
    public class FairyAnswers
    {
        public const int MaxLevel = 3;
        public const uint LevelScore = 3000;
        public const int Challenges = 5;
        public const int BuyTimes = 2;
        public const int BuyPrice = 100;
        public const byte RoomCapacity = 4;
        public const uint Drop = 50003;

        public class Fairy
        {
            public byte m_nLevel = 1;
            public uint m_nScore;
            public Dictionary<uint, int> m_Scores = new Dictionary<uint, int>();
        }

        private readonly DanceGroupAnswers m_Groups;
        private readonly RoomAnswers m_Rooms;
        private readonly Dictionary<uint, Fairy> m_Fairies = new Dictionary<uint, Fairy>();
        private readonly Dictionary<uint, ushort> m_Danced = new Dictionary<uint, ushort>();
        private readonly Dictionary<uint, int> m_Bought = new Dictionary<uint, int>();
        private readonly Dictionary<uint, int> m_Storage = new Dictionary<uint, int>();

        public FairyAnswers(DanceGroupAnswers groups, RoomAnswers rooms)
        {
            m_Groups = groups;
            m_Rooms = rooms;
        }

        public static FairyAnswers Attach(GameServer server, DanceGroupAnswers groups, RoomAnswers rooms)
        {
            FairyAnswers a = new FairyAnswers(groups, rooms);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_CONFIG, a.OnConfig);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_CHECKISINRANK, a.OnCheckReward);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_CHAPTER_INFO, a.OnLevelInfo);
            server.Register(GameMsgType.MSG_C2S_GetFairyLandRoomList, a.OnRoomList);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_RANK, a.OnRank);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_RANK_CONFIG, a.OnRankRule);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_STORAGEBOX_INFO, a.OnStorageCount);
            server.Register(GameMsgType.MSG_C2S_FAIRYLAND_GET_YESTERDAY_RANK_REWARD, a.OnAward);
            server.Register(GameMsgType.MSG_C2S_FairyLandBuyChanllengeTimes, a.OnBuyChallenge);
            server.RoleEntered.Add((session, account) =>
            {
                DanceGroupAnswers.Group group = groups.GroupOfRole(account.m_Role.m_nRoleID);
                if (group != null)
                {
                    a.SendState(session, group);
                }
            });
            groups.Joined += a.SendState;
            rooms.EndsElsewhere = a.OnRoomEnd;
            return a;
        }

        private Fairy FairyOf(DanceGroupAnswers.Group group)
        {
            Fairy fairy;
            if (!m_Fairies.TryGetValue(group.m_nGroupID, out fairy))
            {
                fairy = m_Fairies[group.m_nGroupID] = new Fairy();
            }
            return fairy;
        }

        private Fairy Of(Session session, out DanceGroupAnswers.Group group)
        {
            Role role = session.Role;
            group = role != null ? m_Groups.GroupOfRole(role.m_nRoleID) : null;
            return group != null ? FairyOf(group) : null;
        }

        private static int CountOf<T>(Dictionary<uint, T> counts, uint roleID)
        {
            T count;
            return counts.TryGetValue(roleID, out count) ? Convert.ToInt32(count) : 0;
        }

        /// <summary>
        /// The fairy land is open at the group's level; the role's challenges danced.
        /// </summary>
        private void SendState(Session session, DanceGroupAnswers.Group group)
        {
            Fairy fairy = FairyOf(group);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLandStateNotify, w => { w.PutByte((byte)FairyState.Start); w.PutByte(fairy.m_nLevel); w.PutUInt(LevelScore * fairy.m_nLevel); }));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, w => w.PutUShort((ushort)CountOf(m_Danced, session.Role.m_nRoleID))));
        }

        /// <summary>
        /// The fairy land's settings, and the role's challenges bought.
        /// </summary>
        private void OnConfig(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Groups.Server.Read<GameMsg_C2S_FairyConfig>(session, body) == null || role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG, w =>
            {
                w.PutInt(MaxLevel);
                w.PutString(string.Empty);
                w.PutInt(Challenges);
                w.PutInt(BuyTimes);
                w.PutByte((byte)Money_Type.GoldCoin);
                w.PutInt(BuyPrice);
                w.PutInt(CountOf(m_Bought, role.m_nRoleID));
            }));
        }

        /// <summary>
        /// Yesterday's rank, which brings a reward: none, as no day has passed.
        /// </summary>
        private void OnCheckReward(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Groups.Server.Read<GameMsg_C2S_FairyCheckReward>(session, body) != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, w => w.PutInt(0)));
            }
        }

        /// <summary>
        /// A level's dance: the activities' music and the rhythm mode, easy, no joining reward, the
        /// drop shown.
        /// </summary>
        private void OnLevelInfo(Session session, GameMsgType msgType, byte[] body)
        {
            LevelIn req = m_Groups.Server.Read<LevelIn>(session, body);
            if (req == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO, w =>
            {
                w.PutInt(req.m_nLevel);
                w.PutByte((byte)SongMode.Rhythm);
                w.PutShort(DanceGroupAnswers.MatchMusic);
                w.PutByte((byte)SongLevel.Easy);
                w.PutInt(0);
                w.PutInt(0);
                w.PutUShort(0);
                w.PutUShort(1);
                w.PutUInt(Drop);
                w.PutUShort(1);
                w.PutInt(-1);
            }));
        }

        private DanceGroupAnswers.Group GroupOfRoom(RoomAnswers.ServerRoom room)
        {
            foreach (Session player in room.m_Players.Keys)
            {
                Role role = player.Role;
                DanceGroupAnswers.Group group = role != null ? m_Groups.GroupOfRole(role.m_nRoleID) : null;
                if (group != null)
                {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// A page of the fairy rooms of the role's group.
        /// </summary>
        private void OnRoomList(Session session, GameMsgType msgType, byte[] body)
        {
            RoomListIn req = m_Groups.Server.Read<RoomListIn>(session, body);
            DanceGroupAnswers.Group group = null;
            if (req == null || Of(session, out group) == null)
            {
                return;
            }
            List<RoomAnswers.ServerRoom> rooms = m_Rooms.Rooms.FindAll(r => r.m_Info.m_nRoomType == (byte)CreateRoomType.Fairy && GroupOfRoom(r) == group);
            List<RoomAnswers.ServerRoom> page = new List<RoomAnswers.ServerRoom>();
            for (int i = (int)req.m_nPage * req.m_nRoomPerPage; i < rooms.Count && page.Count < req.m_nRoomPerPage; i++)
            {
                page.Add(rooms[i]);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFairyLandRoomListResult, w =>
            {
                w.PutUInt(req.m_nPage);
                w.PutUInt((uint)rooms.Count);
                w.PutUShort((ushort)page.Count);
                foreach (RoomAnswers.ServerRoom room in page)
                {
                    List<RoomPlayerInfo> players = new List<RoomPlayerInfo>(room.m_Players.Values);
                    w.PutUInt(room.m_nRoomID);
                    w.PutBool(players.Exists(p => p.m_nRoleState == (byte)RoleRoomState.Start));
                    w.PutByte(RoomCapacity);
                    w.PutUShort((ushort)players.Count);
                    foreach (RoomPlayerInfo player in players)
                    {
                        w.PutString(player.m_strRoleName);
                        w.PutUShort(1);
                        w.PutByte(0);
                        w.PutBool(false);
                    }
                }
            }));
        }

        /// <summary>
        /// The group's members by the score their fairy matches brought (today's; yesterday's is empty).
        /// </summary>
        private void OnRank(Session session, GameMsgType msgType, byte[] body)
        {
            RankIn req = m_Groups.Server.Read<RankIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Fairy fairy = req != null ? Of(session, out group) : null;
            if (req == null)
            {
                return;
            }
            List<uint> roles = fairy != null && req.m_nType == (int)DanceGroupFairyRankType.CurScore ? new List<uint>(fairy.m_Scores.Keys) : new List<uint>();
            roles.Sort((a, b) => fairy.m_Scores[b].CompareTo(fairy.m_Scores[a]));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_RANK, w =>
            {
                w.PutInt(req.m_nType);
                w.PutUShort((ushort)roles.Count);
                foreach (uint roleID in roles)
                {
                    DanceGroupAnswers.Member member = group.MemberOf(roleID);
                    w.PutString(member != null ? member.m_Role.m_strName : string.Empty);
                    w.PutUInt(roleID);
                    w.PutInt(fairy.m_Scores[roleID]);
                }
                w.PutBool(true);
            }));
        }

        private void OnRankRule(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Groups.Server.Read<GameMsg_C2S_FairyRankRule>(session, body) != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG, w => w.PutString(string.Empty)));
            }
        }

        private void OnStorageCount(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Groups.Server.Read<GameMsg_C2S_FairyStorageCount>(session, body) != null && role != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO, w => w.PutInt(CountOf(m_Storage, role.m_nRoleID))));
            }
        }

        /// <summary>
        /// Yesterday's rank reward: nothing, as no day has passed.
        /// </summary>
        private void OnAward(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Groups.Server.Read<GameMsg_C2S_FairyAward>(session, body) != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_REWARD, w => { w.PutByte(0); w.PutInt(0); w.PutInt(0); w.PutUShort(0); }));
            }
        }

        /// <summary>
        /// A role with no challenge left buys one for gold, BuyTimes a day.
        /// </summary>
        private void OnBuyChallenge(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Groups.Server.Read<BuyIn>(session, body) == null || role == null)
            {
                return;
            }
            int bought = CountOf(m_Bought, role.m_nRoleID);
            FairyBugChallengeRes result = Challenges + bought > CountOf(m_Danced, role.m_nRoleID) ? FairyBugChallengeRes.HaveRemained
                : bought >= BuyTimes || !m_Groups.Mall.Pay(session, BuyPrice) ? FairyBugChallengeRes.Full : FairyBugChallengeRes.Success;
            if (result == FairyBugChallengeRes.Success)
            {
                m_Bought[role.m_nRoleID] = ++bought;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes, w => { w.PutByte((byte)result); w.PutInt(bought); }));
        }

        /// <summary>
        /// A fairy room's match ended: the dancers' marks add to the group's level (the next level
        /// opens at its target), each dancer gets the level's score, the scores and its drop.
        /// </summary>
        private bool OnRoomEnd(RoomAnswers.ServerRoom room)
        {
            DanceGroupAnswers.Group group = GroupOfRoom(room);
            if (room.m_Info.m_nRoomType != (byte)CreateRoomType.Fairy || group == null)
            {
                return false;
            }
            Fairy fairy = FairyOf(group);
            GameMsg_S2C_EndRoomSuc results = m_Groups.Results(room);
            List<KeyValuePair<Session, RoomPlayerInfo>> dancers = new List<KeyValuePair<Session, RoomPlayerInfo>>(room.m_Players);
            dancers.RemoveAll(p => p.Value.m_nRoleType != (byte)RoleRoomType.Dancer);
            uint from = fairy.m_nScore;
            foreach (KeyValuePair<Session, RoomPlayerInfo> dancer in dancers)
            {
                uint mark;
                room.m_Marks.TryGetValue(dancer.Key, out mark);
                fairy.m_nScore += mark;
                fairy.m_Scores[dancer.Value.m_nRoleID] = CountOf(fairy.m_Scores, dancer.Value.m_nRoleID) + (int)mark;
                m_Danced[dancer.Value.m_nRoleID] = (ushort)(CountOf(m_Danced, dancer.Value.m_nRoleID) + 1);
                m_Storage[dancer.Value.m_nRoleID] = CountOf(m_Storage, dancer.Value.m_nRoleID) + 1;
            }
            uint score = fairy.m_nScore;
            uint target = LevelScore * fairy.m_nLevel;
            foreach (KeyValuePair<Session, RoomPlayerInfo> player in room.m_Players)
            {
                player.Value.m_nRoleState = player.Value.m_bIsHost ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.Wait;
                if (player.Value.m_nRoleType != (byte)RoleRoomType.Dancer)
                {
                    continue;
                }
                player.Key.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO, w =>
                {
                    w.PutInt((int)score);
                    w.PutInt((int)target);
                    w.PutInt((int)from);
                    w.PutInt((int)score);
                    w.PutUShort((ushort)dancers.Count);
                    foreach (KeyValuePair<Session, RoomPlayerInfo> dancer in dancers)
                    {
                        uint mark;
                        room.m_Marks.TryGetValue(dancer.Key, out mark);
                        w.PutUInt(dancer.Value.m_nRoleID);
                        w.PutInt((int)mark);
                        w.PutInt(0);
                        w.PutInt(dancer.Value.m_nRolePos < RoomAnswers.MaxPos ? results.m_szDancerGrade[dancer.Value.m_nRolePos] : 0);
                    }
                }));
                m_Groups.GiveItem(player.Key, Drop, 1);
                player.Key.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD, w => { w.PutInt(0); w.PutInt(0); w.PutUInt(Drop); w.PutUShort(1); w.PutInt(-1); }));
                player.Key.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, w => w.PutUShort((ushort)CountOf(m_Danced, player.Value.m_nRoleID))));
            }
            if (fairy.m_nScore >= target && fairy.m_nLevel < MaxLevel)
            {
                fairy.m_nLevel++;
                fairy.m_nScore = 0;
                m_Groups.SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify, w => { w.PutByte(fairy.m_nLevel); w.PutUInt(LevelScore * fairy.m_nLevel); }));
            }
            m_Groups.SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify, w => w.PutUInt(fairy.m_nScore)));
            return true;
        }

        #region the fairy land's requests as the server reads them

        public class LevelIn : GameMsg_C2S_FairyLevelInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nLevel = DataIn.GetInt();
                return true;
            }
        }

        public class RoomListIn : GameMsg_C2S_GetFairyRoomList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nPage = DataIn.GetUInt();
                m_nRoomPerPage = DataIn.GetByte();
                return true;
            }
        }

        public class RankIn : GameMsg_C2S_FairyRank
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nType = DataIn.GetInt();
                return true;
            }
        }

        public class BuyIn : GameMsg_C2S_FairyBugChallenge
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nTime = DataIn.GetInt();
                return true;
            }
        }

        #endregion
    }
}
