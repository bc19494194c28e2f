// Stand-in for the game server's recruiting: each role's invitation code, roles binding another's code, the inviter's info and the rewards of the roles it brought.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace GameServer
{
    /// <summary>
    /// A role's invitation code is CodePrefix and its role id. A role binds another role's code
    /// once (not its own); the inviter counts the roles bound to its code, and each reward level
    /// of Rewards is the inviter's to take once when enough roles are bound.
    /// </summary>
    public class RecruitAnswers
    {
        public const string CodePrefix = "R";
        /// <summary>The accumulated rewards: the roles bound the level asks, and its item.</summary>
        public static readonly int[] RewardCounts = { 1, 3 };
        public static readonly uint[] RewardItems = { 50001, 50003 };
        public const byte FlagNotReached = 0;
        public const byte FlagReached = 1;
        public const byte FlagTaken = 2;
        // Tip keys of the refusals.
        public const string BindRefused = "Recruit_BindCode_Refused";
        public const string RewardRefused = "Recruit_Reward_Refused";

        private readonly GameServer m_Server;
        private readonly DanceGroupAnswers m_Groups;
        private readonly Dictionary<uint, uint> m_InviterOf = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, HashSet<byte>> m_Taken = new Dictionary<uint, HashSet<byte>>();

        public RecruitAnswers(GameServer server, DanceGroupAnswers groups)
        {
            m_Server = server;
            m_Groups = groups;
        }

        public static RecruitAnswers Attach(GameServer server, DanceGroupAnswers groups)
        {
            RecruitAnswers a = new RecruitAnswers(server, groups);
            server.Register(GameMsgType.MSG_C2S_BindInvitationCode, a.OnBind);
            server.Register(GameMsgType.MSG_C2S_GetInvitationInviterInfo, a.OnInfo);
            server.Register(GameMsgType.MSG_C2S_GetInvitationInviterReward, a.OnReward);
            return a;
        }

        private int CountOf(uint inviterID)
        {
            int count = 0;
            foreach (uint inviter in m_InviterOf.Values)
            {
                count += inviter == inviterID ? 1 : 0;
            }
            return count;
        }

        private HashSet<byte> TakenOf(uint roleID)
        {
            HashSet<byte> taken;
            if (!m_Taken.TryGetValue(roleID, out taken))
            {
                taken = m_Taken[roleID] = new HashSet<byte>();
            }
            return taken;
        }

        private byte FlagOf(uint roleID, byte level)
        {
            return TakenOf(roleID).Contains(level) ? FlagTaken : CountOf(roleID) >= RewardCounts[level - 1] ? FlagReached : FlagNotReached;
        }

        /// <summary>
        /// A role binds the code of another role; once.
        /// </summary>
        private void OnBind(Session session, GameMsgType msgType, byte[] body)
        {
            BindIn req = m_Server.Read<BindIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            uint inviter;
            string code = req.m_strInvitationCode.Trim();
            bool valid = code.StartsWith(CodePrefix) && uint.TryParse(code.Substring(CodePrefix.Length), out inviter) && inviter != role.m_nRoleID && !m_InviterOf.ContainsKey(role.m_nRoleID);
            if (!valid)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BindInvitationCodeFail, w => w.PutString(BindRefused)));
                return;
            }
            m_InviterOf[role.m_nRoleID] = uint.Parse(code.Substring(CodePrefix.Length));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BindInvitationCodeSuc, w => { }));
        }

        /// <summary>
        /// The role's code, the roles bound to it and the accumulated reward levels with their state.
        /// </summary>
        private void OnInfo(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_GetInvitationInviterInfo>(session, body) == null || role == null)
            {
                return;
            }
            int count = CountOf(role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, w =>
            {
                w.PutString(CodePrefix + role.m_nRoleID);
                w.PutInt(count);
                w.PutString(string.Empty);
                w.PutUShort((ushort)RewardCounts.Length);
                for (byte level = 1; level <= RewardCounts.Length; level++)
                {
                    w.PutByte(FlagOf(role.m_nRoleID, level));
                    w.PutByte(level);
                    w.PutInt(RewardCounts[level - 1]);
                    w.PutInt(0);
                    w.PutUShort(1);
                    w.PutUInt(RewardItems[level - 1]);
                    w.PutUShort(1);
                    w.PutInt(-1);
                }
                w.PutString(string.Empty);
            }));
        }

        /// <summary>
        /// The inviter takes a reached accumulated reward, once.
        /// </summary>
        private void OnReward(Session session, GameMsgType msgType, byte[] body)
        {
            RewardIn req = m_Server.Read<RewardIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            if (req.m_nLevel < 1 || req.m_nLevel > RewardCounts.Length || FlagOf(role.m_nRoleID, req.m_nLevel) != FlagReached)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetInvitationInviterRewardFail, w => w.PutString(RewardRefused)));
                return;
            }
            TakenOf(role.m_nRoleID).Add(req.m_nLevel);
            m_Groups.GiveItem(session, RewardItems[req.m_nLevel - 1], 1);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, w => { w.PutByte(req.m_nType); w.PutByte(req.m_nLevel); w.PutInt(CountOf(role.m_nRoleID)); }));
        }

        #region the requests as the server reads them

        public class BindIn : GameMsg_C2S_BindInvitationCode
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strInvitationCode = DataIn.GetPerfixString();
                return true;
            }
        }

        public class RewardIn : GameMsg_C2S_GetInvitationInviterReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nType = DataIn.GetByte();
                m_nLevel = DataIn.GetByte();
                return true;
            }
        }

        #endregion
    }
}
