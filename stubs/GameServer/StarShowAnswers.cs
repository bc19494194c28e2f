// Stand-in for the game server's star show: its settings, shop and the role's model level as a role enters
// the world, the headline (the sign-up stage), the outfit kept for the show, the sign-up and the shop's exchange.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.StarShow;

namespace GameServer
{
    /// <summary>
    /// One star show season, signing up: a role saves an outfit of clothes from its bag for the
    /// show (in the slots the settings allow) and signs up with it; its place is its turn in the
    /// sign-up, its score 0 until voting, which this stand-in does not hold. The show's shop sells
    /// the mall's goods at their gold prices (no medals: none are won without voting).
    /// </summary>
    public class StarShowAnswers
    {
        public const string Title = "Star show";
        public const byte ModelLevel = 1;
        public const byte MaxMomentCount = 3;
        public const int SeasonDays = 7;

        /// <summary>
        /// The slots an outfit for the show may fill.
        /// </summary>
        public static readonly ItemCloth_Type[] ClothSlots =
        {
            ItemCloth_Type.ItemCloth_Type_Hair, ItemCloth_Type.ItemCloth_Type_Cap, ItemCloth_Type.ItemCloth_Type_Face,
            ItemCloth_Type.ItemCloth_Type_Body, ItemCloth_Type.ItemCloth_Type_Leg, ItemCloth_Type.ItemCloth_Type_Feet,
            ItemCloth_Type.ItemCloth_Type_Suit,
        };

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly object m_Lock = new object();
        private readonly DateTime m_SeasonEnd = DateTime.UtcNow.AddDays(SeasonDays);
        private readonly Dictionary<uint, List<ClothGroupItemInfo>> m_Outfits = new Dictionary<uint, List<ClothGroupItemInfo>>();
        private readonly List<uint> m_SignedUp = new List<uint>();

        public StarShowAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static StarShowAnswers Attach(GameServer server, ItemAnswers items)
        {
            StarShowAnswers show = new StarShowAnswers(server, items);
            server.RoleEntered.Add(show.OnRoleEntered);
            server.Register(GameMsgType.MSG_C2S_StarShow_GetHeadlineInfo, show.OnGetHeadlineInfo);
            server.Register(GameMsgType.MSG_C2S_StarShow_SaveCloth, show.OnSaveCloth);
            server.Register(GameMsgType.MSG_C2S_StarShow_GetSignUpInfo, show.OnGetSignUpInfo);
            server.Register(GameMsgType.MSG_C2S_StarShow_ExchangeItem, show.OnExchangeItem);
            return show;
        }

        private static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// The settings (no passport or friendship card items, no help texts), the shop and the
        /// role's model level.
        /// </summary>
        private void OnRoleEntered(Session session, Account account)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_SyncStaticData, w =>
            {
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutByte(0);
                w.PutByte(MaxMomentCount);
                w.PutInt(0);
                w.PutUShort((ushort)ClothSlots.Length);
                foreach (ItemCloth_Type slot in ClothSlots)
                {
                    w.PutByte((byte)slot);
                }
                w.PutUShort(0);
            }));
            List<MallGood> goods = m_Items.Mall.Goods;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_SyncShopData, w =>
            {
                w.PutUInt(0);
                w.PutUShort((ushort)goods.Count);
                for (int i = 0; i < goods.Count; i++)
                {
                    w.PutUInt((uint)(i + 1));
                    w.PutUInt(goods[i].m_nType);
                    w.PutUShort(1);
                    w.PutInt(goods[i].m_ItemInfo.m_nMatune);
                    w.PutUShort(0);
                    w.PutInt((int)goods[i].m_nPrice);
                    w.PutUInt(0);
                }
            }));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_SyncRoleData, w =>
            {
                w.PutByte(ModelLevel);
                w.PutUInt(0);
                w.PutUInt(Now());
            }));
        }

        /// <summary>
        /// The season signing up until its end; no headline stars yet.
        /// </summary>
        private void OnGetHeadlineInfo(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_StarShow_GetHeadlineInfo>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, w =>
                {
                    w.PutByte((byte)StarShowState.SigningUp);
                    w.PutBool(false);
                    w.PutBool(m_SignedUp.Contains(role.m_nRoleID));
                    w.PutUInt((uint)m_SignedUp.Count);
                    w.PutUInt((uint)new DateTimeOffset(m_SeasonEnd).ToUnixTimeSeconds());
                    w.PutUShort(0);
                    w.PutUShort(0);
                }));
            }
        }

        /// <summary>
        /// The outfit is kept when each of its clothes is in the role's bag.
        /// </summary>
        private void OnSaveCloth(Session session, GameMsgType msgType, byte[] body)
        {
            SaveClothIn req = m_Server.Read<SaveClothIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            StarShowSaveClothRes res = StarShowSaveClothRes.Success;
            foreach (ClothGroupItemInfo cloth in req.m_Cloth)
            {
                bool owned = false;
                foreach (ItemAnswers.ServerItem item in m_Items.GetItems(role).Values)
                {
                    owned |= item.m_Info.m_nType == cloth.m_nItemID;
                }
                if (!owned)
                {
                    res = StarShowSaveClothRes.ClothNotFound;
                }
            }
            lock (m_Lock)
            {
                if (res == StarShowSaveClothRes.Success)
                {
                    m_Outfits[role.m_nRoleID] = req.m_Cloth;
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_SaveClothRes, w => w.PutByte((byte)res)));
        }

        /// <summary>
        /// A role with an outfit kept is signed up with it; the answer is the show's title, whether
        /// the role is signed up, its place and score, and its outfit.
        /// </summary>
        private void OnGetSignUpInfo(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_StarShow_GetSignUpInfo>(session, body) == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                List<ClothGroupItemInfo> outfit;
                m_Outfits.TryGetValue(role.m_nRoleID, out outfit);
                if (outfit != null && !m_SignedUp.Contains(role.m_nRoleID))
                {
                    m_SignedUp.Add(role.m_nRoleID);
                }
                int place = m_SignedUp.IndexOf(role.m_nRoleID) + 1;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, w =>
                {
                    w.PutString(Title);
                    w.PutBool(place > 0);
                    w.PutUInt((uint)place);
                    w.PutUInt(0);
                    w.PutUShort((ushort)(outfit != null ? outfit.Count : 0));
                    if (outfit != null)
                    {
                        foreach (ClothGroupItemInfo cloth in outfit)
                        {
                            cloth.DoEncode(w);
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// The shop's good (1-based): one of it for its gold price, for the role's sex.
        /// </summary>
        private void OnExchangeItem(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (role == null || body.Length < 4)
            {
                return;
            }
            uint index = new NetReadBuffer(body).GetUInt();
            List<MallGood> goods = m_Items.Mall.Goods;
            MallGood good = index >= 1 && index <= goods.Count ? goods[(int)index - 1] : null;
            StarShowExchangeItemRes res = good == null ? StarShowExchangeItemRes.NotFound
                : good.m_ItemInfo.m_SexNeed != Sex_Type.None && (byte)good.m_ItemInfo.m_SexNeed != role.m_nSex ? StarShowExchangeItemRes.SexNotRight
                : !m_Items.Mall.Pay(session, (int)good.m_nPrice) ? StarShowExchangeItemRes.NotEnoughRes : StarShowExchangeItemRes.Success;
            if (res == StarShowExchangeItemRes.Success)
            {
                m_Items.Mall.GiveGoods(role, new List<MallGood>() { good });
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes, w => { w.PutByte((byte)res); w.PutUInt(index); }));
        }

        public class SaveClothIn : GameMsg_C2S_StarShow_SaveCloth
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_Cloth = new List<ClothGroupItemInfo>();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    ClothGroupItemInfo cloth = new ClothGroupItemInfo();
                    cloth.DoDecode(DataIn);
                    m_Cloth.Add(cloth);
                }
                return true;
            }
        }
    }
}
