// Stand-in for the game server's couple requests: proposing, accepting or refusing, separating, and the divorce of a married couple.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Divorce;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Mall;

namespace GameServer
{
    /// <summary>
    /// Two roles of a couple; married once their wedding has started (WeddingAnswers).
    /// </summary>
    public class Pair
    {
        public uint m_nID;
        public Account m_A;
        public Account m_B;
        public uint m_nCoupleDate;
        public uint m_nWeddingDate;
        /// <summary>Same-sex couples: the role that plays the bride; 0 otherwise.</summary>
        public uint m_nSmallRoleID;
        public uint m_nBlessing;
        public HashSet<uint> m_Blessers = new HashSet<uint>();

        public bool Married
        {
            get { return m_nWeddingDate != 0; }
        }

        public Account Other(uint roleId)
        {
            return m_A.m_Role.m_nRoleID == roleId ? m_B : m_A;
        }

        public bool Has(uint roleId)
        {
            return m_A.m_Role.m_nRoleID == roleId || m_B.m_Role.m_nRoleID == roleId;
        }

        /// <summary>
        /// The bride: the small role of a same-sex couple, else the one who is not male.
        /// </summary>
        public Account Bride
        {
            get
            {
                if (m_nSmallRoleID != 0)
                {
                    return m_A.m_Role.m_nRoleID == m_nSmallRoleID ? m_A : m_B;
                }
                return m_A.m_Role.m_nSex == (byte)Sex_Type.Male ? m_B : m_A;
            }
        }

        public Account Groom
        {
            get { return Bride == m_A ? m_B : m_A; }
        }
    }

    /// <summary>
    /// Couples of the run. A proposal goes to the target role when it is online and neither role
    /// has a partner; the target accepts (both become a pair) or refuses (the proposer hears why).
    /// An unmarried pair separates at one side's word; a married one divorces: one side asks, then
    /// the other agrees, or either side forces it; the asked side may cancel it while it is under
    /// way. Each step, chat and farewell gift is an action both sides hear.
    /// </summary>
    public class SocialAnswers
    {
        public const byte ApplyTargetOffline = 1;
        public const byte ApplyHasCouple = 2;
        public const byte ApplySelf = 4;
        public const byte DivorceNotMarried = 1;
        public const byte DivorceUnderWay = 3;
        public const byte DivorceNone = 1;

        /// <summary>
        /// A divorce: its state (DivorceState), the signatures of the groom's and the bride's side
        /// and every action, kept by both former partners until either couples anew.
        /// </summary>
        private class Divorce
        {
            public Pair m_Pair;
            public byte m_nState = PrideLor.Client.Logic.Divorce.EDivorceState.EDCS_Divorcing;
            public bool m_bMaleSign;
            public bool m_bFemaleSign;
            public uint m_nDivorceeID;
            public List<Action<NetWriteBuffer>> m_Actions = new List<Action<NetWriteBuffer>>();
        }

        private readonly GameServer m_Server;
        private readonly MallAnswers m_Mall;
        private readonly Dictionary<uint, Pair> m_PairOf = new Dictionary<uint, Pair>();
        private readonly Dictionary<uint, Divorce> m_DivorceOf = new Dictionary<uint, Divorce>();
        private readonly Dictionary<uint, HashSet<uint>> m_AppliedBy = new Dictionary<uint, HashSet<uint>>();
        private uint m_nNextPairID = 1;

        public SocialAnswers(GameServer server, MallAnswers mall)
        {
            m_Server = server;
            m_Mall = mall;
        }

        public static SocialAnswers Attach(GameServer server, MallAnswers mall)
        {
            SocialAnswers social = new SocialAnswers(server, mall);
            server.Register(GameMsgType.MSG_C2S_SendCoupleApply, social.OnSendApply);
            server.Register(GameMsgType.MSG_C2S_AcceptCoupleApply, social.OnAccept);
            server.Register(GameMsgType.MSG_C2S_RefuseCoupleApply, social.OnRefuse);
            server.Register(GameMsgType.MSG_C2S_RequestSeparate, social.OnRequestSeparate);
            server.Register(GameMsgType.MSG_C2S_RequestDivorce, social.OnRequestDivorce);
            server.Register(GameMsgType.MSG_C2S_AgreeDivorce, social.OnAgreeDivorce);
            server.Register(GameMsgType.MSG_C2S_RequestCompulsoryDivorce, social.OnCompulsoryDivorce);
            server.Register(GameMsgType.MSG_C2S_RequestCancelDivorce, social.OnCancelDivorce);
            server.Register(GameMsgType.MSG_C2S_DivorceChat, social.OnDivorceChat);
            server.Register(GameMsgType.MSG_C2S_RequestCoupleWish, social.OnRequestCoupleWish);
            server.Register(GameMsgType.MSG_C2S_DivorceSendGift, social.OnDivorceSendGift);
            server.Register(GameMsgType.MSG_C2S_RequestEnterDivorceAnimation, social.OnEnterDivorceAnimation);
            server.RolePacketWriters.Add(social.WriteCouple);
            return social;
        }

        /// <summary>
        /// The role data's couple block (CoupleData.SerializeCoupleData): whether the role has a
        /// partner, the pair and the partner.
        /// </summary>
        private void WriteCouple(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            Pair pair = PairOf(account.m_Role.m_nRoleID);
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutBool(pair != null);
            if (pair != null)
            {
                Role other = pair.Other(account.m_Role.m_nRoleID).m_Role;
                w.PutUInt(pair.m_nID);
                w.PutUInt(other.m_nRoleID);
                w.PutString(other.m_strName);
                w.PutUInt(0);
                w.PutUInt(pair.m_nCoupleDate);
                w.PutUInt(pair.m_nWeddingDate);
                w.PutString(string.Empty);
                w.PutUInt(pair.m_nSmallRoleID);
            }
            msg.m_Packets["Couple"] = w.ToArray();
        }

        /// <summary>
        /// The pair of the role; null when it has no partner.
        /// </summary>
        public Pair PairOf(uint roleId)
        {
            Pair pair;
            return m_PairOf.TryGetValue(roleId, out pair) ? pair : null;
        }

        public Pair PairByID(uint pairId)
        {
            foreach (Pair pair in m_PairOf.Values)
            {
                if (pair.m_nID == pairId)
                {
                    return pair;
                }
            }
            return null;
        }

        public List<Pair> Pairs
        {
            get
            {
                List<Pair> pairs = new List<Pair>();
                foreach (Pair pair in m_PairOf.Values)
                {
                    if (!pairs.Contains(pair))
                    {
                        pairs.Add(pair);
                    }
                }
                return pairs;
            }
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
            Session target = m_Server.SessionOfRole(req.m_TargetId);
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
            else if (m_PairOf.ContainsKey(me.m_nRoleID) || m_PairOf.ContainsKey(req.m_TargetId))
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
            if (proposer == null || m_PairOf.ContainsKey(me.m_nRoleID) || m_PairOf.ContainsKey(req.m_RoleId))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptCoupleRequestFail, w => w.PutString("Couple_ApplyInvalid")));
                return;
            }
            Role other = proposer.m_Account.m_Role;
            uint pairId = m_nNextPairID++;
            uint date = Now();
            uint smallId = me.m_nSex == other.m_nSex ? Math.Min(me.m_nRoleID, other.m_nRoleID) : 0;
            Pair pair = new Pair() { m_nID = pairId, m_A = proposer.m_Account, m_B = session.m_Account, m_nCoupleDate = date, m_nSmallRoleID = smallId };
            m_PairOf[me.m_nRoleID] = pair;
            m_PairOf[other.m_nRoleID] = pair;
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
            return m_Server.SessionOfRole(proposerId);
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

        /// <summary>
        /// An unmarried pair ends at one side's word: the asker hears it went through, the other
        /// side (when online) that it was left.
        /// </summary>
        private void OnRequestSeparate(Session session, GameMsgType msgType, byte[] body)
        {
            TargetIn req = m_Server.Read<TargetIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Pair pair = PairOf(me.m_nRoleID);
            if (pair == null || !pair.Has(req.m_TargetId) || req.m_TargetId == me.m_nRoleID || pair.Married)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestSeparateFail, w => w.PutString(pair != null && pair.Married ? "Couple_SeparateMarried" : "Couple_SeparateNoCouple")));
                return;
            }
            m_PairOf.Remove(pair.m_A.m_Role.m_nRoleID);
            m_PairOf.Remove(pair.m_B.m_Role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestSeparateSuc, w => { }));
            m_Server.SendToRole(req.m_TargetId, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyBeSeparated, w => { w.PutUInt(me.m_nRoleID); w.PutString(me.m_strName); }));
        }

        /// <summary>
        /// A married role asks its partner for a divorce: the divorce is under way, signed by the
        /// asker's side.
        /// </summary>
        private void OnRequestDivorce(Session session, GameMsgType msgType, byte[] body)
        {
            TargetIn req = m_Server.Read<TargetIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Pair pair = PairOf(me.m_nRoleID);
            byte error = 0;
            if (pair == null || !pair.Married || !pair.Has(req.m_TargetId) || req.m_TargetId == me.m_nRoleID)
            {
                error = DivorceNotMarried;
            }
            else if (m_DivorceOf.ContainsKey(me.m_nRoleID) && m_DivorceOf[me.m_nRoleID].m_Pair == pair)
            {
                error = DivorceUnderWay;
            }
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestDivorceFail, w => w.PutByte(error)));
                return;
            }
            Divorce divorce = new Divorce() { m_Pair = pair, m_nDivorceeID = req.m_TargetId };
            Sign(divorce, me.m_nRoleID);
            m_DivorceOf[pair.m_A.m_Role.m_nRoleID] = divorce;
            m_DivorceOf[pair.m_B.m_Role.m_nRoleID] = divorce;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestDivorceSuc, w => w.PutUInt(pair.m_nSmallRoleID)));
            AddAction(divorce, me, pair.Other(me.m_nRoleID).m_Role, DivorceActionType.RequestDivorce, string.Empty, 0, 0);
        }

        private static void Sign(Divorce divorce, uint roleId)
        {
            if (divorce.m_Pair.Bride.m_Role.m_nRoleID == roleId)
            {
                divorce.m_bFemaleSign = true;
            }
            else
            {
                divorce.m_bMaleSign = true;
            }
        }

        /// <summary>
        /// The divorce under way of the role; the error byte to answer when there is none.
        /// </summary>
        private Divorce Underway(Session session)
        {
            Role me = session.Role;
            Divorce divorce;
            if (me == null || !m_DivorceOf.TryGetValue(me.m_nRoleID, out divorce) || divorce.m_nState != PrideLor.Client.Logic.Divorce.EDivorceState.EDCS_Divorcing)
            {
                return null;
            }
            return divorce;
        }

        /// <summary>
        /// The asked side signs too: the two are divorced and the pair ends for both.
        /// </summary>
        private void OnAgreeDivorce(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_AgreeDivorce>(session, body) == null)
            {
                return;
            }
            Divorce divorce = Underway(session);
            if (divorce == null || divorce.m_nDivorceeID != session.Role.m_nRoleID)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AgreeDivorceFail, w => w.PutByte(DivorceNone)));
                return;
            }
            Sign(divorce, divorce.m_nDivorceeID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AgreeDivorceSuc, w => { }));
            EndPair(divorce, session.Role, DivorceActionType.AgreeDivorce);
        }

        /// <summary>
        /// Either side ends the divorce under way without the other's signature.
        /// </summary>
        private void OnCompulsoryDivorce(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestCompulsoryDivorce>(session, body) == null)
            {
                return;
            }
            Divorce divorce = Underway(session);
            if (divorce == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail, w => w.PutByte(DivorceNone)));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc, w => { }));
            EndPair(divorce, session.Role, DivorceActionType.CompulsoryDivorce);
        }

        /// <summary>
        /// The divorce is done: both hear the last action, then that they are divorced.
        /// </summary>
        private void EndPair(Divorce divorce, Role me, DivorceActionType type)
        {
            Pair pair = divorce.m_Pair;
            Role other = pair.Other(me.m_nRoleID).m_Role;
            divorce.m_nState = PrideLor.Client.Logic.Divorce.EDivorceState.EDCS_Divorced;
            m_PairOf.Remove(me.m_nRoleID);
            m_PairOf.Remove(other.m_nRoleID);
            AddAction(divorce, me, other, type, string.Empty, 0, 0);
            m_Server.SendToRole(me.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyDivorced, w => { w.PutUInt(other.m_nRoleID); w.PutString(other.m_strName); }));
            m_Server.SendToRole(other.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyDivorced, w => { w.PutUInt(me.m_nRoleID); w.PutString(me.m_strName); }));
        }

        /// <summary>
        /// The asked side takes the divorce back (remarries): the signatures are cleared.
        /// </summary>
        private void OnCancelDivorce(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestCancelDivorce>(session, body) == null)
            {
                return;
            }
            Divorce divorce = Underway(session);
            Role me = session.Role;
            if (divorce == null || divorce.m_nDivorceeID != me.m_nRoleID)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCancelDivorceFail, w => w.PutByte(DivorceNone)));
                return;
            }
            divorce.m_nState = PrideLor.Client.Logic.Divorce.EDivorceState.EDCS_Normal;
            divorce.m_bMaleSign = false;
            divorce.m_bFemaleSign = false;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCancelDivorceSuc, w => { }));
            AddAction(divorce, me, divorce.m_Pair.Other(me.m_nRoleID).m_Role, DivorceActionType.CancelDivorce, string.Empty, 0, 0);
            m_DivorceOf.Remove(divorce.m_Pair.m_A.m_Role.m_nRoleID);
            m_DivorceOf.Remove(divorce.m_Pair.m_B.m_Role.m_nRoleID);
        }

        /// <summary>
        /// The divorce of the role, under way or done; null when it has none.
        /// </summary>
        private Divorce DivorceOf(Session session)
        {
            Role me = session.Role;
            Divorce divorce;
            return me != null && m_DivorceOf.TryGetValue(me.m_nRoleID, out divorce) ? divorce : null;
        }

        private void OnDivorceChat(Session session, GameMsgType msgType, byte[] body)
        {
            ChatIn req = m_Server.Read<ChatIn>(session, body);
            if (req == null)
            {
                return;
            }
            Divorce divorce = DivorceOf(session);
            if (divorce == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DivorceChatFail, w => w.PutByte(DivorceNone)));
                return;
            }
            Role me = session.Role;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DivorceChatSuc, w => { }));
            AddAction(divorce, me, divorce.m_Pair.Other(me.m_nRoleID).m_Role, DivorceActionType.NormalChat, req.m_ChatContent, 0, 0);
        }

        /// <summary>
        /// The goods the former partner wishes for (kept by the mall).
        /// </summary>
        private void OnRequestCoupleWish(Session session, GameMsgType msgType, byte[] body)
        {
            WishIn req = m_Server.Read<WishIn>(session, body);
            if (req != null)
            {
                List<uint> wishes = m_Server.Wishes != null ? m_Server.Wishes(req.m_TargetId) : new List<uint>();
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCoupleWishRes, w => { w.PutUShort((ushort)wishes.Count); wishes.ForEach(w.PutUInt); }));
            }
        }

        /// <summary>
        /// A farewell gift of the first chosen good: paid by the sender at the mall's price, it goes
        /// into the partner's bag; both hear it as an action.
        /// </summary>
        private void OnDivorceSendGift(Session session, GameMsgType msgType, byte[] body)
        {
            GiftIn req = m_Server.Read<GiftIn>(session, body);
            if (req == null)
            {
                return;
            }
            Divorce divorce = DivorceOf(session);
            Role me = session.Role;
            if (divorce == null || req.m_Goods.Count == 0 || !divorce.m_Pair.Has(req.m_TargetId) || req.m_TargetId == me.m_nRoleID
                || m_Mall.PayFor(session, req.m_Goods[0].m_nType) != MallReturnType.MALL_OK)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DivorceSendGiftFail, w => w.PutByte(DivorceNone)));
                return;
            }
            m_Mall.GiveGoods(divorce.m_Pair.Other(me.m_nRoleID).m_Role, new List<MallGood>() { m_Mall.GetGood(req.m_Goods[0].m_nType) });
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DivorceSendGiftSuc, w => { }));
            AddAction(divorce, me, divorce.m_Pair.Other(me.m_nRoleID).m_Role, DivorceActionType.SendGift, string.Empty, req.m_Goods[0].m_nType, 1);
        }

        /// <summary>
        /// The divorce replay: the groom's and the bride's side with their clothes, then every action.
        /// </summary>
        private void OnEnterDivorceAnimation(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestEnterDivorceAnimation>(session, body) == null)
            {
                return;
            }
            Divorce divorce = DivorceOf(session);
            if (divorce == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterDivorceAnimationFail, w => w.PutByte(DivorceNone)));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, w =>
            {
                WriteDivorcePlayer(w, divorce.m_Pair.Groom);
                WriteDivorcePlayer(w, divorce.m_Pair.Bride);
                w.PutUShort((ushort)divorce.m_Actions.Count);
                foreach (Action<NetWriteBuffer> action in divorce.m_Actions)
                {
                    action(w);
                }
            }));
        }

        private void WriteDivorcePlayer(NetWriteBuffer w, Account account)
        {
            Role role = account.m_Role;
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutByte(role.m_nSex);
            w.PutByte(role.m_nSkin);
            w.PutByte(0);
            w.PutString(string.Empty);
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte((byte)PlayerMoveType.Walk);
            w.PutFixLenBytes(m_Server.ItemPacketOf(account));
            w.PutFixLenBytes(new byte[2]);
        }

        /// <summary>
        /// Keeps the action and sends it, with the state and signatures after it, to both sides.
        /// </summary>
        private void AddAction(Divorce divorce, Role sender, Role receiver, DivorceActionType type, string content, uint itemId, ushort count)
        {
            uint date = Now();
            Action<NetWriteBuffer> action = w =>
            {
                w.PutUInt(date);
                w.PutUInt(sender.m_nRoleID);
                w.PutByte(sender.m_nSex);
                w.PutString(sender.m_strName);
                w.PutUInt(receiver.m_nRoleID);
                w.PutByte(receiver.m_nSex);
                w.PutString(receiver.m_strName);
                w.PutByte((byte)type);
                w.PutString(content);
                w.PutUInt(itemId);
                w.PutUShort(count);
                w.PutInt(0);
            };
            divorce.m_Actions.Add(action);
            foreach (uint roleId in new uint[] { sender.m_nRoleID, receiver.m_nRoleID })
            {
                m_Server.SendToRole(roleId, new GameServer.BodyOut(GameMsgType.MSG_S2C_ReciveDivorceAction, w =>
                {
                    w.PutByte(divorce.m_nState);
                    w.PutBool(divorce.m_bMaleSign);
                    w.PutBool(divorce.m_bFemaleSign);
                    action(w);
                }));
            }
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

        public class TargetIn : GameMsg_C2S_RequestSeparate
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_TargetId = DataIn.GetUInt();
                return true;
            }
        }

        public class ChatIn : GameMsg_C2S_DivorceChat
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_ChatContent = DataIn.GetPerfixString();
                return true;
            }
        }

        public class WishIn : GameMsg_C2S_RequestCoupleWish
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_TargetId = DataIn.GetUInt();
                return true;
            }
        }

        public class GiftIn : GameMsg_C2S_DivorceSendGift
        {
            public List<PeddleGood> m_Goods = new List<PeddleGood>();

            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_TargetId = DataIn.GetUInt();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    PeddleGood good = new PeddleGood();
                    good.doDecode(DataIn);
                    m_Goods.Add(good);
                }
                return true;
            }
        }

        #endregion
    }
}
