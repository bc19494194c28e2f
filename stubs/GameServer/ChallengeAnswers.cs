// Stand-in for the game server's dance group challenge: the storeys, opening one, inspiring, chances, the challenge match and its score, the boards and the storeys' rewards.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// Each group climbs Storeys storeys. The leader (or a vice leader) opens the next storey;
    /// each member then has Chances matches at it (more for gold), and inspiring (for gold) adds
    /// InspireBonus percent to the marks the group's matches bring. The marks of the members'
    /// matches add up to the storey's score; at its target the storey is completed, and each
    /// member who danced it may take its reward once.
    /// </summary>
    public class ChallengeAnswers
    {
        public const int Storeys = 3;
        public const uint TargetScore = 5000;
        public const ushort Chances = 3;
        public const ushort InspireBonus = 10;
        public const uint InspirePrice = 50;
        public const uint ChancePrice = 100;
        /// <summary>The money type the challenge window reads as gold.</summary>
        public const byte MoneyGold = (byte)Money_Type.GoldCoin;
        public const SongMode Mode = SongMode.Rhythm;
        public static readonly uint[] Reward = { 50003 };
        public const uint BossID = 1;
        // The tips table gives each refusal its text ("Challenge_<request>Res_<code>").
        public const byte ResultNoGroup = 10;
        public const byte ResultRefused = 11;
        public const byte ResultNoMoney = 12;

        public class Storey
        {
            public int m_nIndex;
            public DanceGroupChallengeStoreyState m_State = DanceGroupChallengeStoreyState.NOT_START;
            public uint m_nScore;
            public ushort m_nAdditional;
            public Dictionary<uint, uint> m_Scores = new Dictionary<uint, uint>();
            public Dictionary<uint, ushort> m_Inspires = new Dictionary<uint, ushort>();
            public Dictionary<uint, ushort> m_Chances = new Dictionary<uint, ushort>();
            public HashSet<uint> m_Rewards = new HashSet<uint>();
        }

        private readonly DanceGroupAnswers m_Groups;
        private readonly Dictionary<uint, Storey[]> m_Storeys = new Dictionary<uint, Storey[]>();

        public ChallengeAnswers(DanceGroupAnswers groups)
        {
            m_Groups = groups;
        }

        public static ChallengeAnswers Attach(GameServer server, DanceGroupAnswers groups)
        {
            ChallengeAnswers a = new ChallengeAnswers(groups);
            server.Register(GameMsgType.MSG_C2S_RequestEnterChallenge, a.OnEnter);
            server.Register(GameMsgType.MSG_C2S_RequestChallengeStoreyList, a.OnStoreyList);
            server.Register(GameMsgType.MSG_C2S_RequestChallengeStoreyInfo, a.OnStoreyInfo);
            server.Register(GameMsgType.MSG_C2S_RequestOpenChallengeStorey, a.OnOpen);
            server.Register(GameMsgType.MSG_C2S_RequestPerpareChallenge, a.OnPrepare);
            server.Register(GameMsgType.MSG_C2S_RequestChallengeInspire, a.OnInspire);
            server.Register(GameMsgType.MSG_C2S_RequestAddChallengeChance, a.OnAddChance);
            server.Register(GameMsgType.MSG_C2S_RequestStartChallenge, a.OnStart);
            server.Register(GameMsgType.MSG_C2S_RequestChallengeRankList, a.OnRankList);
            server.Register(GameMsgType.MSG_C2S_RequestGetChallengeReward, a.OnGetReward);
            return a;
        }

        /// <summary>
        /// The storeys of the role's group; null: no group.
        /// </summary>
        private Storey[] Of(Session session, out DanceGroupAnswers.Group group)
        {
            Role role = session.Role;
            group = role != null ? m_Groups.GroupOfRole(role.m_nRoleID) : null;
            if (group == null)
            {
                return null;
            }
            Storey[] storeys;
            if (!m_Storeys.TryGetValue(group.m_nGroupID, out storeys))
            {
                storeys = m_Storeys[group.m_nGroupID] = new Storey[Storeys];
                for (int i = 0; i < Storeys; i++)
                {
                    storeys[i] = new Storey() { m_nIndex = i + 1 };
                }
            }
            return storeys;
        }

        private Storey StoreyOf(Session session, int index, out DanceGroupAnswers.Group group)
        {
            Storey[] storeys = Of(session, out group);
            return storeys != null && index >= 1 && index <= Storeys ? storeys[index - 1] : null;
        }

        private static ushort ChanceOf(Storey storey, Role role)
        {
            ushort chance;
            return storey.m_Chances.TryGetValue(role.m_nRoleID, out chance) ? chance : Chances;
        }

        /// <summary>
        /// ChallengeStoreyWholeInfo's layout, the chances the role's.
        /// </summary>
        private void PutStorey(NetWriteBuffer w, Storey storey, Role role)
        {
            w.PutInt(storey.m_nIndex);
            w.PutByte((byte)storey.m_State);
            w.PutUInt(0);
            w.PutByte((byte)SongLevel.Easy);
            w.PutByte((byte)Mode);
            w.PutUShort((ushort)DanceGroupAnswers.MatchMusic);
            w.PutByte((byte)DanceGroupChallengeTargetType.TOTAL_SCORE);
            w.PutUInt(TargetScore * (uint)storey.m_nIndex);
            w.PutUInt(storey.m_nScore);
            w.PutUShort(storey.m_nAdditional);
            w.PutUShort(Chances);
            w.PutUShort(ChanceOf(storey, role));
            w.PutUShort((ushort)Reward.Length);
            foreach (uint item in Reward)
            {
                w.PutUInt(item);
                w.PutUShort(1);
                w.PutInt(-1);
            }
        }

        /// <summary>
        /// The challenge's settings and the storeys whose reward the role may take, then the group's
        /// current storey (the first not completed).
        /// </summary>
        private void OnEnter(Session session, GameMsgType msgType, byte[] body)
        {
            DanceGroupAnswers.Group group = null;
            Role role = session.Role;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestEnterChallenge>(session, body) == null || role == null)
            {
                return;
            }
            Storey[] storeys = Of(session, out group);
            if (storeys != null)
            {
                List<Storey> rewards = new List<Storey>(storeys).FindAll(s => s.m_State == DanceGroupChallengeStoreyState.COMPLETED && s.m_Rewards.Contains(role.m_nRoleID));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncChallengeConfig, w =>
                {
                    w.PutInt(Storeys);
                    w.PutUShort(1);
                    w.PutByte(MoneyGold);
                    w.PutUInt(InspirePrice);
                    w.PutString(string.Empty);
                    w.PutUShort((ushort)rewards.Count);
                    foreach (Storey storey in rewards)
                    {
                        w.PutInt(storey.m_nIndex);
                    }
                }));
            }
            Storey current = storeys != null ? Array.Find(storeys, s => s.m_State != DanceGroupChallengeStoreyState.COMPLETED) : null;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestEnterChallengeRes, w =>
            {
                w.PutByte(storeys != null ? (byte)0 : ResultNoGroup);
                w.PutUInt(0);
                w.PutInt(current != null ? current.m_nIndex : Storeys);
                w.PutByte(MoneyGold);
                w.PutUInt(ChancePrice);
            }));
        }

        /// <summary>
        /// A page of the storeys; the answer counts its page from 1.
        /// </summary>
        private void OnStoreyList(Session session, GameMsgType msgType, byte[] body)
        {
            StoreyListIn req = m_Groups.Server.Read<StoreyListIn>(session, body);
            DanceGroupAnswers.Group group = null;
            if (req == null)
            {
                return;
            }
            Storey[] storeys = Of(session, out group) ?? new Storey[0];
            List<Storey> page = new List<Storey>();
            for (int i = Math.Max(0, req.m_nRequestPage) * req.m_nRequestCount; i < storeys.Length && page.Count < req.m_nRequestCount; i++)
            {
                page.Add(storeys[i]);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestChallengeStoreyListRes, w =>
            {
                w.PutInt(req.m_nRequestPage + 1);
                w.PutInt(storeys.Length);
                w.PutUShort((ushort)page.Count);
                foreach (Storey storey in page)
                {
                    w.PutInt(storey.m_nIndex);
                    w.PutByte((byte)storey.m_State);
                    w.PutString(string.Empty);
                    w.PutString(string.Empty);
                }
            }));
        }

        private void OnStoreyInfo(Session session, GameMsgType msgType, byte[] body)
        {
            StoreyIn req = m_Groups.Server.Read<StoreyIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nRequestIndex, out group) : null;
            if (storey != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes, w => PutStorey(w, storey, session.Role)));
            }
        }

        /// <summary>
        /// The answer to a storey's request: the result, then the storey.
        /// </summary>
        private void SendStorey(Session session, GameMsgType resType, byte result, Storey storey)
        {
            session.Send(new GameServer.BodyOut(resType, w => { w.PutByte(result); PutStorey(w, storey, session.Role); }));
        }

        /// <summary>
        /// The leader or a vice leader opens a storey not yet started whose storey below is completed.
        /// </summary>
        private void OnOpen(Session session, GameMsgType msgType, byte[] body)
        {
            OpenIn req = m_Groups.Server.Read<OpenIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nRequestIndex, out group) : null;
            if (storey == null)
            {
                return;
            }
            DanceGroupAnswers.Member member = group.MemberOf(session.Role.m_nRoleID);
            Storey[] storeys = m_Storeys[group.m_nGroupID];
            bool below = storey.m_nIndex == 1 || storeys[storey.m_nIndex - 2].m_State == DanceGroupChallengeStoreyState.COMPLETED;
            byte result = member.m_Position < PositionLev.ViceLeader || storey.m_State != DanceGroupChallengeStoreyState.NOT_START || !below ? ResultRefused : (byte)0;
            if (result == 0)
            {
                storey.m_State = DanceGroupChallengeStoreyState.ON_GOING;
            }
            SendStorey(session, GameMsgType.MSG_S2C_RequestOpenChallengeStoreyRes, result, storey);
        }

        /// <summary>
        /// A member readies for a storey: an ongoing one is shown to it again.
        /// </summary>
        private void OnPrepare(Session session, GameMsgType msgType, byte[] body)
        {
            PrepareIn req = m_Groups.Server.Read<PrepareIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nRequestIndex, out group) : null;
            if (storey != null)
            {
                SendStorey(session, GameMsgType.MSG_S2C_RequestPerpareChallengeRes, storey.m_State == DanceGroupChallengeStoreyState.ON_GOING ? (byte)0 : ResultRefused, storey);
            }
        }

        /// <summary>
        /// A member inspires the group at an ongoing storey for gold.
        /// </summary>
        private void OnInspire(Session session, GameMsgType msgType, byte[] body)
        {
            InspireIn req = m_Groups.Server.Read<InspireIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nRequestIndex, out group) : null;
            byte result = storey == null ? ResultNoGroup : storey.m_State != DanceGroupChallengeStoreyState.ON_GOING ? ResultRefused : !m_Groups.Mall.Pay(session, (int)InspirePrice) ? ResultNoMoney : (byte)0;
            if (result == 0)
            {
                uint roleID = session.Role.m_nRoleID;
                storey.m_nAdditional += InspireBonus;
                ushort count;
                storey.m_Inspires.TryGetValue(roleID, out count);
                storey.m_Inspires[roleID] = (ushort)(count + 1);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestChallengeInspireRes, w => { w.PutByte(result); w.PutUShort(storey != null ? storey.m_nAdditional : (ushort)0); }));
        }

        private Storey Current(Session session, out DanceGroupAnswers.Group group)
        {
            Storey[] storeys = Of(session, out group);
            return storeys != null ? Array.Find(storeys, s => s.m_State == DanceGroupChallengeStoreyState.ON_GOING) : null;
        }

        /// <summary>
        /// A member buys one more chance at the ongoing storey, up to its most.
        /// </summary>
        private void OnAddChance(Session session, GameMsgType msgType, byte[] body)
        {
            DanceGroupAnswers.Group group = null;
            Role role = session.Role;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestAddChallengeChance>(session, body) == null || role == null)
            {
                return;
            }
            Storey storey = Current(session, out group);
            byte result = storey == null ? ResultRefused : ChanceOf(storey, role) >= Chances ? ResultRefused : !m_Groups.Mall.Pay(session, (int)ChancePrice) ? ResultNoMoney : (byte)0;
            if (result == 0)
            {
                storey.m_Chances[role.m_nRoleID] = (ushort)(ChanceOf(storey, role) + 1);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestAddChallengeChanceRes, w =>
            {
                w.PutByte(result);
                w.PutUShort(Chances);
                w.PutUShort(storey != null ? ChanceOf(storey, role) : (ushort)0);
                w.PutByte(MoneyGold);
                w.PutUInt(ChancePrice);
            }));
        }

        /// <summary>
        /// A member takes a chance at an ongoing storey: the challenge's match against the boss.
        /// </summary>
        private void OnStart(Session session, GameMsgType msgType, byte[] body)
        {
            StartIn req = m_Groups.Server.Read<StartIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nRequestIndex, out group) : null;
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            byte result = storey == null ? ResultNoGroup : storey.m_State != DanceGroupChallengeStoreyState.ON_GOING || ChanceOf(storey, role) == 0 ? ResultRefused : (byte)0;
            byte[] stage = new byte[0];
            if (result == 0)
            {
                storey.m_Chances[role.m_nRoleID] = (ushort)(ChanceOf(storey, role) - 1);
                stage = m_Groups.StageOf(Mode);
                m_Groups.StartMatch(session, Mode, (s, room) => OnMatchEnd(s, room, group, storey));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshChallengeChanceNotice, w => { w.PutUShort(Chances); w.PutUShort(ChanceOf(storey, role)); }));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestStartChallengeRes, w =>
            {
                w.PutByte(result);
                DanceGroupAnswers.PutBossMatch(w, "challenge" + role.m_nRoleID, stage, CreateRoomType.Challenge, Mode, role, BossID);
            }));
        }

        /// <summary>
        /// The match's mark, raised by the storey's inspiration, adds to the storey's score; the
        /// dancer gets its score, and a storey reaching its target is completed: the members hear
        /// it, and those who danced it may take its reward.
        /// </summary>
        private void OnMatchEnd(Session session, RoomAnswers.ServerRoom room, DanceGroupAnswers.Group group, Storey storey)
        {
            Role role = session.Role;
            uint mark;
            room.m_Marks.TryGetValue(session, out mark);
            uint score = mark * (100u + storey.m_nAdditional) / 100u;
            storey.m_nScore += score;
            uint mine;
            storey.m_Scores.TryGetValue(role.m_nRoleID, out mine);
            storey.m_Scores[role.m_nRoleID] = mine + score;
            GameMsg_S2C_EndRoomSuc results = m_Groups.Results(room);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChallengeStageEnd, w =>
            {
                w.PutByte(0);
                w.PutByte((byte)DanceGroupChallengeTargetType.TOTAL_SCORE);
                w.PutUInt(TargetScore * (uint)storey.m_nIndex);
                w.PutUInt(storey.m_nScore);
                w.PutUInt(score);
                w.PutUInt(mark);
                w.PutUShort(storey.m_nAdditional);
                w.PutByte(results.m_szDancerGrade[0]);
                w.PutInt(results.m_szDancerPerfect[0]);
                w.PutInt(results.m_szDancerCool[0]);
                w.PutInt(results.m_szDancerGood[0]);
                w.PutInt(results.m_szDancerBad[0]);
                w.PutInt(results.m_szDancerMiss[0]);
                w.PutInt(0);
            }));
            if (storey.m_State != DanceGroupChallengeStoreyState.ON_GOING || storey.m_nScore < TargetScore * (uint)storey.m_nIndex)
            {
                return;
            }
            storey.m_State = DanceGroupChallengeStoreyState.COMPLETED;
            foreach (uint roleID in storey.m_Scores.Keys)
            {
                storey.m_Rewards.Add(roleID);
            }
            foreach (DanceGroupAnswers.Member member in group.m_Members)
            {
                Session other = m_Groups.Server.SessionOfRole(member.m_Role.m_nRoleID);
                if (other == null)
                {
                    continue;
                }
                other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChallengeStoreyFinishedNotice, w => w.PutInt(storey.m_nIndex)));
                if (storey.m_Rewards.Contains(member.m_Role.m_nRoleID))
                {
                    other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChallengeRewardNotice, w => w.PutInt(storey.m_nIndex)));
                }
            }
        }

        /// <summary>
        /// A page of a storey's board: the members by the score their matches brought, or by how
        /// often they inspired the group.
        /// </summary>
        private void OnRankList(Session session, GameMsgType msgType, byte[] body)
        {
            RankListIn req = m_Groups.Server.Read<RankListIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Storey storey = req != null ? StoreyOf(session, req.m_nStoreyIndex, out group) : null;
            if (storey == null)
            {
                return;
            }
            bool inspire = req.m_nRankType == (byte)EChallengeRankType.Inspire;
            List<uint> roles = new List<uint>(inspire ? storey.m_Inspires.Keys : storey.m_Scores.Keys);
            Func<uint, uint> valueOf = id => inspire ? storey.m_Inspires[id] : storey.m_Scores[id];
            roles.Sort((a, b) => valueOf(b).CompareTo(valueOf(a)));
            int first = Math.Max(0, req.m_nRequestPage) * req.m_nRequestCount;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestChallengeRankListRes, w =>
            {
                w.PutByte(req.m_nRankType);
                w.PutInt(req.m_nStoreyIndex);
                w.PutInt(req.m_nRequestPage + 1);
                w.PutInt(roles.Count);
                int count = Math.Max(0, Math.Min(req.m_nRequestCount, roles.Count - first));
                w.PutUShort((ushort)count);
                for (int i = first; i < first + count; i++)
                {
                    DanceGroupAnswers.Member member = group.MemberOf(roles[i]);
                    ushort inspires;
                    storey.m_Inspires.TryGetValue(roles[i], out inspires);
                    uint score;
                    storey.m_Scores.TryGetValue(roles[i], out score);
                    w.PutByte(req.m_nRankType);
                    w.PutUInt(roles[i]);
                    w.PutString(member != null ? member.m_Role.m_strName : string.Empty);
                    w.PutUShort((ushort)(i + 1));
                    w.PutUInt(score);
                    w.PutUShort(inspires);
                }
            }));
        }

        /// <summary>
        /// A member takes the reward of a completed storey it danced (or of all of them), once.
        /// </summary>
        private void OnGetReward(Session session, GameMsgType msgType, byte[] body)
        {
            GetRewardIn req = m_Groups.Server.Read<GetRewardIn>(session, body);
            DanceGroupAnswers.Group group = null;
            Role role = session.Role;
            Storey[] storeys = req != null ? Of(session, out group) : null;
            if (req == null || role == null)
            {
                return;
            }
            List<Storey> taken = storeys == null ? new List<Storey>() : new List<Storey>(storeys).FindAll(s => s.m_State == DanceGroupChallengeStoreyState.COMPLETED && s.m_Rewards.Contains(role.m_nRoleID) && (req.m_bGetAll || s.m_nIndex == req.m_nRequestIndex));
            List<uint> items = new List<uint>();
            foreach (Storey storey in taken)
            {
                storey.m_Rewards.Remove(role.m_nRoleID);
                items.AddRange(Reward);
            }
            m_Groups.GiveItems(session, items.ToArray());
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestGetChallengeRewardRes, w =>
            {
                w.PutByte(taken.Count > 0 ? (byte)0 : ResultRefused);
                w.PutBool(req.m_bGetAll);
                w.PutInt(req.m_nRequestIndex);
                w.PutUShort((ushort)items.Count);
                foreach (uint item in items)
                {
                    w.PutUInt(item);
                    w.PutUShort(1);
                    w.PutInt(-1);
                }
            }));
        }

        #region the challenge's requests as the server reads them

        public class StoreyListIn : GameMsg_C2S_RequestChallengeStoreyList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestPage = DataIn.GetInt();
                m_nRequestCount = DataIn.GetInt();
                return true;
            }
        }

        public class StoreyIn : GameMsg_C2S_RequestChallengeStoreyInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestIndex = DataIn.GetInt();
                return true;
            }
        }

        public class OpenIn : GameMsg_C2S_RequestOpenChallengeStorey
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestIndex = DataIn.GetInt();
                return true;
            }
        }

        public class PrepareIn : GameMsg_C2S_RequestPerpareChallenge
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestIndex = DataIn.GetInt();
                return true;
            }
        }

        public class InspireIn : GameMsg_C2S_RequestChallengeInspire
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestIndex = DataIn.GetInt();
                return true;
            }
        }

        public class StartIn : GameMsg_C2S_RequestStartChallenge
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRequestIndex = DataIn.GetInt();
                m_nPhoneOS = DataIn.GetByte();
                return true;
            }
        }

        public class RankListIn : GameMsg_C2S_RequestChallengeRankList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRankType = DataIn.GetByte();
                m_nStoreyIndex = DataIn.GetInt();
                m_nRequestPage = DataIn.GetInt();
                m_nRequestCount = DataIn.GetInt();
                return true;
            }
        }

        public class GetRewardIn : GameMsg_C2S_RequestGetChallengeReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_bGetAll = DataIn.GetBool();
                m_nRequestIndex = DataIn.GetInt();
                return true;
            }
        }

        #endregion
    }
}
