// Stand-in for the game server's recharge side: recharge rules and rewards, first recharge, recharge cumulation and the month card. No real-money payment is ever made here.
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Network;

namespace GameServer
{
    /// <summary>
    /// M coins come only from a real-money recharge, which never goes through (the payment
    /// stand-in answers "not paid"), so no role has recharged or holds M coins: the device may
    /// recharge (it is not on the black list), the rules and rewards are told as they stand,
    /// nobody has reached a recharge cumulation level, the month card (bought with M coins) is
    /// refused for too few coins and its daily reward for a card not opened.
    /// </summary>
    public class ChargeAnswers
    {
        public const int MonthCardMCoin = 300;

        /// <summary>
        /// A role's M coins: they come from real-money recharge only, which is never paid.
        /// </summary>
        public const uint MCoins = 0;

        /// <summary>
        /// Recharge ranges (M coins) and the bound M coins given back per hundred in each.
        /// </summary>
        public static readonly int[][] Rules = new int[][] { new int[] { 1, 99, 5 }, new int[] { 100, 999, 10 }, new int[] { 1000, 99999, 15 } };

        /// <summary>
        /// The recharge cumulation levels: M coins recharged in all, and the gold given.
        /// </summary>
        public static readonly uint[][] Levels = new uint[][] { new uint[] { 100, 500 }, new uint[] { 500, 3000 } };

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;

        public ChargeAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static ChargeAnswers Attach(GameServer server, ItemAnswers items)
        {
            ChargeAnswers charge = new ChargeAnswers(server, items);
            server.RoleEntered.Add(charge.OnRoleEntered);
            server.Register(GameMsgType.MSG_C2S_RechargeRewardEnable, charge.OnRechargeRewardEnable);
            server.Register(GameMsgType.MSG_C2S_GetRechargeRewardsRules, charge.OnGetRechargeRewardsRules);
            server.Register(GameMsgType.MSG_C2S_GetFirstPaymentRewards, charge.OnGetFirstPaymentRewards);
            server.Register(GameMsgType.MSG_C2S_GetLongActingRechargeInfo, charge.OnGetLongActingRechargeInfo);
            server.Register(GameMsgType.MSG_C2S_GetLongActingRechargeBroadcast, charge.OnGetLongActingRechargeBroadcast);
            server.Register(GameMsgType.MSG_C2S_GetLongActingRechargeReward, charge.OnGetLongActingRechargeReward);
            server.Register(GameMsgType.MSG_C2S_DredgeMonthCard, (s, t, b) => charge.SendMonthCardFail(s, GameMsgType.MSG_S2C_DredgeMonthCardFail, EMonthCardMsgError.EMonthCardMsgError_MCoinNotEnough));
            server.Register(GameMsgType.MSG_C2S_RenewMonthCard, (s, t, b) => charge.SendMonthCardFail(s, GameMsgType.MSG_S2C_RenewMonthCardFail, EMonthCardMsgError.EMonthCardMsgError_NotOpen));
            server.Register(GameMsgType.MSG_C2S_GetMonthCardRewards, (s, t, b) => charge.SendMonthCardFail(s, GameMsgType.MSG_S2C_GetMonthCardRewardsFail, EMonthCardMsgError.EMonthCardMsgError_NotOpen));
            return charge;
        }

        /// <summary>
        /// This device may recharge.
        /// </summary>
        private void OnRoleEntered(Session session, Account account)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ValidChargeDevice, w => w.PutBool(false)));
        }

        private void OnRechargeRewardEnable(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc, w => w.PutBool(true)));
        }

        /// <summary>
        /// Each rule: its range, then one VIP range (all levels) with the bound M coin ratio.
        /// </summary>
        private static void WriteRules(NetWriteBuffer w)
        {
            w.PutUShort((ushort)Rules.Length);
            foreach (int[] rule in Rules)
            {
                w.PutInt(rule[0]);
                w.PutInt(rule[1]);
                w.PutUShort(1);
                w.PutUShort(0);
                w.PutUShort(ushort.MaxValue);
                w.PutInt(rule[2]);
                w.PutInt(0);
                w.PutInt(0);
                w.PutInt(0);
            }
        }

        private void OnGetRechargeRewardsRules(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc, WriteRules));
        }

        /// <summary>
        /// The rules, then the items a first recharge gives: one of each cloth of the item table.
        /// </summary>
        private void OnGetFirstPaymentRewards(Session session, GameMsgType msgType, byte[] body)
        {
            List<PrideLor.Client.Network.RewardItemElem> rewards = new List<PrideLor.Client.Network.RewardItemElem>();
            foreach (PrideLor.Client.Data.Item.CItemInfo info in m_Items.Table)
            {
                if (info.IsCloth())
                {
                    rewards.Add(new PrideLor.Client.Network.RewardItemElem() { m_nItemID = info.m_nType, m_nCount = 1, m_nMatune = info.m_nMatune });
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, w => { WriteRules(w); ItemAnswers.WriteRewards(w, rewards); }));
        }

        /// <summary>
        /// The levels (index, M coins needed, no items, gold, no bound coins), then the role's
        /// highest level reached: none.
        /// </summary>
        private void OnGetLongActingRechargeInfo(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLongActingRechargeInfo, w =>
            {
                w.PutUShort((ushort)Levels.Length);
                for (int i = 0; i < Levels.Length; i++)
                {
                    w.PutUInt((uint)i);
                    w.PutUInt(Levels[i][0]);
                    w.PutUShort(0);
                    w.PutUInt(Levels[i][1]);
                    w.PutUInt(0);
                }
                w.PutUInt(0);
            }));
        }

        /// <summary>
        /// The roles that took a level's reward lately: none has.
        /// </summary>
        private void OnGetLongActingRechargeBroadcast(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast, w => w.PutUShort(0)));
        }

        /// <summary>
        /// A level's reward needs its recharge, which no role has made.
        /// </summary>
        private void OnGetLongActingRechargeReward(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLongActingRechargeFail, w => w.PutUInt(1)));
        }

        private void SendMonthCardFail(Session session, GameMsgType answer, EMonthCardMsgError error)
        {
            session.Send(new GameServer.BodyOut(answer, w => w.PutByte((byte)error)));
        }
    }
}
