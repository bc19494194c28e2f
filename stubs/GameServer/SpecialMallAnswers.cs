// Stand-in for the game server's special mall: group buying, limited edition and auction of a few goods of the item table, for the role's gold.
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace GameServer
{
    /// <summary>
    /// The three sections are on sale. Each has its own goods, the item table's clothes and
    /// expendables, paid in gold, and its own buyers: group buying sells any count at a lower price and counts its buyers, the
    /// limited edition sells one to each role while its stock lasts, the auction takes bids (each
    /// at least the current price and its markup; the bid gold is held and given back to the
    /// bidder it outdoes). Lists are pages of the goods whose names hold the search keyword.
    /// </summary>
    public class SpecialMallAnswers
    {
        public const byte PayGold = 3;
        public const byte BuyOk = 0;
        public const byte BuyNoMoney = 1;
        public const byte BuyNotOnSale = 2;
        public const byte BuyAlready = 3;
        public const byte BidTooLow = 4;
        public const uint LimitedStock = 5;
        public const uint AuctionSeconds = 3600;

        public class Good
        {
            public ushort m_Index;
            public CItemInfo m_Info;
            public uint m_OrgPrice;
            public uint m_SalePrice;
            public uint m_Count;
            public HashSet<uint> m_Buyers = new HashSet<uint>();
            public uint m_BidderID;
            public string m_BidderName = string.Empty;
            public DateTime m_AuctionEnd;
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly MallAnswers m_Mall;
        private readonly List<Good> m_GroupBuying;
        private readonly List<Good> m_LimitedEdition;
        private readonly List<Good> m_Auction;

        public SpecialMallAnswers(GameServer server, ItemAnswers items, MallAnswers mall)
        {
            m_Server = server;
            m_Items = items;
            m_Mall = mall;
            m_GroupBuying = MakeGoods();
            m_LimitedEdition = MakeGoods();
            m_Auction = MakeGoods();
        }

        public static SpecialMallAnswers Attach(GameServer server, ItemAnswers items, MallAnswers mall)
        {
            SpecialMallAnswers special = new SpecialMallAnswers(server, items, mall);
            server.Register(GameMsgType.MSG_C2S_RequestSpecialMallState, special.OnRequestState);
            server.Register(GameMsgType.MSG_C2S_RequestGroupBuyingList, (s, t, b) => special.OnList(s, b, special.m_GroupBuying, GameMsgType.MSG_S2C_RequestGroupBuyingListRes, special.WriteGroupBuying));
            server.Register(GameMsgType.MSG_C2S_RequestLimitedEditionList, (s, t, b) => special.OnList(s, b, special.m_LimitedEdition, GameMsgType.MSG_S2C_RequestLimitedEditionListRes, special.WriteLimitedEdition));
            server.Register(GameMsgType.MSG_C2S_RequestAuctionList, (s, t, b) => special.OnList(s, b, special.m_Auction, GameMsgType.MSG_S2C_RequestAuctionListRes, special.WriteAuction));
            server.Register(GameMsgType.MSG_C2S_RequestGroupBuyingBuyItem, special.OnGroupBuyingBuy);
            server.Register(GameMsgType.MSG_C2S_RequestLimitedEditionBuyItem, special.OnLimitedEditionBuy);
            server.Register(GameMsgType.MSG_C2S_RequestAuctionBid, special.OnAuctionBid);
            return special;
        }

        /// <summary>
        /// A section's goods: the item table's clothes and expendables.
        /// </summary>
        private List<Good> MakeGoods()
        {
            List<Good> goods = new List<Good>();
            foreach (CItemInfo info in m_Items.Table)
            {
                if (info.m_nType >= ItemAnswers.FirstTableItem && (info.IsCloth() || info.IsExpendable()))
                {
                    uint price = info.IsCloth() ? 400u : 80u;
                    goods.Add(new Good() { m_Index = (ushort)goods.Count, m_Info = info, m_OrgPrice = price * 2, m_SalePrice = price, m_Count = LimitedStock, m_AuctionEnd = DateTime.UtcNow.AddSeconds(AuctionSeconds) });
                }
            }
            return goods;
        }

        private void OnRequestState(Session session, GameMsgType msgType, byte[] body)
        {
            byte onSale = (byte)MallSpecialOpenState.ShowTime;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestSpecialMallStateRes, w =>
            {
                w.PutByte(onSale);
                w.PutString("Group buying");
                w.PutByte(onSale);
                w.PutString("Limited edition");
                w.PutByte(AuctionStateHead.kNormalStateOnSale);
                w.PutString("Auction");
                w.PutString("The highest bid when the time runs out wins.");
            }));
        }

        /// <summary>
        /// Search flag, keyword, page, count per page: the answer repeats the search, then the page
        /// served (the last one when the asked one is past it), the count of all matching goods and
        /// the page's goods.
        /// </summary>
        private void OnList(Session session, byte[] body, List<Good> goods, GameMsgType answer, Action<NetWriteBuffer, Good, Role> write)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            bool search = r.GetBool();
            string keyword = r.GetPerfixString();
            ushort page = r.GetUShort();
            ushort perPage = Math.Max((ushort)1, r.GetUShort());
            List<Good> found = goods.FindAll(g => !search || g.m_Info.m_strName.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0);
            int lastPage = Math.Max(0, (found.Count - 1) / perPage);
            ushort served = (ushort)Math.Min(page, lastPage);
            List<Good> shown = found.GetRange(Math.Min(found.Count, served * perPage), Math.Min(perPage, Math.Max(0, found.Count - served * perPage)));
            session.Send(new GameServer.BodyOut(answer, w =>
            {
                w.PutBool(search);
                w.PutString(keyword);
                w.PutUShort(served);
                w.PutUShort((ushort)found.Count);
                w.PutUShort((ushort)shown.Count);
                foreach (Good good in shown)
                {
                    write(w, good, role);
                }
            }));
        }

        private static void WriteItem(NetWriteBuffer w, Good good, uint count)
        {
            w.PutUInt(good.m_Info.m_nType);
            w.PutUShort((ushort)count);
            w.PutInt(good.m_Info.m_nMatune);
        }

        private void WriteGroupBuying(NetWriteBuffer w, Good good, Role role)
        {
            w.PutUShort(good.m_Index);
            WriteItem(w, good, 1);
            w.PutByte(PayGold);
            w.PutUInt(good.m_OrgPrice);
            w.PutByte(PayGold);
            w.PutUInt(good.m_SalePrice);
            w.PutUInt((uint)good.m_Buyers.Count);
            w.PutBool(good.m_Buyers.Contains(role.m_nRoleID));
            w.PutUInt(good.m_Info.m_nMaxStackCount);
        }

        private void WriteLimitedEdition(NetWriteBuffer w, Good good, Role role)
        {
            w.PutUShort(good.m_Index);
            WriteItem(w, good, 1);
            w.PutByte(PayGold);
            w.PutUInt(good.m_OrgPrice);
            w.PutByte(PayGold);
            w.PutUInt(good.m_SalePrice);
            w.PutUInt(good.m_Count);
            w.PutBool(good.m_Buyers.Contains(role.m_nRoleID));
        }

        private void WriteAuction(NetWriteBuffer w, Good good, Role role)
        {
            w.PutUShort(good.m_Index);
            WriteItem(w, good, 1);
            w.PutUInt(good.m_SalePrice);
            w.PutUInt(good.m_SalePrice / 10);
            w.PutUInt(good.m_BidderID);
            w.PutString(good.m_BidderName);
            w.PutUInt((uint)Math.Max(0, (good.m_AuctionEnd - DateTime.UtcNow).TotalSeconds));
            w.PutBool(false);
            w.PutBool(good.m_BidderID == role.m_nRoleID);
            w.PutBool(false);
        }

        private static Good GoodAt(List<Good> goods, ushort index, uint itemID)
        {
            return index < goods.Count && goods[index].m_Info.m_nType == itemID ? goods[index] : null;
        }

        private void GiveItem(Session session, Good good, uint count)
        {
            ushort at = m_Items.AddItem(session.m_Account.m_Role, good.m_Info, (ushort)count);
            m_Items.SendPlace(session, (ushort)CItemBase.GetColumn(good.m_Info), at);
        }

        /// <summary>
        /// Index, item, count: the sale price for each, in gold.
        /// </summary>
        private void OnGroupBuyingBuy(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            NetReadBuffer r = new NetReadBuffer(body);
            Good good = GoodAt(m_GroupBuying, r.GetUShort(), r.GetUInt());
            uint count = r.GetUInt();
            if (role == null || good == null)
            {
                return;
            }
            byte error = count < 1 || count > good.m_Info.m_nMaxStackCount ? BuyNotOnSale : m_Mall.Pay(session, (int)(good.m_SalePrice * count)) ? BuyOk : BuyNoMoney;
            if (error == BuyOk)
            {
                good.m_Buyers.Add(role.m_nRoleID);
                GiveItem(session, good, count);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes, w => { w.PutByte(error); WriteItem(w, good, 1); w.PutUInt(count); }));
        }

        /// <summary>
        /// Index, item: one to a role while the stock lasts.
        /// </summary>
        private void OnLimitedEditionBuy(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            NetReadBuffer r = new NetReadBuffer(body);
            Good good = GoodAt(m_LimitedEdition, r.GetUShort(), r.GetUInt());
            if (role == null || good == null)
            {
                return;
            }
            byte error = good.m_Buyers.Contains(role.m_nRoleID) ? BuyAlready : good.m_Count == 0 ? BuyNotOnSale : m_Mall.Pay(session, (int)good.m_SalePrice) ? BuyOk : BuyNoMoney;
            if (error == BuyOk)
            {
                good.m_Buyers.Add(role.m_nRoleID);
                good.m_Count--;
                GiveItem(session, good, 1);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes, w => { w.PutByte(error); WriteItem(w, good, 1); }));
        }

        /// <summary>
        /// Index, item, price: a bid of at least the current price and its markup holds that gold;
        /// the bidder it outdoes gets its gold back and hears it.
        /// </summary>
        private void OnAuctionBid(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            NetReadBuffer r = new NetReadBuffer(body);
            Good good = GoodAt(m_Auction, r.GetUShort(), r.GetUInt());
            uint price = r.GetUInt();
            if (role == null || good == null)
            {
                return;
            }
            uint least = good.m_BidderID == 0 ? good.m_SalePrice : good.m_SalePrice + good.m_SalePrice / 10;
            byte error = good.m_AuctionEnd < DateTime.UtcNow ? BuyNotOnSale : price < least ? BidTooLow : m_Mall.Pay(session, (int)price) ? BuyOk : BuyNoMoney;
            if (error == BuyOk)
            {
                foreach (Session other in m_Server.Sessions)
                {
                    if (good.m_BidderID != 0 && other.Role != null && other.Role.m_nRoleID == good.m_BidderID)
                    {
                        m_Mall.Pay(other, -(int)good.m_SalePrice);
                        other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed, w => { }));
                    }
                }
                good.m_SalePrice = price;
                good.m_BidderID = role.m_nRoleID;
                good.m_BidderName = role.m_strName;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestAuctionBidRes, w => { w.PutByte(error); WriteItem(w, good, 1); }));
        }
    }
}
