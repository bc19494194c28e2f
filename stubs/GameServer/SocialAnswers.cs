// Stand-in for the game server's couple requests: proposing to another online role and accepting or refusing.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

namespace GameServer
{
    /// <summary>
    /// Couples of the run. A proposal goes to the target role when it is online and neither role
    /// has a partner; the target accepts (both become a pair) or refuses (the proposer hears why).
    /// </summary>
    public class SocialAnswers
    {
        public const byte ApplyTargetOffline = 1;
        public const byte ApplyHasCouple = 2;
        public const byte ApplySelf = 4;

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, uint> m_PartnerOf = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, HashSet<uint>> m_AppliedBy = new Dictionary<uint, HashSet<uint>>();
        private uint m_nNextPairID = 1;

        public SocialAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static SocialAnswers Attach(GameServer server)
        {
            SocialAnswers social = new SocialAnswers(server);
            server.Register(GameMsgType.MSG_C2S_SendCoupleApply, social.OnSendApply);
            server.Register(GameMsgType.MSG_C2S_AcceptCoupleApply, social.OnAccept);
            server.Register(GameMsgType.MSG_C2S_RefuseCoupleApply, social.OnRefuse);
            return social;
        }

        private Session Online(uint roleId)
        {
            foreach (Session other in m_Server.Sessions)
            {
                if (other.m_Account != null && other.m_Account.m_Role != null && other.m_Account.m_Role.m_nRoleID == roleId)
                {
                    return other;
                }
            }
            return null;
        }

        private static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private void OnSendApply(Session session, GameMsgType msgType, byte[] body)
        {
            ApplyIn req = m_Server.Read<ApplyIn>(session, body);
            if (req == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role me = session.m_Account.m_Role;
            Session target = Online(req.m_TargetId);
            byte error = 0;
            string text = string.Empty;
            if (req.m_TargetId == me.m_nRoleID)
            {
                error = ApplySelf;
                text = "Couple_ApplySelf";
            }
            else if (target == null)
            {
                error = ApplyTargetOffline;
                text = "Couple_TargetOffline";
            }
            else if (m_PartnerOf.ContainsKey(me.m_nRoleID) || m_PartnerOf.ContainsKey(req.m_TargetId))
            {
                error = ApplyHasCouple;
                text = "Couple_HasCouple";
            }
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendCoupleApplyFail, w => { w.PutByte(error); w.PutString(text); }));
                return;
            }
            HashSet<uint> appliers;
            if (!m_AppliedBy.TryGetValue(req.m_TargetId, out appliers))
            {
                appliers = new HashSet<uint>();
                m_AppliedBy[req.m_TargetId] = appliers;
            }
            appliers.Add(me.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendCoupleApplySuc, w => { }));
            target.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCoupleApply, w => { w.PutUInt(me.m_nRoleID); w.PutString(me.m_strName); }));
        }

        /// <summary>
        /// The accepter gets the pair (MSG_S2C_AcceptCoupleRequestSuc); the proposer gets the
        /// agreeing reply (MSG_S2C_GetCoupleReply).
        /// </summary>
        private void OnAccept(Session session, GameMsgType msgType, byte[] body)
        {
            AcceptIn req = m_Server.Read<AcceptIn>(session, body);
            if (req == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role me = session.m_Account.m_Role;
            Session proposer = TakeApply(me.m_nRoleID, req.m_RoleId);
            if (proposer == null || m_PartnerOf.ContainsKey(me.m_nRoleID) || m_PartnerOf.ContainsKey(req.m_RoleId))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptCoupleRequestFail, w => w.PutString("Couple_ApplyInvalid")));
                return;
            }
            Role other = proposer.m_Account.m_Role;
            uint pairId = m_nNextPairID++;
            uint date = Now();
            uint smallId = Math.Min(me.m_nRoleID, other.m_nRoleID);
            m_PartnerOf[me.m_nRoleID] = other.m_nRoleID;
            m_PartnerOf[other.m_nRoleID] = me.m_nRoleID;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, w =>
            {
                w.PutUInt(pairId);
                w.PutUInt(other.m_nRoleID);
                w.PutString(other.m_strName);
                w.PutUInt(date);
                w.PutUInt(smallId);
            }));
            proposer.Send(Reply(pairId, me, date, true, string.Empty, smallId));
        }

        private void OnRefuse(Session session, GameMsgType msgType, byte[] body)
        {
            RefuseIn req = m_Server.Read<RefuseIn>(session, body);
            if (req == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Session proposer = TakeApply(session.m_Account.m_Role.m_nRoleID, req.m_RoleId);
            if (proposer != null)
            {
                proposer.Send(Reply(0, session.m_Account.m_Role, Now(), false, req.m_Reason, 0));
            }
        }

        private Session TakeApply(uint targetId, uint proposerId)
        {
            HashSet<uint> appliers;
            if (!m_AppliedBy.TryGetValue(targetId, out appliers) || !appliers.Remove(proposerId))
            {
                return null;
            }
            return Online(proposerId);
        }

        private static GameMsgBase Reply(uint pairId, Role from, uint date, bool agree, string reason, uint smallId)
        {
            return new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCoupleReply, w =>
            {
                w.PutUInt(pairId);
                w.PutUInt(from.m_nRoleID);
                w.PutString(from.m_strName);
                w.PutUInt(date);
                w.PutBool(agree);
                w.PutString(reason);
                w.PutUInt(smallId);
            });
        }

        #region the requests as the server reads them

        public class ApplyIn : GameMsg_C2S_SendCoupleApply
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_TargetId = DataIn.GetUInt();
                return true;
            }
        }

        public class AcceptIn : GameMsg_C2S_AcceptCoupleApply
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoleId = DataIn.GetUInt();
                return true;
            }
        }

        public class RefuseIn : GameMsg_C2S_RefuseCoupleApply
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoleId = DataIn.GetUInt();
                m_Reason = DataIn.GetPerfixString();
                return true;
            }
        }

        #endregion
    }
}
