// Stand-in for the game server's red envelopes: the dance group's red envelope list, anonymity, opening, details; red envelopes blessed to a couple.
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
    /// role's anonymity is kept. A money blessing sends red envelopes to a couple (a pair of
    /// SocialAnswers) other than the sender's own, each worth RedEnvelopeValue M coins, paid from the
    /// role's M coins, which come from recharge only: a blessing is refused for want of them (the
    /// couple's red envelope count would grow by the red envelopes paid).
    /// </summary>
    public class RedEnvelopeAnswers
    {
        public const uint DetailNotExist = 1;

        /// <summary>
        /// A red envelope's worth in M coins, sent in the role data's SystemSetting block.
        /// </summary>
        public const uint RedEnvelopeValue = 10;

        private readonly GameServer m_Server;
        private readonly SocialAnswers m_Social;
        private readonly HashSet<uint> m_Anonymous = new HashSet<uint>();
        // pair -> the red envelopes blessed to it
        private readonly Dictionary<uint, uint> m_PairEnvelopes = new Dictionary<uint, uint>();

        public RedEnvelopeAnswers(GameServer server, SocialAnswers social)
        {
            m_Server = server;
            m_Social = social;
        }

        public static RedEnvelopeAnswers Attach(GameServer server, SocialAnswers social)
        {
            RedEnvelopeAnswers envelopes = new RedEnvelopeAnswers(server, social);
            server.Register(GameMsgType.MSG_C2S_GetRedEnvelopeList, envelopes.OnGetList);
            server.Register(GameMsgType.MSG_C2S_SetAnonymity, envelopes.OnSetAnonymity);
            server.Register(GameMsgType.MSG_C2S_OpenRedEnvelope, envelopes.OnOpen);
            server.Register(GameMsgType.MSG_C2S_GetRedEnvelopeDetail, envelopes.OnGetDetail);
            server.Register(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum, envelopes.OnGetCanGetNum);
            server.Register(GameMsgType.MSG_C2S_MoneyBlessingPair, envelopes.OnMoneyBlessingPair);
            server.Register(GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo, envelopes.OnGetCoupleGiftInfo);
            return envelopes;
        }

        private void OnGetList(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = session.Role;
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
            Role self = session.Role;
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
            if (req == null || session.Role == null)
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
            if (m_Server.Read<DetailIn>(session, body) == null || session.Role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail, w => w.PutUInt(DetailNotExist)));
        }

        private void OnGetCanGetNum(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_GetCanGetRedEnevlopeNum>(session, body) == null || session.Role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum, w => w.PutInt(0)));
        }

        /// <summary>
        /// The request's value field carries the count of red envelopes.
        /// </summary>
        private void OnMoneyBlessingPair(Session session, GameMsgType msgType, byte[] body)
        {
            BlessingIn req = m_Server.Read<BlessingIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Pair pair = m_Social.PairByID(req.m_nCoupleID);
            string error = pair == null ? "Blessing_NoCouple"
                : pair.Has(self.m_nRoleID) ? "Blessing_Self"
                : req.m_nRedEnvelopeValue == 0 ? "RedEnvelopeCount_Null"
                : (ulong)req.m_nRedEnvelopeValue * RedEnvelopeValue > ChargeAnswers.MCoins ? "Mall_Bill_Cash_Not_Enough" : null;
            if (error != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingError, w => w.PutString(error)));
                return;
            }
            uint count;
            m_PairEnvelopes.TryGetValue(pair.m_nID, out count);
            m_PairEnvelopes[pair.m_nID] = count + req.m_nRedEnvelopeValue;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, w => { }));
        }

        /// <summary>
        /// The couple's red envelope count; no gift tiers.
        /// </summary>
        private void OnGetCoupleGiftInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GiftInfoIn req = m_Server.Read<GiftInfoIn>(session, body);
            if (req == null || session.Role == null)
            {
                return;
            }
            uint count;
            m_PairEnvelopes.TryGetValue(req.m_PairID, out count);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult, w =>
            {
                w.PutUInt(count);
                w.PutUShort(0);
            }));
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

        public class GiftInfoIn : GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_PairID = DataIn.GetUInt();
                return true;
            }
        }

        #endregion
    }
}
