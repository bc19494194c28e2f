// Stand-in for the game server's red envelopes: the dance group's red envelope list, anonymity, opening, details, and money blessings to a couple.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Network.Wedding;

namespace GameServer
{
    /// <summary>
    /// A dance group's red envelopes come from its members' recharges during the group red envelope
    /// activity; recharges are never paid here and the activity centre runs no such activity, so
    /// the list reads closed and empty, and an envelope to open or to detail is not found. Each
    /// role's anonymity is kept. A money blessing needs a couple's pair and M coins, which come
    /// from real-money recharge: the blessing is refused.
    /// </summary>
    public class RedEnvelopeAnswers
    {
        public const uint DetailNotExist = 1;

        private readonly GameServer m_Server;
        private readonly HashSet<uint> m_Anonymous = new HashSet<uint>();

        public RedEnvelopeAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static RedEnvelopeAnswers Attach(GameServer server)
        {
            RedEnvelopeAnswers envelopes = new RedEnvelopeAnswers(server);
            server.Register(GameMsgType.MSG_C2S_GetRedEnvelopeList, envelopes.OnGetList);
            server.Register(GameMsgType.MSG_C2S_SetAnonymity, envelopes.OnSetAnonymity);
            server.Register(GameMsgType.MSG_C2S_OpenRedEnvelope, envelopes.OnOpen);
            server.Register(GameMsgType.MSG_C2S_GetRedEnvelopeDetail, envelopes.OnGetDetail);
            server.Register(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum, envelopes.OnGetCanGetNum);
            server.Register(GameMsgType.MSG_C2S_MoneyBlessingPair, envelopes.OnMoneyBlessingPair);
            return envelopes;
        }

        private static Role RoleOf(Session session)
        {
            return session.m_Account != null ? session.m_Account.m_Role : null;
        }

        private void OnGetList(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = RoleOf(session);
            if (m_Server.Read<GameMsg_C2S_GetRedEnvelopeList>(session, body) == null || self == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, w =>
            {
                w.PutBool(m_Anonymous.Contains(self.m_nRoleID));
                w.PutBool(false);
                w.PutUShort(0);
            }));
        }

        private void OnSetAnonymity(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = RoleOf(session);
            if (m_Server.Read<GameMsg_C2S_SetAnonymity>(session, body) == null || self == null)
            {
                return;
            }
            bool anonymous = m_Anonymous.Add(self.m_nRoleID) || !m_Anonymous.Remove(self.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateAnonymity, w => w.PutBool(anonymous)));
        }

        private void OnOpen(Session session, GameMsgType msgType, byte[] body)
        {
            EnvelopeIn req = m_Server.Read<EnvelopeIn>(session, body);
            if (req == null || RoleOf(session) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, w =>
            {
                w.PutUInt(req.m_RedEnvelopeId);
                w.PutUInt((uint)OpenRedEnvelopeResultType.NotExist);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
            }));
        }

        private void OnGetDetail(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<DetailIn>(session, body) == null || RoleOf(session) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail, w => w.PutUInt(DetailNotExist)));
        }

        private void OnGetCanGetNum(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_GetCanGetRedEnevlopeNum>(session, body) == null || RoleOf(session) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum, w => w.PutInt(0)));
        }

        private void OnMoneyBlessingPair(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<BlessingIn>(session, body) == null || RoleOf(session) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingError, w => w.PutString("Mall_Bill_Cash_Not_Enough")));
        }

        #region the red envelope requests as the server reads them

        public class EnvelopeIn : GameMsg_C2S_OpenRedEnvelope
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RedEnvelopeId = DataIn.GetUInt();
                return true;
            }
        }

        public class DetailIn : GameMsg_C2S_GetRedEnvelopeDetail
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RedEnvelopeId = DataIn.GetUInt();
                return true;
            }
        }

        public class BlessingIn : GameMsg_C2S_MoneyBlessingPair
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nCoupleID = DataIn.GetUInt();
                m_nRedEnvelopeValue = DataIn.GetUInt();
                return true;
            }
        }

        #endregion
    }
}
