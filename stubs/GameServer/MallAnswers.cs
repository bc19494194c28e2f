// Stand-in for the game server's mall: a few goods from the item table, sold for the role's gold (in-game money).
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Mall;

namespace GameServer
{
    /// <summary>
    /// The mall: its goods are the first items of the item table (clothes and expendables) and the
    /// VIP cards of the table, each priced in gold (pay type 3). A role starts with StartMoney gold,
    /// sent in its attributes; a purchase takes the price from it, puts the items in the bag through
    /// ItemAnswers and sends the changed places and the new money. Other pay types (M coins come
    /// from real-money recharge) are refused. A role may give goods to another role, or ask another
    /// role online for goods, which the one asked may buy for it: both cost the giver M coins (see
    /// OnSend), so they are refused. A role may wish for goods; another role may give it a wished
    /// good, paid with the giver's gold.
    /// </summary>
    public class MallAnswers
    {
        public const uint StartMoney = 10000;
        public const byte PayGold = 3;
        public const int GoodsCount = 6;
        public const uint VipCardMonthPrice = 1000;

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, uint> m_Money = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, List<uint>> m_Wishes = new Dictionary<uint, List<uint>>();
        private List<MallGood> m_Goods;

        public MallAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static MallAnswers Attach(GameServer server, ItemAnswers items)
        {
            MallAnswers mall = new MallAnswers(server, items);
            items.Mall = mall;
            server.RolePacketWriters.Add(mall.WriteMoney);
            server.MallGoodsWriter = mall.WriteAllGoods;
            server.Wishes = mall.WishesOf;
            server.Register(GameMsgType.MSG_C2S_MALL_EnterMall, mall.OnEnterMall);
            server.Register(GameMsgType.MSG_C2S_MALLAction_EnterMall, mall.OnEnterMall);
            server.Register(GameMsgType.MSG_C2S_MALL_GETGOODS, mall.OnGetGoods);
            server.Register(GameMsgType.MSG_C2S_MALL_BUY, mall.OnBuy);
            server.Register(GameMsgType.MSG_C2S_MALL_SEND, (s, t, b) => mall.OnSend(s, b, GameMsgType.MSG_S2C_MALL_SENDRESULT));
            server.Register(GameMsgType.MSG_C2S_MALL_ASKFOR, mall.OnAskFor);
            server.Register(GameMsgType.MSG_C2S_MALL_BEASKED_SEND, (s, t, b) => mall.OnSend(s, b, GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT));
            server.Register(GameMsgType.MSG_C2S_MALL_GETSOMEGOODS, mall.OnGetSomeGoods);
            server.Register(GameMsgType.MSG_C2S_MALL_DESIRE, mall.OnDesire);
            server.Register(GameMsgType.MSG_C2S_SendFriendDesire, mall.OnSendFriendDesire);
            return mall;
        }

        public List<MallGood> Goods
        {
            get
            {
                if (m_Goods == null)
                {
                    m_Goods = new List<MallGood>();
                    foreach (CItemInfo info in m_Items.Table)
                    {
                        if (m_Goods.Count < GoodsCount && info.m_nType >= ItemAnswers.FirstTableItem && (info.IsCloth() || info.IsExpendable()))
                        {
                            uint price = info.IsCloth() ? 500u : 100u;
                            m_Goods.Add(new MallGood() { m_nType = info.m_nType, m_nPayType = PayGold, m_nIsNew = 1, m_nPrice = price, m_ItemInfo = info });
                        }
                    }
                    for (int i = 0; i < VipAnswers.CardTypes.Length; i++)
                    {
                        CItemInfo info = m_Items.GetInfo(VipAnswers.CardTypes[i]);
                        if (info != null)
                        {
                            m_Goods.Add(new MallGood() { m_nType = info.m_nType, m_nPayType = PayGold, m_nPrice = VipCardMonthPrice * (uint)VipAnswers.CardMonths[i], m_ItemInfo = info });
                        }
                    }
                }
                return m_Goods;
            }
        }

        public MallGood GetGood(uint type)
        {
            foreach (MallGood good in Goods)
            {
                if (good.m_nType == type)
                {
                    return good;
                }
            }
            return null;
        }

        public uint GetMoney(Role role)
        {
            uint money;
            return m_Money.TryGetValue(role.m_nRoleID, out money) ? money : StartMoney;
        }

        /// <summary>
        /// Takes amount gold from the role (a negative amount gives it) and tells the client the
        /// new money; false, with nothing taken, when the role has less.
        /// </summary>
        public bool Pay(Session session, int amount)
        {
            Role role = session.m_Account.m_Role;
            long money = GetMoney(role) - amount;
            if (money < 0)
            {
                return false;
            }
            m_Money[role.m_nRoleID] = (uint)money;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshMoney, w => w.PutUInt((uint)money)));
            return true;
        }

        /// <summary>
        /// Takes the price of one of the good (the mall's, in gold) from the role: MALL_OK, or why
        /// not (nothing taken).
        /// </summary>
        public MallReturnType PayFor(Session session, uint type)
        {
            MallGood good = GetGood(type);
            return good == null ? MallReturnType.MALL_NOTSELL : !Pay(session, (int)(good.m_nPrice * good.m_nDiscount / 100)) ? MallReturnType.MALL_BILL_CHANGE_NOTENOUGH : MallReturnType.MALL_OK;
        }

        /// <summary>
        /// Puts the role's gold into the attributes block written before it.
        /// </summary>
        private void WriteMoney(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            byte[] block;
            if (!msg.m_Packets.TryGetValue("RoleAttr", out block))
            {
                return;
            }
            PlayerAttr attr = new PlayerAttr();
            attr.SerializeAttr(new NetReadBuffer(block));
            attr.Money = GetMoney(account.m_Role);
            NetWriteBuffer w = new NetWriteBuffer();
            attr.WriteAttr(w);
            msg.m_Packets["RoleAttr"] = w.ToArray();
        }

        private static void WriteGood(NetWriteBuffer w, MallGood good)
        {
            w.PutUInt(good.m_nType);
            w.PutByte(good.m_nState);
            w.PutByte(good.m_nDiscount);
            w.PutByte(good.m_nIsVip);
            w.PutByte(good.m_nIsPrecious);
            w.PutByte(good.m_nIsNew);
            w.PutByte(good.m_nHot);
            w.PutByte(good.m_nRushBuy);
            w.PutByte(good.m_nOnlyM);
            w.PutByte(good.m_nPayType);
            w.PutByte(good.m_nUseChangePercent);
            w.PutUInt(good.m_nPrice);
            w.PutUInt(good.m_nPrice1);
            w.PutUInt(good.m_nPrice2);
            w.PutUInt(good.m_nPrice3);
        }

        private void WriteGoods(NetWriteBuffer w)
        {
            w.PutUShort((ushort)Goods.Count);
            foreach (MallGood good in Goods)
            {
                WriteGood(w, good);
            }
        }

        /// <summary>
        /// The goods list sent on entering the world: one part of all goods.
        /// </summary>
        public void WriteAllGoods(Account account, NetWriteBuffer w)
        {
            w.PutUShort(1);
            w.PutUShort(1);
            WriteGoods(w);
        }

        /// <summary>
        /// The mall's notice: no money of the role is due to be cleared (it keeps only gold), and
        /// the mall's help names what its goods are paid with.
        /// </summary>
        private void OnEnterMall(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_EnterMallRes, w => { w.PutBool(false); w.PutString("Mall"); w.PutString("Goods here are paid with gold."); }));
        }

        private void OnGetGoods(Session session, GameMsgType msgType, byte[] body)
        {
            byte goodType = new NetReadBuffer(body).GetByte();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, w => { w.PutByte(goodType); WriteGoods(w); }));
        }

        /// <summary>
        /// A count of types: those the mall sells, as goods (the others left out).
        /// </summary>
        private void OnGetSomeGoods(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<MallGood> goods = new List<MallGood>();
            for (int i = 0; i < count; i++)
            {
                MallGood good = GetGood(r.GetUInt());
                if (!r.ReadError && good != null && !goods.Contains(good))
                {
                    goods.Add(good);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, w => { w.PutUShort((ushort)goods.Count); goods.ForEach(good => WriteGood(w, good)); }));
        }

        public List<uint> WishesOf(uint roleID)
        {
            List<uint> wishes;
            if (!m_Wishes.TryGetValue(roleID, out wishes))
            {
                wishes = new List<uint>();
                m_Wishes[roleID] = wishes;
            }
            return wishes;
        }

        /// <summary>
        /// A good the role wishes for: 0 kept, 1 not a good of the mall, 2 wished already.
        /// </summary>
        private void OnDesire(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null || body.Length < 4)
            {
                return;
            }
            uint type = new NetReadBuffer(body).GetUInt();
            List<uint> wishes = WishesOf(session.m_Account.m_Role.m_nRoleID);
            byte result = GetGood(type) == null ? (byte)1 : wishes.Contains(type) ? (byte)2 : (byte)0;
            if (result == 0)
            {
                wishes.Add(type);
            }
            string tip = result == 0 ? "Mall_Desire_Ok" : result == 1 ? TipOf(MallReturnType.MALL_NOTSELL) : "Mall_Desire_Already";
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_DESIRERESULT, w => { w.PutByte(result); w.PutString(tip); }));
        }

        /// <summary>
        /// The role wishing, a byte, a count of PeddleGoods, a note: the first good, one the role
        /// wishes for, at its gold price, paid by the sender, goes into the wisher's bag and off its
        /// wishes.
        /// </summary>
        private void OnSendFriendDesire(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            Account wisher = m_Server.AccountOfRole(r.GetUInt());
            r.GetByte();
            PeddleGood peddle = new PeddleGood();
            MallGood good = r.GetUShort() > 0 && peddle.doDecode(r) && !r.ReadError ? GetGood(peddle.m_nType) : null;
            string tip = null;
            if (wisher == null || good == null || !WishesOf(wisher.m_Role.m_nRoleID).Contains(good.m_nType))
            {
                tip = "Infocard_SendWishFail";
            }
            else if (peddle.m_nPayType != PayGold || peddle.m_nCost != good.m_nPrice * good.m_nDiscount / 100)
            {
                tip = TipOf(MallReturnType.MALL_BILL_INCONFORMITY);
            }
            else if (!Pay(session, (int)peddle.m_nCost))
            {
                tip = TipOf(MallReturnType.MALL_BILL_CHANGE_NOTENOUGH);
            }
            if (tip != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendFriendDesireFail, w => w.PutString(tip)));
                return;
            }
            WishesOf(wisher.m_Role.m_nRoleID).Remove(good.m_nType);
            ushort index = m_Items.AddItem(wisher.m_Role, good.m_ItemInfo, 1);
            Session wisherSession = m_Server.SessionOfRole(wisher.m_Role.m_nRoleID);
            if (wisherSession != null)
            {
                m_Items.SendPlace(wisherSession, (ushort)CItemBase.GetColumn(good.m_ItemInfo), index);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendFriendDesireSec, w => { w.PutUInt(wisher.m_Role.m_nRoleID); w.PutUInt(good.m_nType); }));
        }

        /// <summary>
        /// The result with the tip key the client shows for it (none for a purchase done).
        /// </summary>
        private void SendBuyResult(Session session, byte from, MallReturnType result)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_BUYRESULT, w => { w.PutByte(from); w.PutByte((byte)result); w.PutString(TipOf(result)); }));
        }

        public static string TipOf(MallReturnType result)
        {
            switch (result)
            {
                case MallReturnType.MALL_OK:
                    return string.Empty;
                case MallReturnType.MALL_BILL_CASH_NOTENOUGH:
                    return "Mall_Bill_Cash_Not_Enough";
                case MallReturnType.MALL_BILL_CHANGE_NOTENOUGH:
                    return "Mall_Bill_Change_Not_Enough";
                case MallReturnType.MALL_NOTSELL:
                    return "Mall_Not_Sell";
                default:
                    return "Mall_Bill_Inconformity";
            }
        }

        /// <summary>
        /// A count, then PeddleGoods: each must be one of the goods, paid in gold at its price. The
        /// goods and their bill, or the refusal.
        /// </summary>
        private MallReturnType ReadBill(NetReadBuffer r, List<MallGood> goods, out uint bill)
        {
            bill = 0;
            ushort count = r.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PeddleGood peddle = new PeddleGood();
                peddle.doDecode(r);
                MallGood good = GetGood(peddle.m_nType);
                if (r.ReadError || good == null)
                {
                    return MallReturnType.MALL_NOTSELL;
                }
                if (peddle.m_nPayType != good.m_nPayType || peddle.m_nPayType != PayGold)
                {
                    return MallReturnType.MALL_PAYTYPE_INCONFORMITY;
                }
                uint cost = good.m_nPrice * good.m_nDiscount / 100;
                if (peddle.m_nCost != cost)
                {
                    return MallReturnType.MALL_BILL_INCONFORMITY;
                }
                bill += cost;
                goods.Add(good);
            }
            return goods.Count == 0 ? MallReturnType.MALL_PARAM_ERROR : MallReturnType.MALL_OK;
        }

        /// <summary>
        /// Puts one of each good in the role's bag, telling its client (when online) each place.
        /// </summary>
        public void GiveGoods(Role role, List<MallGood> goods)
        {
            Session session = m_Server.SessionOfRole(role.m_nRoleID);
            foreach (MallGood good in goods)
            {
                ushort index = m_Items.AddItem(role, good.m_ItemInfo, 1);
                if (session != null)
                {
                    m_Items.SendPlace(session, (ushort)CItemBase.GetColumn(good.m_ItemInfo), index);
                }
            }
        }

        /// <summary>
        /// Source byte, then the bill (ReadBill); the whole bill must be covered by the role's gold.
        /// </summary>
        private void OnBuy(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            byte from = r.GetByte();
            List<MallGood> bought = new List<MallGood>();
            uint bill;
            MallReturnType result = ReadBill(r, bought, out bill);
            if (result == MallReturnType.MALL_OK && !Pay(session, (int)bill))
            {
                result = MallReturnType.MALL_BILL_CHANGE_NOTENOUGH;
            }
            if (result == MallReturnType.MALL_OK)
            {
                GiveGoods(session.m_Account.m_Role, bought);
            }
            SendBuyResult(session, from, result);
        }

        /// <summary>
        /// The receiver, the bill (ReadBill), the note: goods given to a friend, or bought for the
        /// role that asked for them, are paid in M coins (the gift must use M: the client shows its
        /// bill in M coins only), which no role has, as payments are never paid: refused for want of
        /// them; a bill they cover would put the goods into the receiver's bag. The answer is the
        /// result with its tip.
        /// </summary>
        private void OnSend(Session session, byte[] body, GameMsgType answer)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            Account receiver = m_Server.AccountOfRole(r.GetUInt());
            List<MallGood> goods = new List<MallGood>();
            uint bill = 0;
            MallReturnType result = receiver == null || receiver == session.m_Account ? MallReturnType.MALL_PARAM_ERROR : ReadBill(r, goods, out bill);
            if (result == MallReturnType.MALL_OK && bill > ChargeAnswers.MCoins)
            {
                result = MallReturnType.MALL_BILL_CASH_NOTENOUGH;
            }
            if (result == MallReturnType.MALL_OK)
            {
                GiveGoods(receiver.m_Role, goods);
            }
            string tip = result == MallReturnType.MALL_OK ? "Mall_AskFor_SendOk" : TipOf(result);
            session.Send(new GameServer.BodyOut(answer, w => { w.PutByte((byte)result); w.PutString(tip); }));
        }

        /// <summary>
        /// The role asked, a count of (good, price index), the note: the role asked hears it
        /// (BEASKED, with the goods) when it is online.
        /// </summary>
        private void OnAskFor(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            NetReadBuffer r = new NetReadBuffer(body);
            Session asked = m_Server.SessionOfRole(r.GetUInt());
            ushort count = r.GetUShort();
            Dictionary<uint, byte> indices = new Dictionary<uint, byte>();
            for (int i = 0; i < count; i++)
            {
                uint type = r.GetUInt();
                byte index = r.GetByte();
                if (GetGood(type) != null)
                {
                    indices[type] = index;
                }
            }
            string note = r.GetPerfixString();
            if (asked == null || asked == session || indices.Count == 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, w => { w.PutByte(1); w.PutString(asked == null ? "Mall_AskFor_NotOnline" : "Mall_AskFor_Invalid"); }));
                return;
            }
            asked.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_BEASKED, w =>
            {
                w.PutString(role.m_strName);
                w.PutUInt(role.m_nRoleID);
                w.PutUShort((ushort)indices.Count);
                foreach (KeyValuePair<uint, byte> kv in indices)
                {
                    w.PutUInt(kv.Key);
                    w.PutByte(kv.Value);
                }
                w.PutUShort((ushort)indices.Count);
                foreach (uint type in indices.Keys)
                {
                    WriteGood(w, GetGood(type));
                }
                w.PutString(note);
            }));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, w => { w.PutByte(0); w.PutString("Mall_AskFor_Sent"); }));
        }
    }
}
