// Stand-in for the game server's medals: the medal list, goals and their medals, exchanging medal points for a medal,
// the medals a role wears and shows, and its medal score.
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;

namespace GameServer
{
    /// <summary>
    /// A few medals: each kind (MedalKindEnum) has one slot a role wears its medal of that kind in.
    /// A medal comes from a reached goal (a level to reach), or is exchanged for medal points
    /// (item 31295, taken from the bag); either way it is worn in its slot, in place of the one worn
    /// there. A role shows up to three of its worn medals; its medal score is the sum of the worn
    /// medals' scores. The role hears its worn and shown medals with its role data (MEDAL_INIT) and
    /// after each change (MEDAL_ACT_INFO).
    /// </summary>
    public class MedalAnswers
    {
        public const uint PointItem = 31295;
        public const int MaxShown = 3;
        public const byte Failed = 0;
        public const byte Succeeded = 1;

        public class Medal
        {
            public int m_nID;
            public MedalKindEnum m_Kind;
            public string m_strName;
            public string m_strDescribe;
            public int m_nPoints;
            public int m_nScore;
        }

        public class Goal
        {
            public int m_nID;
            public int m_nMedal;
            public ushort m_nLevel;
        }

        public static readonly Medal[] Medals =
        {
            new Medal() { m_nID = 101, m_Kind = MedalKindEnum.Honour, m_strName = "First Steps", m_strDescribe = "Reach level 1.", m_nScore = 10 },
            new Medal() { m_nID = 102, m_Kind = MedalKindEnum.Honour, m_strName = "Rising Dancer", m_strDescribe = "Reach level 10.", m_nScore = 30 },
            new Medal() { m_nID = 201, m_Kind = MedalKindEnum.Fashion, m_strName = "Fashion Star", m_strDescribe = "Exchanged for 2 medal points.", m_nPoints = 2, m_nScore = 20 },
            new Medal() { m_nID = 202, m_Kind = MedalKindEnum.Other, m_strName = "Dance Fan", m_strDescribe = "Exchanged for 3 medal points.", m_nPoints = 3, m_nScore = 20 },
        };

        public static readonly Goal[] Goals =
        {
            new Goal() { m_nID = 1, m_nMedal = 101, m_nLevel = 1 },
            new Goal() { m_nID = 2, m_nMedal = 102, m_nLevel = 10 },
        };

        public class RoleMedals
        {
            public Dictionary<MedalKindEnum, int> m_Worn = new Dictionary<MedalKindEnum, int>();
            public List<int> m_Shown = new List<int>();
            public HashSet<int> m_GoalsTaken = new HashSet<int>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleMedals> m_Roles = new Dictionary<uint, RoleMedals>();

        public MedalAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static MedalAnswers Attach(GameServer server, ItemAnswers items)
        {
            MedalAnswers medals = new MedalAnswers(server, items);
            server.RoleEntered.Add(medals.OnRoleEntered);
            server.Register(GameMsgType.MSG_C2S_GET_MEDALINFO, medals.OnGetMedalInfo);
            server.Register(GameMsgType.MSG_C2S_GetMedalConditionInfo, medals.OnGetConditionInfo);
            server.Register(GameMsgType.MSG_C2S_GetMedalConditionReward, medals.OnGetConditionReward);
            server.Register(GameMsgType.MSG_C2S_MedalHandBook, medals.OnGetHandBook);
            server.Register(GameMsgType.MSG_C2S_MedalExchangeInfo, medals.OnGetExchangeInfo);
            server.Register(GameMsgType.MSG_C2S_MedalExchange, medals.OnExchange);
            server.Register(GameMsgType.MSG_C2S_SetMedalShow, medals.OnSetMedalShow);
            server.Register(GameMsgType.MSG_C2S_GetMedalScore, medals.OnGetMedalScore);
            server.Register(GameMsgType.MSG_C2S_MedalScoreDescribe, medals.OnGetScoreDescribe);
            return medals;
        }

        private RoleMedals Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            RoleMedals medals;
            if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out medals))
            {
                medals = new RoleMedals();
                m_Roles[session.m_Account.m_Role.m_nRoleID] = medals;
            }
            return medals;
        }

        private static Medal Find(int id)
        {
            return Array.Find(Medals, m => m.m_nID == id);
        }

        private static bool Reached(Role role, Goal goal)
        {
            return role.m_nLevel >= goal.m_nLevel;
        }

        private static int Score(RoleMedals medals)
        {
            int score = 0;
            foreach (int id in medals.m_Worn.Values)
            {
                score += Find(id).m_nScore;
            }
            return score;
        }

        private static void WriteWorn(NetWriteBuffer w, RoleMedals medals)
        {
            w.PutUShort((ushort)medals.m_Worn.Count);
            foreach (KeyValuePair<MedalKindEnum, int> worn in medals.m_Worn)
            {
                w.PutByte((byte)worn.Key);
                w.PutInt(worn.Value);
            }
            w.PutUShort((ushort)medals.m_Shown.Count);
            foreach (int id in medals.m_Shown)
            {
                w.PutInt(id);
            }
        }

        /// <summary>
        /// The worn and shown medals, and whether a reached goal's medal waits to be taken.
        /// </summary>
        private void OnRoleEntered(Session session, Account account)
        {
            RoleMedals medals = Of(session);
            bool waiting = Array.Exists(Goals, g => Reached(account.m_Role, g) && !medals.m_GoalsTaken.Contains(g.m_nID));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_INIT, w => { WriteWorn(w, medals); w.PutBool(waiting); }));
        }

        /// <summary>
        /// Wears the medal in its kind's slot (a shown medal taken off stops showing); the role
        /// hears its worn medals and its score.
        /// </summary>
        private void Wear(Session session, RoleMedals medals, Medal medal)
        {
            int old;
            if (medals.m_Worn.TryGetValue(medal.m_Kind, out old))
            {
                medals.m_Shown.Remove(old);
            }
            medals.m_Worn[medal.m_Kind] = medal.m_nID;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_ACT_INFO, w => WriteWorn(w, medals)));
            int score = Score(medals);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetMedalScore, w => w.PutInt(score)));
        }

        /// <summary>
        /// The asked medals' details (unknown ids left out); the state says whether the role wears it.
        /// </summary>
        private void OnGetMedalInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<Medal> asked = new List<Medal>();
            for (int i = 0; i < count && !r.ReadError; i++)
            {
                Medal medal = Find(r.GetInt());
                if (medal != null && !r.ReadError)
                {
                    asked.Add(medal);
                }
            }
            if (medals == null || r.ReadError)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GET_MEDALINFO, w =>
            {
                w.PutUShort((ushort)asked.Count);
                foreach (Medal medal in asked)
                {
                    w.PutInt(medal.m_nID);
                    w.PutByte((byte)medal.m_Kind);
                    w.PutString(medal.m_strName);
                    w.PutString("medal_" + medal.m_nID);
                    w.PutString(medal.m_strDescribe);
                    w.PutInt(medal.m_nPoints);
                    w.PutByte((byte)(medals.m_Worn.ContainsValue(medal.m_nID) ? MedalState.MedalState_Activite : MedalState.MedalState_Underway));
                }
            }));
        }

        /// <summary>
        /// Each goal: its medal, its kind (a level), the role's level against it, taken.
        /// </summary>
        private void OnGetConditionInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            if (medals == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO, w =>
            {
                w.PutUShort((ushort)Goals.Length);
                foreach (Goal goal in Goals)
                {
                    w.PutInt(goal.m_nID);
                    w.PutInt(goal.m_nMedal);
                    w.PutByte((byte)MedalConditionType.Level);
                    w.PutInt(role.m_nLevel);
                    w.PutInt(goal.m_nLevel);
                    w.PutBool(medals.m_GoalsTaken.Contains(goal.m_nID));
                    w.PutUShort(0);
                }
            }));
        }

        /// <summary>
        /// Goal id and scene: a reached goal's medal, once, is worn.
        /// </summary>
        private void OnGetConditionReward(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            NetReadBuffer r = new NetReadBuffer(body);
            int id = r.GetInt();
            if (medals == null || r.ReadError)
            {
                return;
            }
            Goal goal = Array.Find(Goals, g => g.m_nID == id);
            eMedalGetConditionReward result = goal == null ? eMedalGetConditionReward.emedalGetConditionRewardNull
                : medals.m_GoalsTaken.Contains(id) ? eMedalGetConditionReward.eMedalGetConditionRewardAlreadyGet
                : !Reached(session.m_Account.m_Role, goal) ? eMedalGetConditionReward.eMedalGetConditionRewardFail
                : eMedalGetConditionReward.eMedalGetConditionRewardSuccess;
            if (result == eMedalGetConditionReward.eMedalGetConditionRewardSuccess)
            {
                medals.m_GoalsTaken.Add(id);
                Wear(session, medals, Find(goal.m_nMedal));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GET_MEDAL, w => { w.PutByte((byte)result); w.PutInt(id); }));
        }

        private void OnGetHandBook(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_HANDBOOK, w =>
            {
                w.PutUShort((ushort)Medals.Length);
                foreach (Medal medal in Medals)
                {
                    w.PutInt(medal.m_nID);
                    w.PutByte((byte)medal.m_Kind);
                }
            }));
        }

        private void OnGetExchangeInfo(Session session, GameMsgType msgType, byte[] body)
        {
            List<Medal> exchanged = new List<Medal>(Array.FindAll(Medals, m => m.m_nPoints > 0));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO, w =>
            {
                w.PutUShort((ushort)exchanged.Count);
                foreach (Medal medal in exchanged)
                {
                    w.PutInt(medal.m_nID);
                }
            }));
        }

        /// <summary>
        /// Medal id and scene: a medal of the exchange list not worn yet, for its points.
        /// </summary>
        private void OnExchange(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            NetReadBuffer r = new NetReadBuffer(body);
            int id = r.GetInt();
            if (medals == null || r.ReadError)
            {
                return;
            }
            Medal medal = Find(id);
            bool done = medal != null && medal.m_nPoints > 0 && !medals.m_Worn.ContainsValue(id) && ActivityAnswers.TakeItem(m_Items, session, PointItem, medal.m_nPoints);
            if (done)
            {
                Wear(session, medals, medal);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_EXCHANGE, w => { w.PutByte(done ? Succeeded : Failed); w.PutInt(id); }));
        }

        /// <summary>
        /// The medals to show: up to three of the worn ones, or the request fails.
        /// </summary>
        private void OnSetMedalShow(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<int> shown = new List<int>();
            for (int i = 0; i < count && !r.ReadError; i++)
            {
                shown.Add(r.GetInt());
            }
            if (medals == null || r.ReadError)
            {
                return;
            }
            bool done = shown.Count <= MaxShown && shown.TrueForAll(id => medals.m_Worn.ContainsValue(id));
            if (done)
            {
                medals.m_Shown = shown;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDAL_SHOW, w =>
            {
                w.PutByte(done ? Succeeded : Failed);
                w.PutUShort((ushort)medals.m_Shown.Count);
                foreach (int id in medals.m_Shown)
                {
                    w.PutInt(id);
                }
            }));
        }

        private void OnGetMedalScore(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMedals medals = Of(session);
            if (medals != null)
            {
                int score = Score(medals);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetMedalScore, w => w.PutInt(score)));
            }
        }

        private void OnGetScoreDescribe(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE, w => w.PutString("The medal score adds up the scores of the medals worn.")));
        }
    }
}
