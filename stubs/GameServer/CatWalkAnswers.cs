// Stand-in for the game server's catwalk stage (T show): its period's stages, the dance groups' sign-up, the
// back stage rooms, the PK fights of two groups, the group ranking and the rewards.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

namespace GameServer
{
    /// <summary>
    /// One season; its periods follow each other: signing up, preparing (the signed-up groups are
    /// paired in the order they signed up), waiting for the start, fighting, end. Each stage lasts
    /// StageSeconds; the fighting lasts until StageSeconds after the last fight is over (the
    /// photos' time). The stage moves on when a client asks for it (its countdown asks at each
    /// stage's end). A leader (or vice leader) signs its
    /// group up; the members of a paired group wait in their group's back stage room, and the fight
    /// starts for those there when the fighting begins (a member may join a running fight). A fight
    /// is one round: the first member in of each group walks, scored by the beats it hits (each
    /// SyncRoleScore gives one part's hits per line, three parts a round) and the likes it gets;
    /// the higher total wins for its group. Every member of a group that signed up gets the join
    /// reward, those of a group that fought the fight reward, the winners the win reward; a
    /// season reward opens at each count of wins in its table.
    /// </summary>
    public class CatWalkAnswers
    {
        public const int StageSeconds = 8;
        public const short Season = 1;
        public const byte ClothAttrType = 1;
        public const string Title = "Catwalk stage";
        public const byte BackroomScene = 1;
        public const byte BackroomCapacity = 30;
        public const uint BaseScore = 100;
        public const uint ClickScore = 10;
        public const uint ComboScore = 20;
        public const uint LikedScore = 5;
        public const byte MaxLikeNum = 10;
        public const uint LikedClickCD = 3;
        public const uint LikedMessageCD = 10;
        public const byte LastPart = 2;
        /// <summary>The reward item of each reward kind (join, fight, win), one of each.</summary>
        public static readonly uint[] RewardItems = { 10801, 10801, 10801 };
        /// <summary>The season rewards: the wins each opens at, and its item.</summary>
        public static readonly int[] SeasonRewardWins = { 1, 3, 5 };
        public const uint SeasonRewardItem = 10801;

        private class Fight
        {
            public uint m_nGroupA;
            public uint m_nGroupB;
            public Role m_FighterA;
            public Role m_FighterB;
            public List<Role> m_Players = new List<Role>();
            public Dictionary<uint, int> m_Hits = new Dictionary<uint, int>();
            public Dictionary<uint, int> m_Likes = new Dictionary<uint, int>();
            public HashSet<uint> m_Scored = new HashSet<uint>();
            public uint m_nWinner;
        }

        private class Reward
        {
            public string m_strKey;
            public ETShowRewardType m_eType;
            public bool m_bReceived;
            public int m_nCondition;
            public uint m_nItem;
        }

        private readonly GameServer m_Server;
        private readonly DanceGroupAnswers m_Groups;
        private readonly ItemAnswers m_Items;
        private readonly object m_Lock = new object();
        private byte m_nPeriod = 1;
        private ETShowStage m_eStage = ETShowStage.ETShowStage_SigningUp;
        private DateTime m_NextStage = DateTime.UtcNow.AddSeconds(StageSeconds);
        private DateTime m_FightingStart;
        private readonly List<DanceGroupAnswers.Group> m_SignedUp = new List<DanceGroupAnswers.Group>();
        private readonly Dictionary<uint, DanceGroupAnswers.Group> m_GroupsFought = new Dictionary<uint, DanceGroupAnswers.Group>();
        private readonly List<Fight> m_Fights = new List<Fight>();
        private readonly Dictionary<uint, List<Role>> m_Backrooms = new Dictionary<uint, List<Role>>();
        private readonly Dictionary<uint, int> m_Wins = new Dictionary<uint, int>();
        private readonly Dictionary<uint, int> m_Fought = new Dictionary<uint, int>();
        private readonly Dictionary<uint, List<Reward>> m_Rewards = new Dictionary<uint, List<Reward>>();
        private int m_nNextReward = 1;

        public CatWalkAnswers(GameServer server, DanceGroupAnswers groups, ItemAnswers items)
        {
            m_Server = server;
            m_Groups = groups;
            m_Items = items;
        }

        public static CatWalkAnswers Attach(GameServer server, DanceGroupAnswers groups, ItemAnswers items)
        {
            CatWalkAnswers cw = new CatWalkAnswers(server, groups, items);
            server.Register(GameMsgType.MSG_C2S_TShow_Enter, cw.OnEnter);
            server.Register(GameMsgType.MSG_C2S_TShow_GetStageInfo, cw.OnGetStageInfo);
            server.Register(GameMsgType.MSG_C2S_TShow_GetFightingTime, cw.OnGetFightingTime);
            server.Register(GameMsgType.MSG_C2S_TShow_SignUp, cw.OnSignUp);
            server.Register(GameMsgType.MSG_C2S_TShow_EnterBackroom, cw.OnEnterBackroom);
            server.Register(GameMsgType.MSG_C2S_TShowBackroom_GetList, cw.OnGetBackroomList);
            server.Register(GameMsgType.MSG_C2S_GroupAmuse_QuitRoom, cw.OnQuitBackroom);
            server.Register(GameMsgType.MSG_C2S_TShow_GetTopList, cw.OnGetTopList);
            server.Register(GameMsgType.MSG_C2S_TShow_GetRankList, cw.OnGetRankList);
            server.Register(GameMsgType.MSG_C2S_TShow_RequestPeriodReward, cw.OnRequestPeriodReward);
            server.Register(GameMsgType.MSG_C2S_TShow_RequestSeasonReward, cw.OnRequestSeasonReward);
            server.Register(GameMsgType.MSG_C2S_TShow_GetReward, cw.OnGetReward);
            server.Register(GameMsgType.MSG_C2S_TShow_RequestFightData, cw.OnRequestFightData);
            server.Register(GameMsgType.MSG_C2S_TShow_SyncLoading, cw.OnSyncLoading);
            server.Register(GameMsgType.MSG_C2S_TShow_SyncRoleScore, cw.OnSyncRoleScore);
            server.Register(GameMsgType.MSG_C2S_TShow_Like, cw.OnLike);
            server.Register(GameMsgType.MSG_C2S_TShow_ExitFighting, cw.OnExitFighting);
            server.RoomMates.Add(cw.MatesOf);
            return cw;
        }

        #region the period's stages

        private static uint Seconds(DateTime time)
        {
            return (uint)new DateTimeOffset(time).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Moves the period on to the stage its time has come for.
        /// </summary>
        private void Advance()
        {
            DateTime now = DateTime.UtcNow;
            while (now >= m_NextStage)
            {
                switch (m_eStage)
                {
                    case ETShowStage.ETShowStage_SigningUp:
                        m_eStage = ETShowStage.ETShowStage_Preparing;
                        for (int i = 0; i + 1 < m_SignedUp.Count; i += 2)
                        {
                            m_Fights.Add(new Fight() { m_nGroupA = m_SignedUp[i].m_nGroupID, m_nGroupB = m_SignedUp[i + 1].m_nGroupID });
                        }
                        break;
                    case ETShowStage.ETShowStage_Preparing:
                        m_eStage = ETShowStage.ETShowStage_WaitingStart;
                        break;
                    case ETShowStage.ETShowStage_WaitingStart:
                        m_eStage = ETShowStage.ETShowStage_Fighting;
                        m_FightingStart = m_NextStage;
                        foreach (Fight fight in m_Fights)
                        {
                            foreach (uint groupID in new uint[] { fight.m_nGroupA, fight.m_nGroupB })
                            {
                                foreach (Role role in BackroomOf(groupID).ToArray())
                                {
                                    Join(fight, role);
                                }
                            }
                        }
                        break;
                    case ETShowStage.ETShowStage_Fighting:
                        if (m_Fights.Exists(f => f.m_nWinner == 0 && f.m_Players.Count > 0))
                        {
                            m_NextStage = now.AddSeconds(StageSeconds);
                            return;
                        }
                        m_eStage = ETShowStage.ETShowStage_End;
                        break;
                    default:
                        m_eStage = ETShowStage.ETShowStage_SigningUp;
                        m_nPeriod++;
                        m_SignedUp.Clear();
                        m_Fights.Clear();
                        m_Backrooms.Clear();
                        break;
                }
                m_NextStage = m_NextStage.AddSeconds(StageSeconds);
                if (m_NextStage <= now && m_eStage == ETShowStage.ETShowStage_Fighting)
                {
                    m_NextStage = now.AddSeconds(StageSeconds);
                }
            }
        }

        private void OnEnter(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_Enter>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Advance();
                uint groupID = m_Groups.GroupOf(role.m_nRoleID);
                Fight fight = FightOf(groupID);
                int unreceived = RewardsOf(role).FindAll(r => !r.m_bReceived).Count;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_EnterRes, w =>
                {
                    w.PutShort(Season);
                    w.PutByte(m_nPeriod);
                    w.PutByte((byte)m_eStage);
                    w.PutByte(ClothAttrType);
                    w.PutBool(SignedUp(groupID) != null);
                    w.PutBool(fight != null && fight.m_nWinner == 0 && m_eStage == ETShowStage.ETShowStage_Fighting);
                    w.PutByte((byte)unreceived);
                    w.PutUInt(Seconds(m_NextStage));
                    w.PutUInt(Seconds(DateTime.UtcNow));
                    w.PutUInt(0);
                    w.PutUInt(0);
                    w.PutUInt(0);
                    w.PutString(Title);
                }));
            }
        }

        private void OnGetStageInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_TShow_GetStageInfo>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Advance();
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, w =>
                {
                    w.PutByte(m_nPeriod);
                    w.PutByte((byte)m_eStage);
                    w.PutUInt(Seconds(m_NextStage));
                    w.PutUInt(Seconds(DateTime.UtcNow));
                }));
            }
        }

        /// <summary>
        /// The time the fighting starts (or started).
        /// </summary>
        private void OnGetFightingTime(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_TShow_GetFightingTime>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Advance();
                DateTime start = m_eStage >= ETShowStage.ETShowStage_Fighting ? m_FightingStart
                    : m_NextStage.AddSeconds(StageSeconds * (ETShowStage.ETShowStage_WaitingStart - m_eStage));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetFightingTimeRes, w => w.PutUInt(Seconds(start))));
            }
        }

        /// <summary>
        /// The leader or vice leader signs its group up while the period signs up; every member
        /// gets the join reward, the members online hear of it.
        /// </summary>
        private void OnSignUp(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_SignUp>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Advance();
                DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
                ETShowSignUpRes res = ETShowSignUpRes.ETShowSignUpRes_Success;
                if (group == null)
                {
                    res = ETShowSignUpRes.ETShowSignUpRes_NoGroup;
                }
                else if (group.MemberOf(role.m_nRoleID).m_Position < PositionLev.ViceLeader)
                {
                    res = ETShowSignUpRes.ETShowSignUpRes_NoRight;
                }
                else if (SignedUp(group.m_nGroupID) != null)
                {
                    res = ETShowSignUpRes.ETShowSignUpRes_SignedUp;
                }
                else if (m_eStage != ETShowStage.ETShowStage_SigningUp)
                {
                    res = ETShowSignUpRes.ETShowSignUpRes_NotSigningUpStage;
                }
                if (res == ETShowSignUpRes.ETShowSignUpRes_Success)
                {
                    m_SignedUp.Add(group);
                    foreach (Role member in Members(group))
                    {
                        Give(member, ETShowRewardType.ETShowRewardType_Join);
                        if (member != role)
                        {
                            Send(member, GameMsgType.MSG_S2C_TShow_SignedUp, w => { });
                        }
                    }
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_SignUpRes, w => w.PutByte((byte)res)));
            }
        }

        #endregion

        #region the back stage rooms

        /// <summary>
        /// The members in the back stage room the role walks in; null when it is in none.
        /// </summary>
        private IEnumerable<uint> MatesOf(Session session, SceneMove scene)
        {
            Role role = session.Role;
            if (scene != SceneMove.CatWalkBackStage || role == null)
            {
                return null;
            }
            lock (m_Lock)
            {
                List<Role> room = BackroomOf(m_Groups.GroupOf(role.m_nRoleID));
                return room.Contains(role) ? room.ConvertAll(member => member.m_nRoleID) : null;
            }
        }

        private List<Role> BackroomOf(uint groupID)
        {
            List<Role> room;
            if (!m_Backrooms.TryGetValue(groupID, out room))
            {
                room = new List<Role>();
                m_Backrooms[groupID] = room;
            }
            return room;
        }

        /// <summary>
        /// A member of a signed-up group goes into its group's back stage room from preparing on;
        /// while its group fights, it joins the fight instead.
        /// </summary>
        private void OnEnterBackroom(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_EnterBackroom>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Advance();
                uint groupID = m_Groups.GroupOf(role.m_nRoleID);
                Fight fight = FightOf(groupID);
                ETShowEnterBackroomFail fail = ETShowEnterBackroomFail.ETShowEnterBackroomFail_NotSignedUp;
                if (SignedUp(groupID) == null)
                {
                    fail = ETShowEnterBackroomFail.ETShowEnterBackroomFail_NotSignedUp;
                }
                else if (m_eStage < ETShowStage.ETShowStage_Preparing || m_eStage > ETShowStage.ETShowStage_Fighting)
                {
                    fail = ETShowEnterBackroomFail.ETShowEnterBackroomFail_NotRightStage;
                }
                else if (m_eStage == ETShowStage.ETShowStage_Fighting && fight != null && fight.m_nWinner == 0)
                {
                    Join(fight, role);
                    return;
                }
                else if (BackroomOf(groupID).Contains(role))
                {
                    fail = ETShowEnterBackroomFail.ETShowEnterBackroomFail_IsInRoom;
                }
                else
                {
                    EnterBackroom(groupID, role);
                    return;
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_EnterBackroomFail, w => w.PutByte((byte)fail)));
            }
        }

        /// <summary>
        /// The role gets the whole room (NewAmuseRoomWholeInfo), the others in it the newcomer.
        /// </summary>
        private void EnterBackroom(uint groupID, Role role)
        {
            List<Role> room = BackroomOf(groupID);
            foreach (Role other in room)
            {
                Send(other, GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, w => PutPlayer(w, role, room));
            }
            room.Add(role);
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            Send(role, GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc, w =>
            {
                w.PutUInt(groupID);
                w.PutString(group != null ? group.m_strName : string.Empty);
                w.PutString(string.Empty);
                w.PutBool(false);
                w.PutBool(room[0] == role);
                w.PutByte(BackroomScene);
                w.PutByte(BackroomCapacity);
                w.PutByte(0);
                w.PutUShort((ushort)room.Count);
                foreach (Role player in room)
                {
                    PutPlayer(w, player, room);
                }
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(0);
            });
        }

        /// <summary>
        /// One player as AmusementPlayer.DoDecode reads it; the room's first is its host.
        /// </summary>
        private void PutPlayer(NetWriteBuffer w, Role role, List<Role> room)
        {
            RoleOut.PutAmusementPlayer(w, m_Server, role, m_Server.AccountOfRole(role.m_nRoleID), room.Count > 0 && room[0] == role, 0, 0);
        }

        /// <summary>
        /// The members in the role's back stage room, its group's leader first.
        /// </summary>
        private void OnGetBackroomList(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShowBackroom_GetList>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
                List<Role> room = group != null ? BackroomOf(group.m_nGroupID) : new List<Role>();
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShowBackroom_GetListRes, w =>
                {
                    w.PutUInt(group != null ? Leader(group).m_nRoleID : 0);
                    w.PutUShort((ushort)room.Count);
                    foreach (Role member in room)
                    {
                        w.PutUInt(member.m_nRoleID);
                        w.PutString(member.m_strName);
                    }
                }));
            }
        }

        /// <summary>
        /// The role leaves its back stage room; leaving for the photo, it gets the photo of its
        /// group's fight: its group's walker, and whether its group won.
        /// </summary>
        private void OnQuitBackroom(Session session, GameMsgType msgType, byte[] body)
        {
            QuitIn req = m_Server.Read<QuitIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                uint groupID = m_Groups.GroupOf(role.m_nRoleID);
                List<Role> room = BackroomOf(groupID);
                if (!room.Remove(role))
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail, w => w.PutString("CatWalkRoom_NotInRoom")));
                    return;
                }
                foreach (Role other in room)
                {
                    Send(other, GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer, w => { w.PutByte((byte)RoomQuitType.Active); w.PutUInt(role.m_nRoleID); w.PutUInt(room.Count > 0 ? room[0].m_nRoleID : 0); w.PutString(string.Empty); });
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc, w => { w.PutByte((byte)RoomQuitType.Active); w.PutByte((byte)req.m_nQuitTo); w.PutUInt(0); }));
                Fight fight = FightOf(groupID);
                if (req.m_nQuitTo == RoomQuitTo.CatWalkPhoto && fight != null && fight.m_nWinner != 0)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes, w =>
                    {
                        w.PutBool(fight.m_nWinner == groupID);
                        w.PutUShort(1);
                        PutFighter(w, groupID == fight.m_nGroupA ? fight.m_FighterA : fight.m_FighterB);
                        w.PutUShort(0);
                    }));
                }
            }
        }

        /// <summary>
        /// The members of the role's group in its back stage room, each with its like bonus.
        /// </summary>
        private void OnGetTopList(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMSG_C2S_TShow_GetTopList>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<Role> room = BackroomOf(m_Groups.GroupOf(role.m_nRoleID));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetTopListRes, w =>
                {
                    w.PutByte((byte)(room.IndexOf(role) + 1));
                    w.PutUShort((ushort)room.Count);
                    foreach (Role member in room)
                    {
                        w.PutUInt(member.m_nRoleID);
                        w.PutString(member.m_strName);
                        w.PutByte(member.m_nSex);
                        w.PutShort(0);
                    }
                }));
            }
        }

        #endregion

        #region the fights

        private Fight FightOf(uint groupID)
        {
            return groupID == 0 ? null : m_Fights.Find(f => f.m_nGroupA == groupID || f.m_nGroupB == groupID);
        }

        /// <summary>
        /// The role joins its group's fight; the first of each group in walks for it.
        /// </summary>
        private void Join(Fight fight, Role role)
        {
            BackroomOf(m_Groups.GroupOf(role.m_nRoleID)).Remove(role);
            if (!fight.m_Players.Contains(role))
            {
                fight.m_Players.Add(role);
            }
            bool inA = m_Groups.GroupOf(role.m_nRoleID) == fight.m_nGroupA;
            if (inA && fight.m_FighterA == null)
            {
                fight.m_FighterA = role;
            }
            else if (!inA && fight.m_FighterB == null)
            {
                fight.m_FighterB = role;
            }
            uint mine = inA ? fight.m_nGroupA : fight.m_nGroupB;
            uint theirs = inA ? fight.m_nGroupB : fight.m_nGroupA;
            DanceGroupAnswers.Group my = m_Groups.GroupOfRole(role.m_nRoleID);
            DanceGroupAnswers.Group their = SignedUp(theirs);
            Send(role, GameMsgType.MSG_S2C_TShow_StartFighting, w =>
            {
                w.PutByte(1);
                w.PutUInt(mine);
                w.PutUInt(theirs);
                w.PutUShort(my != null ? my.m_nBadge : (ushort)0);
                w.PutUShort(their != null ? their.m_nBadge : (ushort)0);
                w.PutByte(0);
                w.PutByte(0);
                w.PutString(my != null ? my.m_strName : string.Empty);
                w.PutString(their != null ? their.m_strName : string.Empty);
                w.PutUInt(BaseScore);
                w.PutUInt(ClickScore);
                w.PutUInt(ComboScore);
                w.PutUInt(LikedScore);
                w.PutByte(0);
                w.PutByte(MaxLikeNum);
                w.PutUInt(LikedClickCD);
                w.PutUInt(LikedMessageCD);
                w.PutUInt(0);
                w.PutUInt(0);
            });
        }

        private Fight FightOfPlayer(Role role)
        {
            return m_Fights.Find(f => f.m_Players.Contains(role));
        }

        /// <summary>
        /// A walker as CatWalkBattlePlayerInfo reads it, in the clothes it wears (no bonus, no
        /// effects).
        /// </summary>
        private void PutFighter(NetWriteBuffer w, Role role)
        {
            w.PutUInt(role != null ? role.m_nRoleID : 0);
            w.PutByte(role != null ? role.m_nSex : (byte)0);
            w.PutString(role != null ? role.m_strName : string.Empty);
            w.PutUShort(0);
            w.PutShort(0);
            w.PutUShort(0);
        }

        /// <summary>
        /// The round as the asking role sees it: its own group's walker first.
        /// </summary>
        private void OnRequestFightData(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_RequestFightData>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Fight fight = FightOfPlayer(role);
                if (fight == null)
                {
                    return;
                }
                bool inA = m_Groups.GroupOf(role.m_nRoleID) == fight.m_nGroupA;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, w =>
                {
                    w.PutBool(false);
                    w.PutByte(1);
                    w.PutUInt(inA ? fight.m_nGroupA : fight.m_nGroupB);
                    w.PutUInt(inA ? fight.m_nGroupB : fight.m_nGroupA);
                    w.PutByte(0);
                    w.PutByte(0);
                    PutFighter(w, inA ? fight.m_FighterA : fight.m_FighterB);
                    PutFighter(w, inA ? fight.m_FighterB : fight.m_FighterA);
                    w.PutUShort(0);
                    w.PutUShort(0);
                    w.PutUShort((ushort)fight.m_Players.Count);
                    foreach (Role player in fight.m_Players)
                    {
                        w.PutUInt(player.m_nRoleID);
                    }
                }));
            }
        }

        private void SendFight(Fight fight, GameMsgType msgType, Action<NetWriteBuffer> write)
        {
            foreach (Role player in fight.m_Players.ToArray())
            {
                Send(player, msgType, write);
            }
        }

        private void OnSyncLoading(Session session, GameMsgType msgType, byte[] body)
        {
            LoadingIn req = m_Server.Read<LoadingIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Fight fight = FightOfPlayer(role);
                if (fight != null)
                {
                    SendFight(fight, GameMsgType.MSG_S2C_TShow_NotifyLoading, w => { w.PutUInt(role.m_nRoleID); w.PutByte(req.m_nLoadingPercent); });
                }
            }
        }

        /// <summary>
        /// A walker's hits of one part, told to the fight; after both walkers' last part the round
        /// is scored.
        /// </summary>
        private void OnSyncRoleScore(Session session, GameMsgType msgType, byte[] body)
        {
            ScoreIn req = m_Server.Read<ScoreIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Fight fight = FightOfPlayer(role);
                if (fight == null || fight.m_nWinner != 0 || (role != fight.m_FighterA && role != fight.m_FighterB))
                {
                    return;
                }
                int hits = 0;
                foreach (byte line in req.m_listRound)
                {
                    hits += line;
                }
                int sum;
                fight.m_Hits.TryGetValue(role.m_nRoleID, out sum);
                fight.m_Hits[role.m_nRoleID] = sum + hits;
                SendFight(fight, GameMsgType.MSG_S2C_TShow_NotifyRoleScore, w =>
                {
                    w.PutUInt(role.m_nRoleID);
                    w.PutByte(req.m_nTimes);
                    w.PutUShort((ushort)req.m_listRound.Count);
                    foreach (byte line in req.m_listRound)
                    {
                        w.PutByte(line);
                    }
                });
                if (req.m_nTimes >= LastPart)
                {
                    fight.m_Scored.Add(role.m_nRoleID);
                }
                EndRound(fight);
            }
        }

        private uint Score(Fight fight, Role walker, out uint beat, out uint like)
        {
            int hits = 0;
            int likes = 0;
            if (walker != null)
            {
                fight.m_Hits.TryGetValue(walker.m_nRoleID, out hits);
                fight.m_Likes.TryGetValue(walker.m_nRoleID, out likes);
            }
            beat = (uint)hits * ClickScore;
            like = (uint)likes * LikedScore;
            return BaseScore + beat + like;
        }

        /// <summary>
        /// Once each walker has walked its last part (or is gone), the round is scored: the higher
        /// total wins for its group (group A on a tie); the fight is over and its rewards given.
        /// </summary>
        private void EndRound(Fight fight)
        {
            if (fight.m_nWinner != 0 || fight.m_FighterA == null || fight.m_FighterB == null)
            {
                return;
            }
            foreach (Role walker in new Role[] { fight.m_FighterA, fight.m_FighterB })
            {
                if (!fight.m_Scored.Contains(walker.m_nRoleID) && fight.m_Players.Contains(walker))
                {
                    return;
                }
            }
            uint beatA, likeA, beatB, likeB;
            uint totalA = Score(fight, fight.m_FighterA, out beatA, out likeA);
            uint totalB = Score(fight, fight.m_FighterB, out beatB, out likeB);
            fight.m_nWinner = totalB > totalA ? fight.m_nGroupB : fight.m_nGroupA;
            uint loser = fight.m_nWinner == fight.m_nGroupA ? fight.m_nGroupB : fight.m_nGroupA;
            if (!m_Fights.Exists(f => f.m_nWinner == 0 && f != fight))
            {
                // The last fight is over: the walkers have the stage's time for their photos.
                m_NextStage = DateTime.UtcNow.AddSeconds(StageSeconds);
            }
            Count(m_Wins, fight.m_nWinner);
            Count(m_Fought, fight.m_nGroupA);
            Count(m_Fought, fight.m_nGroupB);
            foreach (uint groupID in new uint[] { fight.m_nGroupA, fight.m_nGroupB })
            {
                DanceGroupAnswers.Group group = SignedUp(groupID);
                m_GroupsFought[groupID] = group;
                foreach (Role member in Members(group))
                {
                    Give(member, ETShowRewardType.ETShowRewardType_Fight);
                    if (groupID == fight.m_nWinner)
                    {
                        Give(member, ETShowRewardType.ETShowRewardType_Win);
                    }
                }
            }
            foreach (Role player in fight.m_Players.ToArray())
            {
                bool inA = m_Groups.GroupOf(player.m_nRoleID) == fight.m_nGroupA;
                Send(player, GameMsgType.MSG_S2C_TShow_NotifyRoundScore, w =>
                {
                    w.PutUInt(fight.m_nWinner);
                    PutRoundScore(w, fight.m_FighterA, beatA, likeA, totalA);
                    PutRoundScore(w, fight.m_FighterB, beatB, likeB, totalB);
                });
                Send(player, GameMsgType.MSG_S2C_TShow_EndFighting, w =>
                {
                    w.PutUInt(inA ? fight.m_nGroupA : fight.m_nGroupB);
                    w.PutUInt(inA ? fight.m_nGroupB : fight.m_nGroupA);
                    w.PutByte((byte)((inA ? fight.m_nGroupA : fight.m_nGroupB) == fight.m_nWinner ? 1 : 0));
                    w.PutByte((byte)((inA ? fight.m_nGroupB : fight.m_nGroupA) == fight.m_nWinner ? 1 : 0));
                });
                Send(player, GameMsgType.MSG_S2C_TShow_NotifyFightEnd, w => { });
            }
        }

        private static void PutRoundScore(NetWriteBuffer w, Role walker, uint beat, uint like, uint total)
        {
            w.PutUInt(walker.m_nRoleID);
            w.PutUInt(beat);
            w.PutUInt(like);
            w.PutUInt(total);
        }

        private static void Count(Dictionary<uint, int> counts, uint groupID)
        {
            int count;
            counts.TryGetValue(groupID, out count);
            counts[groupID] = count + 1;
        }

        /// <summary>
        /// An onlooker of the fight likes the walker of the other group.
        /// </summary>
        private void OnLike(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_Like>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Fight fight = FightOfPlayer(role);
                if (fight == null || fight.m_nWinner != 0)
                {
                    return;
                }
                Role liked = m_Groups.GroupOf(role.m_nRoleID) == fight.m_nGroupA ? fight.m_FighterB : fight.m_FighterA;
                if (liked == null || liked == role)
                {
                    return;
                }
                Count(fight.m_Likes, liked.m_nRoleID);
                SendFight(fight, GameMsgType.MSG_S2C_TShow_NotifyLike, w => w.PutUInt(liked.m_nRoleID));
            }
        }

        /// <summary>
        /// The role leaves the fight before its end; a walker that leaves walks no more.
        /// </summary>
        private void OnExitFighting(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_S2C_TShow_ExitFighting>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Fight fight = FightOfPlayer(role);
                if (fight != null)
                {
                    fight.m_Players.Remove(role);
                    EndRound(fight);
                }
            }
        }

        #endregion

        #region ranking and rewards

        /// <summary>
        /// A page of the groups that fought this season, most wins first.
        /// </summary>
        private void OnGetRankList(Session session, GameMsgType msgType, byte[] body)
        {
            RankIn req = m_Server.Read<RankIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<uint> ranked = new List<uint>(m_Fought.Keys);
                ranked.Sort((a, b) => Wins(b).CompareTo(Wins(a)));
                uint myGroup = m_Groups.GroupOf(role.m_nRoleID);
                int first = (int)(req.m_nPage * req.m_nCount);
                List<uint> page = ranked.GetRange(Math.Min(first, ranked.Count), Math.Max(0, Math.Min((int)req.m_nCount, ranked.Count - first)));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetRankListRes, w =>
                {
                    w.PutUInt(req.m_nPage);
                    w.PutUInt((uint)ranked.Count);
                    w.PutUInt((uint)(ranked.IndexOf(myGroup) + 1));
                    w.PutUShort((ushort)page.Count);
                    foreach (uint groupID in page)
                    {
                        DanceGroupAnswers.Group group = m_GroupsFought[groupID];
                        List<Role> members = Members(group);
                        Role leader = Leader(group);
                        w.PutUInt((uint)(ranked.IndexOf(groupID) + 1));
                        w.PutUInt(groupID);
                        w.PutString(group != null ? group.m_strName : string.Empty);
                        w.PutUInt(leader != null ? leader.m_nRoleID : 0);
                        w.PutString(leader != null ? leader.m_strName : string.Empty);
                        w.PutByte(leader != null ? leader.m_nSex : (byte)0);
                        w.PutUInt((uint)members.Count);
                        w.PutUShort(group != null ? group.m_nBadge : (ushort)0);
                        w.PutShort((short)Wins(groupID));
                        w.PutShort((short)Wins(groupID));
                        w.PutUShort((ushort)members.Count);
                        foreach (Role member in members)
                        {
                            w.PutUInt(member.m_nRoleID);
                            w.PutByte(member.m_nSex);
                        }
                    }
                }));
            }
        }

        private int Wins(uint groupID)
        {
            int wins;
            m_Wins.TryGetValue(groupID, out wins);
            return wins;
        }

        private List<Reward> RewardsOf(Role role)
        {
            List<Reward> rewards;
            if (!m_Rewards.TryGetValue(role.m_nRoleID, out rewards))
            {
                rewards = new List<Reward>();
                m_Rewards[role.m_nRoleID] = rewards;
            }
            return rewards;
        }

        private void Give(Role role, ETShowRewardType type)
        {
            RewardsOf(role).Add(new Reward() { m_strKey = "cw" + (m_nNextReward++), m_eType = type, m_nItem = RewardItems[(int)type] });
        }

        private static void PutReward(NetWriteBuffer w, string key, ETShowRewardType type, bool received, int condition, uint item)
        {
            w.PutString(key);
            w.PutByte((byte)type);
            w.PutBool(received);
            w.PutInt(condition);
            w.PutUShort(1);
            w.PutUInt(item);
            w.PutUShort(1);
            w.PutInt(-1);
            w.PutInt(0);
            w.PutInt(0);
        }

        /// <summary>
        /// The role's rewards of the periods: one for taking part, one for fighting, one for winning.
        /// </summary>
        private void OnRequestPeriodReward(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_RequestPeriodReward>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<Reward> rewards = RewardsOf(role).FindAll(r => r.m_eType != ETShowRewardType.ETShowRewardType_Season);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes, w =>
                {
                    w.PutUShort((ushort)rewards.Count);
                    foreach (Reward reward in rewards)
                    {
                        PutReward(w, reward.m_bReceived ? string.Empty : reward.m_strKey, reward.m_eType, reward.m_bReceived, reward.m_nCondition, reward.m_nItem);
                    }
                }));
            }
        }

        /// <summary>
        /// The season's rewards by the wins of the role's group: one opens at each count of wins
        /// reached (its key given once, kept until taken).
        /// </summary>
        private void OnRequestSeasonReward(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_TShow_RequestSeasonReward>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                int wins = Wins(m_Groups.GroupOf(role.m_nRoleID));
                List<Reward> rewards = RewardsOf(role);
                foreach (int needed in SeasonRewardWins)
                {
                    if (wins >= needed && !rewards.Exists(r => r.m_eType == ETShowRewardType.ETShowRewardType_Season && r.m_nCondition == needed))
                    {
                        rewards.Add(new Reward() { m_strKey = "cw" + (m_nNextReward++), m_eType = ETShowRewardType.ETShowRewardType_Season, m_nCondition = needed, m_nItem = SeasonRewardItem });
                    }
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes, w =>
                {
                    w.PutUShort((ushort)SeasonRewardWins.Length);
                    foreach (int needed in SeasonRewardWins)
                    {
                        Reward reward = rewards.Find(r => r.m_eType == ETShowRewardType.ETShowRewardType_Season && r.m_nCondition == needed);
                        PutReward(w, reward != null && !reward.m_bReceived ? reward.m_strKey : string.Empty, ETShowRewardType.ETShowRewardType_Season,
                            reward != null && reward.m_bReceived, needed, SeasonRewardItem);
                    }
                }));
            }
        }

        /// <summary>
        /// The reward of the key goes into the role's bag once.
        /// </summary>
        private void OnGetReward(Session session, GameMsgType msgType, byte[] body)
        {
            GetRewardIn req = m_Server.Read<GetRewardIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Reward reward = RewardsOf(role).Find(r => r.m_strKey == req.m_strLogID && !r.m_bReceived);
                ETShowGetRewardRes res = reward != null ? ETShowGetRewardRes.ETShowGetRewardRes_Success : ETShowGetRewardRes.ETShowGetRewardRes_RewardNotFound;
                PrideLor.Client.Data.Item.CItemInfo info = reward != null ? m_Items.GetInfo(reward.m_nItem) : null;
                if (info != null)
                {
                    reward.m_bReceived = true;
                    ushort column = (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info);
                    ushort index = m_Items.AddItem(role, info, 1);
                    m_Items.SendPlace(session, column, index);
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TShow_GetRewardRes, w => { w.PutByte((byte)res); w.PutString(req.m_strLogID); }));
            }
        }

        #endregion

        #region dance groups

        private void Send(Role role, GameMsgType msgType, Action<NetWriteBuffer> write)
        {
            m_Server.SendToRole(role.m_nRoleID, new GameServer.BodyOut(msgType, write));
        }

        /// <summary>
        /// The group signed up this period with the id; null when there is none.
        /// </summary>
        private DanceGroupAnswers.Group SignedUp(uint groupID)
        {
            return m_SignedUp.Find(g => g.m_nGroupID == groupID);
        }

        private static Role Leader(DanceGroupAnswers.Group group)
        {
            return group.Leader != null ? group.Leader.m_Role : null;
        }

        private static List<Role> Members(DanceGroupAnswers.Group group)
        {
            return group.m_Members.ConvertAll(m => m.m_Role);
        }

        #endregion

        #region the catwalk requests as the server reads them

        public class QuitIn : GameMsg_C2S_GroupAmuse_QuitRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nQuitTo = (RoomQuitTo)DataIn.GetByte();
                return true;
            }
        }

        public class LoadingIn : GameMsg_C2S_TShow_SyncLoading
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nLoadingPercent = DataIn.GetByte();
                return true;
            }
        }

        public class ScoreIn : GameMsg_C2S_TShow_SyncRoleScore
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nTimes = DataIn.GetByte();
                m_listRound = new List<byte>();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_listRound.Add(DataIn.GetByte());
                }
                return true;
            }
        }

        public class RankIn : GameMsg_C2S_TShow_GetRankList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nPage = DataIn.GetUInt();
                m_nCount = DataIn.GetUInt();
                return true;
            }
        }

        public class GetRewardIn : GameMsg_C2S_TShow_GetReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strLogID = DataIn.GetPerfixString();
                return true;
            }
        }

        #endregion
    }
}
