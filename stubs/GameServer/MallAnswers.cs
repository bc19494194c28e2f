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
    /// The mall: its goods are the first items of the item table (clothes and expendables), each
    /// priced in gold (pay type 3). A role starts with StartMoney gold, sent in its attributes; a
    /// purchase takes the price from it, puts the items in the bag through ItemAnswers and sends
    /// the changed places and the new money. Other pay types (M coins come from real-money
    /// recharge) are refused.
    /// </summary>
    public class MallAnswers
    {
        public const uint StartMoney = 10000;
        public const byte PayGold = 3;
        public const int GoodsCount = 6;

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, uint> m_Money = new Dictionary<uint, uint>();
        private List<MallGood> m_Goods;

        public MallAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static MallAnswers Attach(GameServer server, ItemAnswers items)
        {
            MallAnswers mall = new MallAnswers(server, items);
            server.RolePacketWriters.Add(mall.WriteMoney);
            server.MallGoodsWriter = mall.WriteAllGoods;
            server.Register(GameMsgType.MSG_C2S_MALL_EnterMall, mall.OnEnterMall);
            server.Register(GameMsgType.MSG_C2S_MALL_GETGOODS, mall.OnGetGoods);
            server.Register(GameMsgType.MSG_C2S_MALL_BUY, mall.OnBuy);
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

        private void OnEnterMall(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_EnterMallRes, w => { w.PutBool(false); w.PutString(string.Empty); w.PutString(string.Empty); }));
        }

        private void OnGetGoods(Session session, GameMsgType msgType, byte[] body)
        {
            byte goodType = new NetReadBuffer(body).GetByte();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, w => { w.PutByte(goodType); WriteGoods(w); }));
        }

        private void SendBuyResult(Session session, byte from, MallReturnType result)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MALL_BUYRESULT, w => { w.PutByte(from); w.PutByte((byte)result); w.PutString(string.Empty); }));
        }

        /// <summary>
        /// Source byte, count, then PeddleGoods: each must be one of the goods, paid in gold at its
        /// price; the whole bill must be covered by the role's gold.
        /// </summary>
        private void OnBuy(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            NetReadBuffer r = new NetReadBuffer(body);
            byte from = r.GetByte();
            ushort count = r.GetUShort();
            List<MallGood> bought = new List<MallGood>();
            uint bill = 0;
            for (int i = 0; i < count; i++)
            {
                PeddleGood peddle = new PeddleGood();
                peddle.doDecode(r);
                MallGood good = GetGood(peddle.m_nType);
                if (r.ReadError || good == null)
                {
                    SendBuyResult(session, from, MallReturnType.MALL_NOTSELL);
                    return;
                }
                if (peddle.m_nPayType != good.m_nPayType || peddle.m_nPayType != PayGold)
                {
                    SendBuyResult(session, from, MallReturnType.MALL_PAYTYPE_INCONFORMITY);
                    return;
                }
                uint cost = good.m_nPrice * good.m_nDiscount / 100;
                if (peddle.m_nCost != cost)
                {
                    SendBuyResult(session, from, MallReturnType.MALL_BILL_INCONFORMITY);
                    return;
                }
                bill += cost;
                bought.Add(good);
            }
            uint money = GetMoney(role);
            if (bought.Count == 0 || bill > money)
            {
                SendBuyResult(session, from, bought.Count == 0 ? MallReturnType.MALL_PARAM_ERROR : MallReturnType.MALL_BILL_CHANGE_NOTENOUGH);
                return;
            }
            m_Money[role.m_nRoleID] = money - bill;
            foreach (MallGood good in bought)
            {
                ushort index = m_Items.AddItem(role, good.m_ItemInfo, 1);
                m_Items.SendPlace(session, (ushort)CItemBase.GetColumn(good.m_ItemInfo), index);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshMoney, w => w.PutUInt(money - bill)));
            SendBuyResult(session, from, MallReturnType.MALL_OK);
        }
    }
}
