// Stand-in for the game server's seal exchange: the seal tokens a role holds exchanged for like cards, told in the
// activities info.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace GameServer
{
    /// <summary>
    /// The seal exchange runs all the time: when a role asks for the activities info (on entering
    /// the world, and from the activity boards), each seal token its bag holds (item 31310, which
    /// comes from the operator's mail, not with a new role) is taken and gives a like card (item
    /// 31311); the info's exchange seal section lists what the exchange gave, and is closed when
    /// there was nothing to exchange.
    /// </summary>
    public class ExchangeSealAnswers
    {
        public const uint SealItem = 31310;
        public const uint LikeCard = 31311;
        public const int CardsPerSeal = 1;

        private readonly ItemAnswers m_Items;

        public ExchangeSealAnswers(ItemAnswers items)
        {
            m_Items = items;
        }

        public static ExchangeSealAnswers Attach(GameServer server, ItemAnswers items, ActivityAnswers activities)
        {
            ExchangeSealAnswers seals = new ExchangeSealAnswers(items);
            items.NotForNewRoles.Add(SealItem);
            activities.ExchangeSeal = seals.Exchange;
            return seals;
        }

        /// <summary>
        /// Exchanges the role's seal tokens; the section (its type, pictures, title, text and the
        /// cards given), or null when the role held none.
        /// </summary>
        private Action<NetWriteBuffer> Exchange(Session session)
        {
            int seals = ActivityAnswers.CountItem(m_Items, session, SealItem);
            if (seals == 0 || !ActivityAnswers.TakeItem(m_Items, session, SealItem, seals))
            {
                return null;
            }
            ushort cards = (ushort)(seals * CardsPerSeal);
            ActivityAnswers.GiveItem(m_Items, session, LikeCard, cards);
            List<RewardItemElem> rewards = new List<RewardItemElem>() { new RewardItemElem() { m_nItemID = LikeCard, m_nCount = cards, m_nMatune = -1 } };
            return w =>
            {
                w.PutByte((byte)ActivityType.ExchangeSeal);
                w.PutString("exchangeseal_hot");
                w.PutString("exchangeseal");
                w.PutString("Seal exchange");
                w.PutString("Your seal tokens were exchanged for like cards.");
                ItemAnswers.WriteRewards(w, rewards);
            };
        }
    }
}
