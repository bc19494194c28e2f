// Stand-in for the game server's big mama activity of the dance groups: its state and stages, the fight (a match) and the rewards.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace GameServer
{
    /// <summary>
    /// Each group's big mama: Rounds stages, each a match of TargetScore times its round to beat.
    /// A member fights the current stage alone; a match reaching the target beats the stage, and
    /// the last stage beaten ends the activity, beaten by that member (BigMamaBeaterType
    /// DanceGroupMember): each member may then take its reward once. The guide's reward is each
    /// role's, once.
    /// </summary>
    public class BigMamaAnswers
    {
        public const ushort Rounds = 2;
        public const uint TargetScore = 1000;
        public const SongMode Mode = SongMode.Taiko;
        public const uint Contribution = 5;
        public static readonly uint[] Reward = { 50001 };
        public static readonly uint[] GuideReward = { 50003 };
        /// <summary>The boss's dancer in the match (an npc: no role).</summary>
        public const uint BossID = 1;
        // The tips table gives each refusal its text ("BigMama_StartFightRes_<code>",
        // "BigMama_GetRewardRes_<code>").
        public const byte ResultNoGroup = 10;
        public const byte ResultRefused = 11;

        public class BigMama
        {
            public ushort m_nRound = 1;
            public BigMamaState m_State = BigMamaState.InProgress;
            public string m_strBeater = string.Empty;
            public HashSet<uint> m_Rewarded = new HashSet<uint>();
        }

        private readonly DanceGroupAnswers m_Groups;
        private readonly Dictionary<uint, BigMama> m_BigMamas = new Dictionary<uint, BigMama>();
        private readonly HashSet<uint> m_GuideRewarded = new HashSet<uint>();

        public BigMamaAnswers(DanceGroupAnswers groups)
        {
            m_Groups = groups;
        }

        public static BigMamaAnswers Attach(GameServer server, DanceGroupAnswers groups)
        {
            BigMamaAnswers a = new BigMamaAnswers(groups);
            server.Register(GameMsgType.MSG_C2S_RequestBigMamaStageInfo, a.OnStageInfo);
            server.Register(GameMsgType.MSG_C2S_CompleteBigMamaGuide, a.OnCompleteGuide);
            server.Register(GameMsgType.MSG_C2S_RequestBigMamaGuideReward, a.OnGuideReward);
            server.Register(GameMsgType.MSG_C2S_RequestFightBigMama, a.OnFight);
            server.Register(GameMsgType.MSG_C2S_RequestGetBigMamaReward, a.OnGetReward);
            return a;
        }

        /// <summary>
        /// The big mama of the role's group; null: the role has no group.
        /// </summary>
        private BigMama Of(Session session, out DanceGroupAnswers.Group group)
        {
            Role role = session.Role;
            group = role != null ? m_Groups.GroupOfRole(role.m_nRoleID) : null;
            if (group == null)
            {
                return null;
            }
            BigMama bigMama;
            if (!m_BigMamas.TryGetValue(group.m_nGroupID, out bigMama))
            {
                bigMama = m_BigMamas[group.m_nGroupID] = new BigMama();
            }
            return bigMama;
        }

        private static byte RewardStateOf(BigMama bigMama, Role role)
        {
            if (bigMama.m_State != BigMamaState.Success)
            {
                return (byte)BigMamaRewardState.None;
            }
            return (byte)(bigMama.m_Rewarded.Contains(role.m_nRoleID) ? BigMamaRewardState.AlreadyGet : BigMamaRewardState.HasReward);
        }

        /// <summary>
        /// The activity's state (with the role's reward), then the current stage: its round, mode
        /// and target, or that big mama is beaten and by whom.
        /// </summary>
        private void OnStageInfo(Session session, GameMsgType msgType, byte[] body)
        {
            DanceGroupAnswers.Group group;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestBigMamaStageInfo>(session, body) == null)
            {
                return;
            }
            BigMama bigMama = Of(session, out group);
            if (bigMama == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, w => w.PutBool(false)));
                return;
            }
            SendStage(session, bigMama);
        }

        private static void SendStage(Session session, BigMama bigMama)
        {
            Role role = session.Role;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncBigMamaConfig, w =>
            {
                w.PutByte((byte)bigMama.m_State);
                w.PutByte((byte)BigMamaBeaterType.DanceGroupMember);
                w.PutString(bigMama.m_strBeater);
                w.PutByte(RewardStateOf(bigMama, role));
            }));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, w =>
            {
                w.PutBool(true);
                w.PutBool(bigMama.m_State == BigMamaState.Success);
                w.PutUShort(bigMama.m_nRound);
                w.PutByte((byte)Mode);
                w.PutUInt(TargetScore * bigMama.m_nRound);
                w.PutByte((byte)BigMamaBeaterType.DanceGroupMember);
                w.PutString(bigMama.m_strBeater);
            }));
        }

        /// <summary>
        /// The guide was shown: the client keeps that itself; nothing is answered.
        /// </summary>
        private void OnCompleteGuide(Session session, GameMsgType msgType, byte[] body)
        {
            m_Groups.Server.Read<GameMsg_C2S_CompleteBigMamaGuide>(session, body);
        }

        private void OnGuideReward(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestBigMamaGuideReward>(session, body) == null || role == null)
            {
                return;
            }
            bool first = m_GuideRewarded.Add(role.m_nRoleID);
            SendReward(session, first ? (byte)0 : ResultRefused, first ? GuideReward : new uint[0], 0, true);
        }

        private void SendReward(Session session, byte result, uint[] items, uint contribution, bool guide)
        {
            m_Groups.GiveItems(session, items);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes, w =>
            {
                w.PutByte(result);
                m_Groups.PutReward(w, session, items);
                w.PutUInt(contribution);
                w.PutBool(guide);
            }));
        }

        /// <summary>
        /// A member fights the current stage: the match of its mode against the boss.
        /// </summary>
        private void OnFight(Session session, GameMsgType msgType, byte[] body)
        {
            DanceGroupAnswers.Group group;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestFightBigMama>(session, body) == null)
            {
                return;
            }
            BigMama bigMama = Of(session, out group);
            byte result = bigMama == null ? ResultNoGroup : bigMama.m_State != BigMamaState.InProgress ? ResultRefused : (byte)0;
            Role role = session.Role;
            byte[] stage = new byte[0];
            if (result == 0)
            {
                stage = m_Groups.StageOf(Mode);
                m_Groups.StartMatch(session, Mode, (s, room) => OnMatchEnd(s, room, group, bigMama));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestFightBigMamaRes, w =>
            {
                w.PutByte(result);
                DanceGroupAnswers.PutBossMatch(w, "bigmama" + (group != null ? group.m_nGroupID : 0), stage, CreateRoomType.BigMama, Mode, role, BossID);
            }));
        }

        /// <summary>
        /// The fight's results; a mark reaching the stage's target beats it, and the members online
        /// get the new stage.
        /// </summary>
        private void OnMatchEnd(Session session, RoomAnswers.ServerRoom room, DanceGroupAnswers.Group group, BigMama bigMama)
        {
            session.Send(m_Groups.Results(room));
            uint mark;
            room.m_Marks.TryGetValue(session, out mark);
            if (bigMama.m_State != BigMamaState.InProgress || mark < TargetScore * bigMama.m_nRound)
            {
                return;
            }
            if (bigMama.m_nRound < Rounds)
            {
                bigMama.m_nRound++;
            }
            else
            {
                bigMama.m_State = BigMamaState.Success;
                bigMama.m_strBeater = session.Role.m_strName;
            }
            foreach (DanceGroupAnswers.Member member in group.m_Members)
            {
                Session other = m_Groups.Server.SessionOfRole(member.m_Role.m_nRoleID);
                if (other != null)
                {
                    SendStage(other, bigMama);
                }
            }
        }

        /// <summary>
        /// A member of the group that beat big mama takes its reward and contribution, once.
        /// </summary>
        private void OnGetReward(Session session, GameMsgType msgType, byte[] body)
        {
            DanceGroupAnswers.Group group;
            if (m_Groups.Server.Read<GameMsg_C2S_RequestGetBigMamaReward>(session, body) == null)
            {
                return;
            }
            BigMama bigMama = Of(session, out group);
            Role role = session.Role;
            byte result = bigMama == null ? ResultNoGroup : RewardStateOf(bigMama, role) != (byte)BigMamaRewardState.HasReward ? ResultRefused : (byte)0;
            if (result == 0)
            {
                bigMama.m_Rewarded.Add(role.m_nRoleID);
                m_Groups.AddContribution(role, Contribution);
            }
            SendReward(session, result, result == 0 ? Reward : new uint[0], result == 0 ? Contribution : 0, false);
        }
    }
}
